/*
 * Builds a menu tree from text with one item per line: the first comma field gives the name, its
 * leading tabs give the depth, and later fields give flags, a shortcut or an icon. Each item is
 * attached to the nearest earlier item one level up, and only top-level items are returned.
 */
using System;
using System.Collections.Generic;
using Brabefen.UI.MenuStripUI;
using UnityEngine;
public class MenuStripParser{
	/// <summary>
	/// Stops at the first non-tab character, so "\tA\tB" gives 1.
	/// </summary>
	static int CountLeadingTabs(string text)
	{
		int count=0;
		for(int i=0;i<text.Length;i++) {
			if(text.Substring(i, 1)=="\t")
			count++;
			else break;
		}
		return count;
	}
	public static List<MenuStripItemData> ParseCsvMenuLines(string text)
	{
		List<MenuStripItemData> rootItems=new List<MenuStripItemData>();
		List<MenuStripItemData> allItems=new List<MenuStripItemData>();
		text=text.Replace("\r","");
		foreach(string line in text.Split("\n",StringSplitOptions.None))
		{
			string[] fields=line.Split(',',StringSplitOptions.None);
			MenuStripItemData item=new MenuStripItemData();
			item.name=fields[0].Trim();
			item.level=CountLeadingTabs(fields[0]);
			// Blank lines are skipped and never become parents.
			if(item.name.Trim()=="")
			continue;
			if(fields.Length>=2) {
				for(int j=1;j<fields.Length;j++) {
					switch(fields[j].ToLower()) {
						case "split":item.isSplit=true;continue;
						case "bold":item.isBold=true;continue;
						case "disable":item.isDisable=true;continue;
					}
					// "Ctrl+Shift+S" gives Ctrl_Shift with letter "S", while "Ctrl+S" gives Ctrl
					// with "S".
					if(fields[j].IndexOf('+')>-1) {
						string[] keys=fields[j].Split('+',StringSplitOptions.None);
						switch(keys[0].ToLower()) {
							case "alt":item.shortcutKey=(MenuStripItemData.ShortcutKey.Alt);item.shortcutLetter=keys[1];continue;
							case "shift":item.shortcutKey=MenuStripItemData.ShortcutKey.Shift;item.shortcutLetter=keys[1];continue;
							case "ctrl":
                                if (keys[1].ToLower()=="alt")
                                {item.shortcutKey=(MenuStripItemData.ShortcutKey.Ctrl_Alt);item.shortcutLetter=keys[2];continue;}if(keys[1].ToLower()=="shift")
							{item.shortcutKey=(MenuStripItemData.ShortcutKey.Ctrl_Shift);item.shortcutLetter=keys[2];continue;}item.shortcutKey=(MenuStripItemData.ShortcutKey.Ctrl);item.shortcutLetter=keys[1];continue;
						}
					}
					else {
						item.icon=Resources.Load<Sprite>(fields[j]);
					}
				}
			}
			if(item.level==0) {
				rootItems.Add(item);
			}
			else {
				MenuStripItemData parent=null;
				// With no such item, as for a level 2 line right after a level 0 line, the item
				// gets no parent and is missing from the returned tree.
				for(int j=allItems.Count-1;j>=0;j--) {
					if(allItems[j].level==item.level-1) {
						parent=allItems[j];break;
					}
				}
				if(parent!=null) {
					parent.childItems.Add(item);
				}
			}
			allItems.Add(item);
		}
		return rootItems;
	}
}
