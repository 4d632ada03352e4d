/*
 * Serializable settings for one menu: name, shortcut key and item text are edited in the
 * Inspector, with hidden runtime UI references and a list of per-item data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Brabefen.UI.MenuStripUI
{
    /// <summary>
    /// 菜单数据类
    /// </summary>
    [Serializable]
    public class MenuBarData
    {
        //菜单名
        public string name;
        //快捷键
        public string key;

        /// <summary>
        /// Multiline(20) gives this field a 20-line text box in the Inspector.
        /// </summary>
        [Multiline(20)]
        //菜单项文字
        public string itemText;

        [HideInInspector]
        //菜单---界面脚本
        public MenuStripUI menuStripUI;
        [HideInInspector]
        //菜单---界面游戏物体（方便销毁）
        public GameObject menuBarUI;

        //存放各菜单项的存储数据
        public List<MenuStripItemData> itemData = new List<MenuStripItemData>();
    }
}
