// The scene's particular wiring: templates for the prefabs, screens that start hidden, the menu bar's event; the
// program's statics set as at a program start.
using Brabefen.UI.MenuStripUI;
using System;
using System.Collections;
using System.Reflection;
using TMPro;

namespace Example
{
    public static partial class SceneBuilder
    {
        static void Wire()
        {
            ResetStatics();
            // DebugLogToScreen writes into the text on its own object.
            Find("DebugLogToScreen").gameObject.AddComponent<TextMeshProUGUI>();
            WireExport();
            WireMisc();
            WireAssets();
            WireTimeline();
            WireConverter();
            WireProject();
        }

        // The program's statics start as at a program start (tests start it several times in one process).
        static void ResetStatics()
        {
            MenuBarItemUI.clickedMenuActive = false;
            MenuBarItemUI.hoveringOnMenu = false;
            ProjectManager.justOpenedAProject = false;
            MenuHandler.somethingChangeDuringOpeningProject = false;
            ThumbnailButtons.closeProjectShouldBeEnabled = true;
            ImageSelector.allMySelectables.Clear();
            ImageSelector.currentlySelected.Clear();
            LocalGallery.currentImageBlueCat = null;
            LocalGallery.numLoadingImages = 0;
            PhobiaRect.currentActiveRects.Clear();
            ((IList)Static(typeof(PhobiaButtonColorChanger), "existingButtons").GetValue(null)).Clear();
            Static(typeof(ImageLoader), "loadIsRunning").SetValue(null, false);
            ADBManager.pathToAdb = "";
            foreach (string flag in new[] { "foundAdb", "isPathChecked", "isDeviceConnected", "isCheckPathActive", "isExportWindowClosed" })
            {
                Static(typeof(ADBManager), flag).SetValue(null, false);
            }
        }

        static FieldInfo Static(Type type, string name)
        {
            return type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic);
        }
    }
}
