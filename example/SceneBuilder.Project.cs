// The scene's menu bar and project dialogs: the menu-strip templates (prefabs) and the File menu's text, the
// event system whose item click goes to MenuHandler.GetMenuClickInfoFile, the right-click menu, MenuHandler's
// screens (file not found with its buttons) and ProjectManager's "save before …" dialogs, hidden until shown.
using Brabefen.UI.MenuStripUI;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class SceneBuilder
    {
        static void WireProject()
        {
            ProjectManager project = Get<ProjectManager>();
            MenuHandler handler = Get<MenuHandler>();
            MenuBarUI bar = Get<MenuBarUI>();

            // The menu-strip prefabs, kept under an inactive holder: a drop-down, one of its rows, one bar entry.
            GameObject templates = Child(bar.gameObject, "Templates").gameObject;
            templates.SetActive(false);
            bar.theme = ScriptableObject.CreateInstance<MenuStripTheme>();
            GameObject menu = Child(templates, "Menu").gameObject;
            menu.AddComponent<CanvasGroup>();
            MenuStripUI strip = menu.AddComponent<MenuStripUI>();
            strip.itemText = "";
            strip.imageBackground = Part<Image>(menu, "Background");
            strip.backgroundShadow = strip.imageBackground.gameObject.AddComponent<Shadow>();
            strip.border = Child(menu, "Border").GetComponent<RectTransform>();
            strip.imageIconBar = Part<Image>(menu, "IconBar");
            strip.content = Child(menu, "Content").GetComponent<RectTransform>();
            GameObject row = Child(templates, "Item").gameObject;
            MenuStripItemUI item = row.AddComponent<MenuStripItemUI>();
            item.selector = Part<Image>(row, "Selector");
            item.icon = Part<Image>(row, "Icon");
            item.text = Part<TextMeshProUGUI>(row, "Text");
            item.textShortcut = Part<TextMeshProUGUI>(row, "Shortcut");
            item.border = Child(row, "Border").GetComponent<RectTransform>();
            item.split1 = Part<Image>(row, "Split1").rectTransform;
            item.split2 = Part<Image>(row, "Split2").rectTransform;
            item.arrow = Part<Image>(row, "Arrow");
            GameObject entry = Child(templates, "BarItem").gameObject;
            entry.AddComponent<TextMeshProUGUI>();
            entry.AddComponent<MenuBarItemUI>();
            foreach (GameObject filled in new[] { bar.menuTemplate, bar.menuItemTemplate, bar.menuBarItemTemplate, project.header, project.menuBarContent })
            {
                Object.DestroyImmediate(filled);
            }
            bar.menuTemplate = strip.menuTemplate = menu;
            bar.menuItemTemplate = strip.menuItemTemplate = row;
            bar.menuBarItemTemplate = entry;
            strip.canvasTransform = bar.canvasTransform;

            // The bar's menus as the inspector holds them: the File menu's text as ProjectManager builds it (its
            // saving state on), and a second menu with the entries MenuHandler and the greying-out also name.
            string fileMenu = (string)typeof(ProjectManager).GetMethod("BuildFileMenuText", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(project, new object[] { true });
            string toolsMenu = "Export...,split\nAndroid Debug Bridge (ADB)...\nixvatixConverter for 3D Canon...,split\nReport a bug...\nAbout ixvatixGenerator...";
            bar.menuBarData = new[] { Menu("File", fileMenu), Menu("Tools", toolsMenu) };
            // RebuildMenuBarPlain empties these two: the bar's entries and the drop-downs.
            project.header = bar.content.gameObject;
            project.menuBarContent = bar.canvasTransform.gameObject;

            // The event system: drop-downs register with it; a chosen entry goes to the File menu's handler.
            MenuStripEventSystem events = Part<MenuStripEventSystem>(bar.transform.parent.gameObject, "MenuStripEventSystem");
            events.onItemClick.AddListener(handler.GetMenuClickInfoFile);
            Get<RightPopMenu>().menuName = menu.name;

            // MenuHandler's screens, hidden until the code shows them; the file-not-found screen's text and buttons.
            foreach (GameObject screen in new[] { handler.exportScreen, handler.dualFisheyeScreen, handler.reportBugScreen, handler.aboutScreen, handler.fileNotFoundScreen })
            {
                screen.SetActive(false);
            }
            handler.fileNotFoundText.transform.SetParent(handler.fileNotFoundScreen.transform, false);
            Labelled(handler.fileNotFoundScreen, "Ignore", handler.FileNotFoundIgnore);
            Labelled(handler.fileNotFoundScreen, "Ignore all", handler.FileNotFoundIgnoreAll);
            Labelled(handler.fileNotFoundScreen, "Remove", handler.FileNotFoundRemove);
            Labelled(handler.fileNotFoundScreen, "Browse", handler.FileNotFoundBrowse);
            Labelled(handler.fileNotFoundScreen, "Cancel", handler.FileNotFoundCancel);

            // ProjectManager's "save before …" dialogs, hidden until asked; the quit dialog's buttons.
            foreach (GameObject dialog in new[] { project.saveBeforeClosingDialogue, project.saveBeforeNewProjectDialogue, project.saveBeforeOpenLastProjectDialogue,
                project.saveBeforeOpenOtherProjectDialogue, project.saveBeforeDragOpenOtherProjectDialogue, project.saveBeforeClosingProjectDialogue })
            {
                dialog.SetActive(false);
            }
            Labelled(project.saveBeforeClosingDialogue, "Save", project.SaveAndClose);
            Labelled(project.saveBeforeClosingDialogue, "Don't save", project.CloseWithoutSaving);
            Labelled(project.saveBeforeClosingDialogue, "Cancel", project.HideSaveBeforeClosingDialogue);
            project.openLastProjectButton.onClick.AddListener(project.RequestOpenLastProject);
        }

        static MenuBarData Menu(string name, string text)
        {
            return new MenuBarData { name = name, itemText = text, itemData = MenuStripParser.ParseCsvMenuLines(text) };
        }
    }
}
