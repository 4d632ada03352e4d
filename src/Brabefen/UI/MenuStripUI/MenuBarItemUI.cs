/*
 * Drives one top-level menu bar entry: pressing it opens its drop-down below it, clicking toggles
 * a click-open mode that all entries share through static flags, and hovering highlights the
 * label. While that mode is on, entering another entry closes the open menus and opens that
 * entry's drop-down. A left press made off the entries ends the mode.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Brabefen.UI.MenuStripUI;
using UnityEngine.Events;
using UnityEngine.EventSystems;


namespace Brabefen.UI.MenuStripUI
{
    public class MenuBarItemUI : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        public MenuBarData menuBarData;

        public MenuStripTheme theme;

        public MenuBarUI menuBarUI;

        RectTransform menuBarItemRectTransform;

        TextMeshProUGUI menuBarItemTextField;

        /// <summary>
        /// Static, so one value is shared by every entry. Each click on any entry flips it.
        /// </summary>
        public static bool clickedMenuActive;

        /// <summary>
        /// Set on enter and cleared on exit. Update reads it to tell whether a press landed off the
        /// entries.
        /// </summary>
        public static bool hoveringOnMenu;

        //Start is called before the first frame update
        void Start()
        {
            menuBarItemRectTransform = GetComponent<RectTransform>();

            menuBarItemTextField = GetComponent<TextMeshProUGUI>();
        }

        void Update()
        {
            // A press here closes every menu even when it lands on an entry, while the mode stays
            // on in that case.
            if (Input.GetMouseButtonDown(0) && clickedMenuActive)
            {
                if (!hoveringOnMenu)
                {
                    clickedMenuActive = false;
                }

                if (MenuStripEventSystem.instance != null) MenuStripEventSystem.instance.CloseAllMenu();
            }
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            clickedMenuActive = !clickedMenuActive;

            if (!clickedMenuActive)
            {
                if (MenuStripEventSystem.instance != null) MenuStripEventSystem.instance.CloseAllMenu();
            }

        }


        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            ShowMenuItems();
        }


        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            if (MenuStripEventSystem.instance != null)
            {
                MenuStripEventSystem.instance.CloseAllMenu();
            }

            if (menuBarUI != null)
            {
                menuBarUI.CloseAllMenu();
            }

            // Without this check, hovering alone would open drop-downs.
            if (clickedMenuActive)
            {
                
                ShowMenuItems();
            }

            menuBarItemTextField.color = theme.menuBarSelectedTextColor;
            hoveringOnMenu = true;
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            menuBarItemTextField.color = theme.menuBarTextColor;
            hoveringOnMenu = false;
        }

        void ShowMenuItems()
        {
            if (menuBarData != null && menuBarData.menuStripUI != null)
            {
                // Places the menu one entry height below this entry's position. For example, an
                // entry at y 500 with height 30 puts the menu at y 470.
                menuBarData.menuStripUI.GetComponent<RectTransform>().position = menuBarItemRectTransform.position - new Vector3(0f, menuBarItemRectTransform.rect.height, 0f);
                menuBarData.menuStripUI.ShowMenu();
            }
        }

    }

}
