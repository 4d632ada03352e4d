/*
 * Drives a dropdown menu panel. Start builds item rows from parsed itemText (top-level menus only)
 * and styles them from the theme. ShowMenu and CloseMenu either switch the panel at once or start
 * a fade/scroll animation that Update advances each frame. Update also registers the menu with
 * MenuStripEventSystem and greys out or restores the "Close project" and "Export..." rows when
 * static flags elsewhere change. Child menus link to their parent through parentMenuStripUI so
 * closing can travel up the chain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Brabefen.UI.MenuStripUI
{
	[RequireComponent(typeof(RectTransform))]
	public class MenuStripUI : MonoBehaviour
	{
		public RectTransform canvasTransform;

		public MenuStripTheme theme;

		public GameObject menuTemplate;

		public GameObject menuItemTemplate;

		public Image imageBackground;

		public Shadow backgroundShadow;

		public RectTransform border;

		public Image imageIconBar;

		public RectTransform content;

		[Multiline(20)]
		public string itemText;

/// <summary>
/// Not serialized, so it starts empty each run and is filled either by Start's parse or from
/// outside before Start runs.
/// </summary>
[System.NonSerialized]		[HideInInspector]
		public List<MenuStripItemData> items = new List<MenuStripItemData>();
		private List<MenuStripItemUI> itemUIs = new List<MenuStripItemUI>();

		/// <summary>
		/// Becomes false only when opening has finished, and true as soon as closing starts, even
		/// while the fade-out is still playing.
		/// </summary>
		[HideInInspector]
		public bool isClose = true;

		private RectTransform menuRectTransform;

		private CanvasGroup canvasGroup;

		private bool isAnimating;

		/// <summary>
		/// Runs from 0 (hidden) to 1 (fully shown) and is never reset by ShowMenu, so reopening
		/// during a close continues from the current value.
		/// </summary>
		private float animationProgress;

		private bool isOpening;

		/// <summary>
		/// Set once the menu has been added to MenuStripEventSystem.menuUIs, so the menu is added
		/// only once.
		/// </summary>
		private bool isRegistered;

		[HideInInspector]
		public MenuStripUI parentMenuStripUI;

		/// <summary>
		/// These two flags record the last state applied, so the row search runs only when a static
		/// flag disagrees with it. If no row has the matching text, the flag never changes and the
		/// search repeats every frame.
		/// </summary>
		private bool isCloseProjectDisabled;

		private bool isExportDisabled;

		private bool isInitialized;

		/// <summary>
		/// Keeps its default value for top-level menus; Start switches it to LeftToRight for child
		/// menus.
		/// </summary>
		private MenuStripTheme.ScrollDirection scrollDirection;

		public void ShowMenu()
		{
			// Fetched lazily because ShowMenu can be called before Start has cached the
			// CanvasGroup.
			if(canvasGroup == null)
			{
				canvasGroup = GetComponent<CanvasGroup>();
			}
			switch(theme.menuAnimation)
			{
				case MenuStripTheme.MenuAnimation.None:
					isClose = false;
					gameObject.SetActive(true);
					canvasGroup.alpha = 1f;
					break;
				case MenuStripTheme.MenuAnimation.Fade:
				case MenuStripTheme.MenuAnimation.Scroll:
				case MenuStripTheme.MenuAnimation.FadeAndScroll:
					gameObject.SetActive(true);
					canvasGroup.alpha = 0f;
					isAnimating = true;
					isOpening = true;
					break;
			}
		}

		private void Update()
		{
			// Registration waits for the event system's instance to exist, which may be later than
			// this menu's first frame.
			if(!isRegistered && MenuStripEventSystem.instance != null)
			{
				MenuStripEventSystem.instance.menuUIs.Add(this);
				isRegistered = true;
			}
			if(!ThumbnailButtons.closeProjectShouldBeEnabled && !isCloseProjectDisabled)
			{
				foreach (MenuStripItemUI menuStripItemUI in itemUIs)
				{
					// Rows are matched by their shown label, so renaming either label breaks this
					// toggling.
					if (menuStripItemUI.text.text == "Close project")
					{
						SetItemDisabled(menuStripItemUI);
						isCloseProjectDisabled = true;
					}
				}
			}
			else if(ThumbnailButtons.closeProjectShouldBeEnabled && isCloseProjectDisabled)
			{
				foreach (MenuStripItemUI menuStripItemUI in itemUIs)
				{
					if (menuStripItemUI.text.text == "Close project")
					{
						SetItemEnabled(menuStripItemUI);
						isCloseProjectDisabled = false;
					}
				}
			}
			if(!ExportButton.shouldExportBeEnabled && !isExportDisabled)
			{
				foreach (MenuStripItemUI menuStripItemUI in itemUIs)
				{
					if (menuStripItemUI.text.text == "Export...")
					{
						SetItemDisabled(menuStripItemUI);
						isExportDisabled = true;
					}
				}
			}
			else if(ExportButton.shouldExportBeEnabled && isExportDisabled)
			{
				foreach (MenuStripItemUI menuStripItemUI in itemUIs)
				{
					if (menuStripItemUI.text.text == "Export...")
					{
						SetItemEnabled(menuStripItemUI);
						isExportDisabled = false;
					}
				}
			}
			UpdateAnimation();
		}

		private static void SetItemDisabled(MenuStripItemUI menuStripItemUI)
		{
			Color disableColor = menuStripItemUI.menuStripUI.theme.itemTheme.disableTextColor;
			menuStripItemUI.itemData.isDisable = true;
			if (menuStripItemUI.text != null)
			{
				menuStripItemUI.text.color = disableColor;
			}
			if (menuStripItemUI.textShortcut != null)
			{
				menuStripItemUI.textShortcut.color = disableColor;
			}
			if (menuStripItemUI.icon != null)
			{
				menuStripItemUI.icon.color = disableColor;
			}
			if (menuStripItemUI.arrow != null)
			{
				menuStripItemUI.arrow.color = disableColor;
			}
		}

		private static void SetItemEnabled(MenuStripItemUI menuStripItemUI)
		{
			Color normalColor = menuStripItemUI.menuStripUI.theme.itemTheme.normalTextColor;
			menuStripItemUI.itemData.isDisable = false;
			if (menuStripItemUI.text != null)
			{
				menuStripItemUI.text.color = normalColor;
			}
			if (menuStripItemUI.textShortcut != null)
			{
				menuStripItemUI.textShortcut.color = normalColor;
			}
			if (menuStripItemUI.arrow != null)
			{
				menuStripItemUI.arrow.color = normalColor;
			}
			if (menuStripItemUI.icon != null)
			{
				// The icon goes back to white rather than to the text colour, so the sprite shows
				// in its own colours.
				menuStripItemUI.icon.color = Color.white;
			}
		}

		private void UpdateAnimation()
		{
			if(!isAnimating)
			{
				return;
			}
			if(isOpening)
			{
				// Progress grows by deltaTime times speed; with animationSpeed 4 the opening takes
				// about 0.25 seconds.
				animationProgress += Time.deltaTime * theme.animationSpeed;
				if(animationProgress >= 1f)
				{
					animationProgress = 1f;
					isAnimating = false;
					isClose = false;
				}
				switch(theme.menuAnimation)
				{
					case MenuStripTheme.MenuAnimation.Fade:
						canvasGroup.alpha = animationProgress;
						break;
					case MenuStripTheme.MenuAnimation.Scroll:
						canvasGroup.alpha = 1f;
						switch(scrollDirection)
						{
							case MenuStripTheme.ScrollDirection.TopToBottom:
								// Scroll stretches the panel along one axis from 0 to full size;
								// scaling follows the RectTransform pivot.
								menuRectTransform.localScale = new Vector3(1f, animationProgress, 1f);
								break;
							case MenuStripTheme.ScrollDirection.LeftToRight:
								menuRectTransform.localScale = new Vector3(animationProgress, 1f, 1f);
								break;
						}
						break;
					case MenuStripTheme.MenuAnimation.FadeAndScroll:
						canvasGroup.alpha = animationProgress;
						switch(scrollDirection)
						{
							case MenuStripTheme.ScrollDirection.TopToBottom:
								menuRectTransform.localScale = new Vector3(1f, animationProgress, 1f);
								break;
							case MenuStripTheme.ScrollDirection.LeftToRight:
								menuRectTransform.localScale = new Vector3(animationProgress, 1f, 1f);
								break;
						}
						break;
				}
			}
			else
			{
				// Closing only lowers alpha and never touches the scale, which stays at full size
				// from the end of the opening.
				animationProgress -= Time.deltaTime * theme.animationSpeed;
				if(animationProgress <= 0f)
				{
					isAnimating = false;
					// At zero the object is deactivated, which also stops Update until ShowMenu
					// reactivates it.
					gameObject.SetActive(false);
					animationProgress = 0f;
				}
				canvasGroup.alpha = animationProgress;
			}
		}

		public void AddItemMenus()
		{
			ClearItems();
			// Height is item count times itemHeight, for example 5 rows at 24 give 120.
			menuRectTransform.sizeDelta = new Vector2(menuRectTransform.rect.width, (float)items.Count * theme.itemTheme.itemHeight);
			for(int i = 0; i < items.Count; i++)
			{
				GameObject itemObject = Instantiate(menuItemTemplate, content);
				RectTransform itemRect = itemObject.GetComponent<RectTransform>();
				itemRect.anchorMin = new Vector2(0f, 1f);
				itemRect.anchorMax = new Vector2(0f, 1f);
				itemRect.pivot = new Vector2(0f, 1f);
				itemRect.sizeDelta = new Vector2(menuRectTransform.rect.width, theme.itemTheme.itemHeight);
				// Rows stack downward from the top-left corner: with width 200 and height 120, row
				// 0 sits at (-100, 60) and row 1 at (-100, 36).
				itemRect.localPosition = new Vector3(menuRectTransform.rect.width / -2f, menuRectTransform.rect.height / 2f - 1f * Convert.ToSingle(i) * theme.itemTheme.itemHeight, 0f);
				MenuStripItemUI itemUI = itemObject.GetComponent<MenuStripItemUI>();
				if(itemUI != null)
				{
					itemUI.Initialization(this, items[i]);
				}
				itemUIs.Add(itemUI);
			}
		}

		public void CloseChildMenu(bool custom)
		{
			// With custom set, the whole chain of parents closes first, then this menu's children,
			// then this menu itself; without it, only submenus opened from the rows are closed.
			if(custom && parentMenuStripUI != null)
			{
				parentMenuStripUI.CloseChildMenu(custom);
			}
			foreach (MenuStripItemUI current in itemUIs)
			{
				current.CloseChildMenu();
			}
			if(custom)
			{
				CloseMenu();
			}
		}

		private void ClearItems()
		{
			if(content.childCount > 0)
			{
				for(int i = 0; i < content.childCount; i++)
				{
					// Destroy takes effect only at the end of the frame, so DetachChildren is
					// needed to empty content before new rows are created in the same call.
					Destroy(content.GetChild(i).gameObject);
				}
				content.DetachChildren();
			}
			itemUIs.Clear();
		}

		public void CloseMenu()
		{
			isClose = true;
			if(canvasGroup == null)
			{
				canvasGroup = GetComponent<CanvasGroup>();
			}
			switch(theme.menuAnimation)
			{
				case MenuStripTheme.MenuAnimation.None:
					gameObject.SetActive(false);
					// Alpha is restored so a later ShowMenu starts from a visible panel.
					canvasGroup.alpha = 1f;
					break;
				case MenuStripTheme.MenuAnimation.Fade:
				case MenuStripTheme.MenuAnimation.Scroll:
				case MenuStripTheme.MenuAnimation.FadeAndScroll:
					isAnimating = true;
					isOpening = false;
					break;
			}
		}

		public void Start()
		{
			// Guarded because the method is public and can be called directly before Unity's own
			// Start call; a second run would rebuild the rows.
			if(isInitialized)
			{
				return;
			}
			isInitialized = true;
			if(parentMenuStripUI == null)
			{
				List<MenuStripItemData> itemDatas = MenuStripParser.ParseCsvMenuLines(itemText);
				if(itemDatas.Count > 0)
				{
					items = itemDatas;
				}
			}
			menuRectTransform = GetComponent<RectTransform>();
			canvasGroup = GetComponent<CanvasGroup>();
			// Width comes from the theme; height starts at zero until AddItemMenus sizes the panel
			// from the row count.
			menuRectTransform.sizeDelta = new Vector2(theme.menuWidth, 0f);
			ApplyTheme();
			ApplyBorder();
			AddItemMenus();
			// Submenus open sideways, so their scroll animation grows along x.
			if(parentMenuStripUI != null)
			{
				scrollDirection = MenuStripTheme.ScrollDirection.LeftToRight;
			}
		}

		public void parseItemText()
		{
			// When the parse yields nothing, the items already set are kept, so AddItemMenus can
			// still read items.Count.
			items = items ?? new List<MenuStripItemData>();
			// Same parse as in Start, offered for callers that change itemText later; AddItemMenus
			// must still be called to rebuild the rows.
			List<MenuStripItemData> itemDatas = MenuStripParser.ParseCsvMenuLines(itemText);
			if(itemDatas.Count > 0)
			{
				items = itemDatas;
			}
		}

		private void ApplyBorder()
		{
			if(!theme.isShowBorder)
			{
				border.gameObject.SetActive(false);
			}
			else
			{
				// Each child Image of the border is tinted; children without an Image are left as
				// they are.
				for(int i = 0; i < border.childCount; i++)
				{
					Image borderImage = border.GetChild(i).GetComponent<Image>();
					if(borderImage != null)
					{
						borderImage.color = theme.borderColor;
					}
				}
			}
		}

		private void ApplyTheme()
		{
			if(imageBackground != null)
			{
				imageBackground.color = theme.menuBackground;
			}
			if(backgroundShadow != null)
			{
				backgroundShadow.enabled = theme.isShadow;
				backgroundShadow.effectColor = theme.shadowColor;
			}
			if(imageIconBar != null)
			{
				if(!theme.isShowIcon)
				{
					imageIconBar.gameObject.SetActive(false);
				}
				else
				{
					imageIconBar.color = theme.iconBarColor;
					// Only the width is set from the theme; the zero y leaves the height to the
					// icon bar's anchors.
					imageIconBar.GetComponent<RectTransform>().sizeDelta = new Vector2(theme.iconBarWidth, 0f);
				}
			}
		}
	}
}
