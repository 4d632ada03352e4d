/*
 * Renders one row of a dropdown menu strip from a MenuStripItemData entry, styled by the theme of
 * the owning MenuStripUI, and turns pointer and keyboard input into item clicks. Initialization
 * must run first. It caches the row's RectTransform and lays out the icon, label, shortcut text,
 * arrow and separator lines. It then applies the enabled or disabled colors and, for entries with
 * child items, builds a hidden submenu from the owning menu's template. Hovering highlights the
 * row and places and shows that submenu, while a press or the configured modifier-plus-letter
 * shortcut, polled each frame, raises onItemClick on MenuStripEventSystem and calls the owning
 * menu's CloseChildMenu(true).
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace Brabefen.UI.MenuStripUI
{
    /// <summary>
    ///菜单栏item
    /// </summary>
    public class MenuStripItemUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
    {
        /// <summary>
        /// 图标
        /// </summary>
        public Image icon;
        /// <summary>
        /// 文本
        /// </summary>
        public TextMeshProUGUI text;
        /// <summary>
        /// 快捷键文本
        /// </summary>
        public TextMeshProUGUI textShortcut;
        /// <summary>
        /// Background image of the row; it takes enterBackground while hovered and normalBackground
        /// otherwise.
        /// </summary>
        public Image selector;
        /// <summary>
        /// 边框图片
        /// </summary>
        public RectTransform border;
        /// <summary>
        /// 分割线1
        /// </summary>
        public RectTransform split1;
        /// <summary>
        /// 分割线2
        /// </summary>
        public RectTransform split2;
        /// <summary>
        /// 箭头图标
        /// </summary>
        public Image arrow;
        /// <summary>
        /// 菜单栏
        /// </summary>
        public MenuStripUI menuStripUI;
        /// <summary>
        /// 菜单item数据
        /// </summary>
        public MenuStripItemData itemData;
        /// <summary>
        /// item底板
        /// </summary>
        private RectTransform itemBase;

        /// <summary>
        /// 子菜单栏ui
        /// </summary>
        private MenuStripUI menuStripUIChild;


        /// <summary>
        /// Sizes and places a 1-pixel separator line at the bottom of the row; height offsets it
        /// upward, so split1 (0) and split2 (1) sit on adjacent pixel rows. Example: a 200x24 row,
        /// itemHeight 24 and iconBarWidth 30 give sizeDelta (166, 1) and y = -12 - 12 + 0 = -24 for
        /// split1 and -23 for split2.
        /// </summary>
        private void SetSplitRect(RectTransform rect, float height)
        {
            // With icons shown, the line is shortened by the icon bar width as well as 2 pixels of
            // margin on each side.
            if (menuStripUI.theme.isShowIcon)
            {
                rect.sizeDelta = new Vector2(itemBase.rect.width - 4 - menuStripUI.theme.iconBarWidth, 1);
                rect.localPosition = new Vector3(itemBase.rect.width - 2, itemBase.rect.height / -2 - menuStripUI.theme.itemTheme.itemHeight / 2 + height, 0);
            }
            else
            {
                rect.sizeDelta = new Vector2(itemBase.rect.width - 4, 1);
                rect.localPosition = new Vector3(itemBase.rect.width - 2, itemBase.rect.height / -2 - menuStripUI.theme.itemTheme.itemHeight / 2 + height, 0);
            }
        }

        /// <summary>
        /// Shortcuts are polled every frame because they must work without the pointer being over
        /// the row.
        /// </summary>
        private void Update()
        {
            ShortcutResponse();
        }

        /// <summary>
        /// 设置边框颜色
        /// </summary>
        private void SetItemBorderColor()
        {
            // Colors every child Image of the border; a theme with borders off hides the border
            // and makes the colors fully transparent.
            var borderColor = menuStripUI.theme.itemTheme.itemBorderColor;
            if (!menuStripUI.theme.itemTheme.isShowItemBorder)
            {
                border.gameObject.SetActive(false);
                borderColor = new Color(0, 0,0 , 0);
            }
            for (int i = 0; i < border.childCount; i++)
            {
                Image borderImage = border.GetChild(i).GetComponent<Image>();
                if (borderImage != null) borderImage.color = borderColor;
            }
        }

        /// <summary>
        /// Reads itemBase, so it needs the RectTransform cached by Initialization before it runs.
        /// </summary>
        private void InitItemDetails()
        {
            // The icon shows only when the slot, a sprite in the data and the theme's icon bar are
            // all present.
            if (icon != null && itemData.icon != null && menuStripUI.theme.isShowIcon)
            {
                icon.gameObject.SetActive(true);
                icon.sprite = itemData.icon;
            }
            else if (icon != null)
            {
                icon.gameObject.SetActive(false);
            }
            if (arrow != null)
            {
                if (menuStripUI.theme.itemTheme.arrowIcon != null)
                {
                    // The arrow marks rows that open a submenu, so it keeps the arrow sprite only
                    // when childItems has at least one entry.
                    if (itemData.childItems != null && itemData.childItems.Count > 0)
                    {
                        arrow.sprite = menuStripUI.theme.itemTheme.arrowIcon;
                        arrow.color = menuStripUI.theme.itemTheme.normalTextColor;
                    }
                    else
                    {
                        arrow.gameObject.SetActive(false);
                    }
                }
                else
                {
                    arrow.gameObject.SetActive(false);
                }
            }
            if (text != null)
            {
                text.text = itemData.name;
                text.color = menuStripUI.theme.itemTheme.normalTextColor;
                if (itemData.isBold)
                {
                    text.fontStyle = FontStyles.Bold;
                }
                // Label x is half the row width plus textLeftSpace, plus iconBarWidth when icons
                // are shown. Example: width 200, textLeftSpace 10, iconBarWidth 30 gives x = 100 +
                // 10 + 30 = 140 and, for height 24, y = -12.
                var rect = text.GetComponent<RectTransform>();
                if (menuStripUI.theme.isShowIcon)
                {
                    rect.localPosition = new Vector3(itemBase.rect.width / 2 + menuStripUI.theme.itemTheme.textLeftSpace + menuStripUI.theme.iconBarWidth, itemBase.rect.height / -2, 0);
                }
                else
                {
                    rect.localPosition = new Vector3(itemBase.rect.width / 2 + menuStripUI.theme.itemTheme.textLeftSpace, itemBase.rect.height / -2, 0);
                }
            }
            if (textShortcut != null)
            {
                // Uses the same two conditions under which ShortcutResponse ignores the shortcut,
                // so the label is hidden when no key combination is set.
                if (itemData.shortcutKey == MenuStripItemData.ShortcutKey.Null || itemData.shortcutLetter == "")
                {
                    textShortcut.gameObject.SetActive(false);
                }
                else
                {
                    // Enum names use underscores between modifiers, so Ctrl_Shift with letter "s"
                    // is shown as "Ctrl+Shift+S".
                    string shortcutKeyStr = itemData.shortcutKey.ToString().Replace("_", "+");
                    textShortcut.text = shortcutKeyStr + "+" + itemData.shortcutLetter.ToUpper();
                }
            }
            if (split1 != null && split2 != null)
            {
                if (itemData.isSplit == false)
                {
                    split1.gameObject.SetActive(false);
                    split2.gameObject.SetActive(false);
                }
                else
                {
                    split1.gameObject.SetActive(true);
                    split2.gameObject.SetActive(true);
                    split1.GetComponent<Image>().color = menuStripUI.theme.itemTheme.splitColor1;
                    split2.GetComponent<Image>().color = menuStripUI.theme.itemTheme.splitColor2;
                    SetSplitRect(split1, 0);
                    SetSplitRect(split2, 1);
                }
            }
            // Leaves the row unhighlighted with its hover border hidden until the pointer enters.
            ClearSelectorState();
        }

        /// <summary>
        /// Differs from ResetItemState in leaving text and arrow colors alone, so the colors just
        /// set by InitItemDetails stay.
        /// </summary>
        private void ClearSelectorState()
        {
            if (selector != null) selector.color = menuStripUI.theme.itemTheme.normalBackground;
            if (border != null) border.gameObject.SetActive(false);
        }

        /// <summary>
        /// 恢复item默认状态
        /// </summary>
        private void ResetItemState()
        {
            if (selector != null) selector.color = menuStripUI.theme.itemTheme.normalBackground;
            if (text != null)
            {
                text.color = menuStripUI.theme.itemTheme.normalTextColor;
                if (textShortcut != null) textShortcut.color = menuStripUI.theme.itemTheme.normalTextColor;
            }

            if (arrow != null) arrow.color = menuStripUI.theme.itemTheme.normalTextColor;
            if (border != null) border.gameObject.SetActive(false);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="menuStripUI"></param>
        /// <param name="itemData"></param>
        public void Initialization(MenuStripUI menuStripUI, MenuStripItemData itemData)
        {
            itemBase = this.GetComponent<RectTransform>();
            this.menuStripUI = menuStripUI;
            this.itemData = itemData;
            SetItemBorderColor();
            InitItemDetails();
            UpdateMenuState();
            CreateChildMenu();
        }

        /// <summary>
        /// 创建菜单
        /// </summary>
        private bool CreateChildMenu()
        {
            if (itemData.childItems == null)
            {
                return false;
            }
            if (itemData.childItems.Count == 0)
            {
                return false;
            }

            // The submenu is parented to the canvas rather than to this row, so its placement is
            // set in world space when it is shown.
            var obj = UnityEngine.Object.Instantiate(menuStripUI.menuTemplate, menuStripUI.canvasTransform);
            menuStripUIChild = obj.GetComponent<MenuStripUI>();
            if (menuStripUIChild == null) return false;
            menuStripUIChild.theme = menuStripUI.theme;
            menuStripUIChild.parentMenuStripUI = menuStripUI;
            menuStripUIChild.items = itemData.childItems;
            // Kept hidden until the pointer enters this row.
            menuStripUIChild.gameObject.SetActive(false);
            return true;
        }

        /// <summary>
        /// 关闭子菜单栏
        /// </summary>
        public void CloseChildMenu()
        {
            if (menuStripUIChild != null)
            {
                ResetItemState();
                menuStripUIChild.CloseChildMenu(false);
                menuStripUIChild.CloseMenu();
            }
        }

        /// <summary>
        /// 快捷键响应
        /// </summary>
        private void ShortcutResponse()
        {
            if (itemData == null)
            {
                return;
            }
            if (itemData.isDisable)
            {
                return;
            }
            if (itemData.shortcutKey == MenuStripItemData.ShortcutKey.Null)
            {
                return;
            }
            if (itemData.shortcutLetter == "")
            {
                return;
            }

            bool isClick = false;
            switch (itemData.shortcutKey)
            {
                case MenuStripItemData.ShortcutKey.Alt:
                    // Alt and Shift shortcuts require Ctrl to be released, so they do not fire
                    // alongside the Ctrl_Alt or Ctrl_Shift combinations.
                    if ((Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
                        && !(Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)))
                    {
                        isClick = true;
                    }
                    break;
                case MenuStripItemData.ShortcutKey.Shift:
                    if ((Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                        && !(Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)))
                    {
                        isClick = true;
                    }
                    break;
                case MenuStripItemData.ShortcutKey.Ctrl:
                    if ((Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
                        && !(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                        && !(Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt)))
                    {
                        isClick = true;
                    }
                    break;
                // Ctrl_Shift and Ctrl_Alt require both modifiers; a plain Ctrl entry requires
                // Shift and Alt to be released, so Ctrl+Shift+S does not also fire Ctrl+S.
                case MenuStripItemData.ShortcutKey.Ctrl_Shift:
                    if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
                    {
                        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                        {
                            isClick = true;
                        }
                    }
                    break;
                case MenuStripItemData.ShortcutKey.Ctrl_Alt:
                    if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
                    {
                        if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
                        {
                            isClick = true;
                        }
                    }
                    break;
                default:
                    break;
            }
            // Modifiers are checked as held (GetKey), while the letter must be newly pressed this
            // frame (GetKeyDown).
            if (!isClick) return;
            // Only the first character is used, lowercased because Unity's letter KeyCodes share
            // the values of lowercase ASCII characters. For example, "S" becomes 's' (115), which
            // is KeyCode.S.
            if (Input.GetKeyDown((KeyCode)(int)Convert.ToChar(itemData.shortcutLetter.ToLower().Substring(0, 1))))
            {
                if (MenuStripEventSystem.instance != null)
                    MenuStripEventSystem.instance.onItemClick.Invoke(itemData);
                // Same outcome as a pointer click: the event is raised, then the owning menu's
                // CloseChildMenu is called with true.
                menuStripUI.CloseChildMenu(true);
            }
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        public void UpdateMenuState()
        {
            if (itemData.isDisable)
            {
                if (text != null) text.color = menuStripUI.theme.itemTheme.disableTextColor;
                if (textShortcut != null) textShortcut.color = menuStripUI.theme.itemTheme.disableTextColor;
                if (icon != null) icon.color = menuStripUI.theme.itemTheme.disableTextColor;
                if (arrow != null) arrow.color = menuStripUI.theme.itemTheme.disableTextColor;
            }
            else
            {
                if (text != null) text.color = menuStripUI.theme.itemTheme.normalTextColor;
                if (textShortcut != null) textShortcut.color = menuStripUI.theme.itemTheme.normalTextColor;
                if (arrow != null) arrow.color = menuStripUI.theme.itemTheme.normalTextColor;
                if (icon != null) icon.color = Color.white;
            }
        }

        /// <summary>
        /// 鼠标进入
        /// </summary>
        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            if (itemData == null) return;
            if (itemData.isDisable)
            {
                return;
            }
            menuStripUI.CloseChildMenu(false);
            if (selector != null) selector.color = menuStripUI.theme.itemTheme.enterBackground;
            if (text != null)
            {
                text.color = menuStripUI.theme.itemTheme.enterTextColor;
                if (textShortcut != null) textShortcut.color = menuStripUI.theme.itemTheme.enterTextColor;
            }

            if (arrow != null) arrow.color = menuStripUI.theme.itemTheme.enterTextColor;
            if (border != null) border.gameObject.SetActive(true);
            if (menuStripUIChild != null)
            {
                // Puts the submenu's pivot at this row's pivot shifted right by the row width, so
                // it opens beside the row.
                menuStripUIChild.GetComponent<RectTransform>().position = itemBase.position + new Vector3(itemBase.rect.width, 0, 0);
                menuStripUIChild.ShowMenu();
            }
        }

        /// <summary>
        /// 鼠标离开
        /// </summary>
        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            if (itemData == null) return;
            if (itemData.isDisable)
            {
                return;
            }
            if (menuStripUIChild != null)
            {
                return;
            }
            ResetItemState();
        }

        /// <summary>
        /// 点击
        /// </summary>
        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            if (itemData.isDisable)
            {
                return;
            }
            // An item with a submenu is not a choice; its submenu stays open.
            if (menuStripUIChild != null)
            {
                return;
            }
            if (selector != null) selector.color = menuStripUI.theme.itemTheme.normalBackground;
            if (text != null)
            {
                text.color = menuStripUI.theme.itemTheme.normalTextColor;
                if (textShortcut != null) textShortcut.color = menuStripUI.theme.itemTheme.normalTextColor;
            }

            if (border != null) border.gameObject.SetActive(false);
            // The click is raised only when a MenuStripEventSystem instance exists, but the menu
            // is closed either way.
            if (MenuStripEventSystem.instance != null)
                MenuStripEventSystem.instance.onItemClick.Invoke(itemData);
            menuStripUI.CloseChildMenu(true);
        }
    }
}
