/*
 * Builds a horizontal menu bar from the menuBarData array. At Start each entry gets a bar label
 * cloned from menuBarItemTemplate under content, and entries with item data also get a hidden
 * drop-down MenuStripUI cloned under the canvas, with items parsed from the entry's itemText. The
 * created objects are written back into each MenuBarData, where CloseAllMenu and the layout pass
 * later read them. Layout runs from Update and repeats every frame until every label reports a
 * positive width, then is latched off by isOrderBarItem.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Brabefen.UI.MenuStripUI
{
    public class MenuBarUI : MonoBehaviour 
    {
        public RectTransform canvasTransform;

        public MenuStripTheme theme;

        [Header("Template")]
        public GameObject menuTemplate;
        public GameObject menuItemTemplate;
        public GameObject menuBarItemTemplate;

        [Header("Binding")]
        public Image background;
        public RectTransform content;

        public MenuBarData[] menuBarData;
        /// <summary>
        /// Gap left before the first label and between neighbouring labels, in the bar's local
        /// units.
        /// </summary>
        public float textSpace = 12;
        /// <summary>
        /// Layout latch: while true, OrderBarItems does nothing. It is set after one complete pass,
        /// so clearing it forces a re-layout on the next frame.
        /// </summary>
        public bool isOrderBarItem;

        RectTransform barRectTransform;

        public void Start()
        {
            // Cached here because Update's layout pass reads it.
            barRectTransform = GetComponent<RectTransform>();
            background.color = theme.menuBarBackground;            
            InitMenuBarItems();
        }

        // Rebuild entry points called by ProjectManager's menu-text variants; all rebuild like Start.
        public void JNODKMIIKCJ() => Start();
        public void showMenuStrip() => Start();
        public void InitMenuBarBuildHidden() => Start();
        public void InitMenuBarBuildEach() => Start();
        public void InitMenuBarBuildActiveMulti() => Start();
        public void InitMenuBarBuildHiddenMultiAlt() => Start();

        private void Update()
        {
            OrderBarItems();
        }

        public void CloseAllMenu()
        {
            foreach (MenuBarData m in menuBarData)
            {
                // Entries without item data never get a drop menu, so their menuStripUI stays
                // unset.
                if (m.menuStripUI != null)
                {
                    m.menuStripUI.CloseMenu();
                }
            }
        }

        private void InitMenuBarItems()
        {
            MenuBarData[] menuBarDatas = this.menuBarData;
            for (int i = 0; i < menuBarDatas.Length; ++i)
            {
                var data = menuBarDatas[i];
                
                // Set GameObject
                GameObject barItem = Instantiate(menuBarItemTemplate, content);
                data.menuBarUI = barItem;

                // Set function
                TextMeshProUGUI textUI = barItem.GetComponent<TextMeshProUGUI>();
                MenuBarItemUI menuBarItemUI = barItem.GetComponent<MenuBarItemUI>();

                // Set theme and data
                menuBarItemUI.menuBarData = data;
                menuBarItemUI.theme = theme;
                menuBarItemUI.menuBarUI = this;

                if (textUI != null)
                {
                    textUI.text = data.name;
                    textUI.color = theme.menuBarTextColor;
                }

                // Set Drop item Menu
                if (data.itemData != null && data.itemData.Count > 0)
                {
                    // The drop menu is parented to the canvas rather than the bar, and stays
                    // inactive until opened.
                    GameObject dropMenu = Instantiate(menuTemplate, canvasTransform);
                    MenuStripUI menuStripUI = dropMenu.GetComponent<MenuStripUI>();

                    // Set theme and data
                    if (menuStripUI != null)
                    {
                        menuStripUI.theme = theme;
                        menuStripUI.menuTemplate = menuTemplate;
                        menuStripUI.menuItemTemplate = menuItemTemplate;
                        menuStripUI.canvasTransform = canvasTransform;
                        menuStripUI.items = MenuStripParser.ParseCsvMenuLines(data.itemText);
                    }

                    data.menuStripUI = menuStripUI;

                    dropMenu.SetActive(false);
                    
                    // Registration is skipped when no event system instance exists.
                    if(MenuStripEventSystem.instance!=null) 
                    {
                        MenuStripEventSystem.instance.menuUIs.Add(menuStripUI);
                    }
                }
            }
        }

        private void OrderBarItems()
        {
            if (isOrderBarItem)
                return;

            float xOffset = textSpace;
            for (int i = 0; i < menuBarData.Length; ++i)
            {
                RectTransform menuRectTransform = menuBarData[i].menuBarUI.GetComponent<RectTransform>();

                // Text widths can be zero before TextMeshPro has done its layout. Returning
                // without setting the latch retries the whole pass next frame.
                if (menuRectTransform.rect.width <= 0)
                    return;

                // Example: with bar width 400, textSpace 12 and label widths 40 and 60, x is -188
                // and then -136. With bar height 30 and label height 20, y is 5.
                menuRectTransform.localPosition = new Vector3(
                    barRectTransform.rect.width / -2 + xOffset,
                    barRectTransform.rect.height / 2 - menuRectTransform.rect.height / 2,
                    0
                );

                xOffset += menuRectTransform.rect.width + textSpace;
            }

            isOrderBarItem = true;
        }
    }
}
