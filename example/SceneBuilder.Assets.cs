// The asset-store controls' panels: the colour picker (ColorPickerUtil), the calendar (Paroxe.SuperCalendar) and the
// Modern UI Pack widgets (Michsky.MUIP), each with the children, names and animator states their code looks up.
using System;
using System.Collections.Generic;
using System.Reflection;
using ColorPickerUtil;
using Michsky.MUIP;
using Paroxe.SuperCalendar;
using Paroxe.SuperCalendar.Internal;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public static partial class SceneBuilder
    {
        /// <summary>
        /// The first root is taken as the canvas. It gets a GraphicRaycaster if it lacks one, so
        /// the event system's raycasts can reach the panels' graphics.
        /// </summary>
        static void WireAssets()
        {
            Transform canvas = Roots[0].transform;
            if (Roots[0].GetComponent<GraphicRaycaster>() == null)
            {
                Roots[0].AddComponent<GraphicRaycaster>();
            }
            // Placed apart from the program's screens, so that what the eyedropper samples is the picker's own.
            BuildColorPicker(Place(Child(canvas.gameObject, "Color Picker"), new Vector2(3000, 0), new Vector2(100, 100)));
            // The three panels sit at x 3000, 1000 units apart from each other vertically.
            BuildCalendar(Place(Child(canvas.gameObject, "Calendar"), new Vector2(3000, 1000), new Vector2(100, 100)));
            BuildWidgets(Place(Child(canvas.gameObject, "MUIP"), new Vector2(3000, 2000), new Vector2(100, 100)));
        }

        static void BuildColorPicker(Transform panel)
        {
            // The header's window component is handed the whole panel as its "target".
            Part<ColorPickerUtil.Demo.FloatingWindow>(panel.gameObject, "Header").Let("target", panel);
            // The pick area sits 150 to the left of the panel's centre at 200 by 200; the bar is
            // centred, 20 wide and equally tall.
            PickArea area = Place(Part<RawImage>(panel.gameObject, "Pick Area"), new Vector2(-150, 0), new Vector2(200, 200)).gameObject.AddComponent<PickArea>();
            PickBar bar = Place(Part<RawImage>(panel.gameObject, "Pick Bar"), new Vector2(0, 0), new Vector2(20, 200)).gameObject.AddComponent<PickBar>();
            // The area's marker: a small ring anchored at the bottom-left, where the picked point is measured from.
            Image marker = Place(Part<Image>(area.gameObject, "Indicator"), Vector2.zero, new Vector2(10, 10));
            marker.rectTransform.anchorMin = marker.rectTransform.anchorMax = Vector2.zero;
            area.Let("indicator", marker.rectTransform).Let("indicatorImage", marker);
            // The bar's marker: a thin line anchored at the bottom centre, where the bar's value is measured from.
            RectTransform barMarker = Place(Part<Image>(bar.gameObject, "Indicator"), Vector2.zero, new Vector2(20, 4)).rectTransform;
            barMarker.anchorMin = barMarker.anchorMax = new Vector2(0.5f, 0);
            bar.Let("indicator", barMarker);
            // The eyedropper button sits at (60, 120) and is 30 by 30.
            Eyedropper eyedropper = Place(Part<Image>(panel.gameObject, "Eyedropper"), new Vector2(60, 120), new Vector2(30, 30)).gameObject.AddComponent<Eyedropper>();

            // The swatch palette: eight buttons in a grid, three colours saved.
            ColorSwatch swatch = Part<ColorSwatch>(panel.gameObject, "Swatches");
            Transform holder = Child(swatch.gameObject, "Buttons");
            // The grid layout lays out the buttons in 20 by 20 cells.
            holder.gameObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(20, 20);
            for (int i = 0; i < 8; i++)
            {
                Place(Part<Image>(holder.gameObject, "Swatch " + i), new Vector2(i * 20, 0), new Vector2(20, 20)).gameObject.AddComponent<ColorSwatchButton>();
            }
            swatch.Let("buttonHolder", holder);
            // The swatch starts with three saved colours: red, green and blue.
            swatch.colors = new List<Color> { Color.red, Color.green, Color.blue };

            EyedropperPreview preview = Part<EyedropperPreview>(panel.gameObject, "Eyedropper Preview");
            ColorPicker picker = panel.gameObject.AddComponent<ColorPicker>();
            // The picker is given its area, bar, eyedropper and swatch by field name.
            picker.Let("pickArea", area).Let("pickBar", bar).Let("eyedropper", eyedropper).Let("colorSwatch", swatch);
            Fill(picker, 0);
            Fill(area, 1);
            Fill(bar, 1);
            Fill(swatch, 1);
            Fill(preview, 0);
            // The preview grid gets a new material built from the UI/Default shader, named so that
            // it can be told apart.
            preview.grid.material = new Material(Shader.Find("UI/Default")) { name = "Eyedropper Grid" };
            // This also covers inactive children, and it runs before listeners are added below, so
            // any event field still null gets an instance first.
            foreach (Component component in panel.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Serialize(component);
            }
            ((Toggle)picker.Get("toggle_HSV_H")).SetIsOnWithoutNotify(true);
            ((Slider)picker.Get("alphaSlider")).SetValueWithoutNotify(1f);
            // Each picked colour is logged as its hex code, and a cancel is logged too.
            picker.onEndPick.AddListener(color => Debug.Log("Colour picked: #" + new HexColor(color).HexCode));
            picker.onCancel.AddListener(() => Debug.Log("Colour picking cancelled"));
            // The program that opens the picker hands it the colour to start from.
            picker.CurrentColor = Color.white;
        }

        static void BuildCalendar(Transform panel)
        {
            Calendar calendar = panel.gameObject.AddComponent<Calendar>();
            // The title and date texts are both placed at the panel's centre, 200 by 30.
            calendar.m_Title = Place(Part<Text>(panel.gameObject, "Title"), Vector2.zero, new Vector2(200, 30));
            calendar.m_DateText = Place(Part<Text>(panel.gameObject, "Date"), Vector2.zero, new Vector2(200, 30));
            // These four buttons call the calendar's own paging and view methods.
            Labelled(panel.gameObject, "Previous", calendar.PreviousPage);
            Labelled(panel.gameObject, "Next", calendar.NextPage);
            Labelled(panel.gameObject, "Months", calendar.ShowMonths);
            Labelled(panel.gameObject, "Years", calendar.ShowYears);
            // The day page has 42 cells, six rows of seven, while the month and year pages have 12
            // each.
            calendar.m_DayPage = Page<CalendarDayPicker>(panel, "DayPage", 42, calendar);
            calendar.m_MonthPage = Page<CalendarMonthPicker>(panel, "MonthPage", 12, calendar);
            calendar.m_YearPage = Page<CalendarYearPicker>(panel, "YearPage", 12, calendar);
            Transform clock = Child(panel.gameObject, "Clock");
            foreach (CalendarNeedle.NeedleUnit unit in new[] { CalendarNeedle.NeedleUnit.Hour, CalendarNeedle.NeedleUnit.Minute, CalendarNeedle.NeedleUnit.Second })
            {
                // Each needle object is named after its unit's enum name and gets a CalendarNeedle
                // of that unit.
                Place(Part<Image>(clock.gameObject, unit.ToString()), Vector2.zero, new Vector2(4, 80)).gameObject.AddComponent<CalendarNeedle>().m_NeedleType = unit;
            }
            CalendarEventExample example = panel.gameObject.AddComponent<CalendarEventExample>();
            example.Let("m_Calendar", calendar);
            // The example component listens for date changes on the calendar it was given.
            calendar.m_OnDateTimeChanged.AddListener(example.OnCalendarDateTimeChanged);
        }

        // A page of the calendar: its picker and its cells (named by their index), each a Text with a CalendarCell.
        static CalendarBottomContent Page<TPicker>(Transform panel, string name, int cells, Calendar calendar) where TPicker : Component
        {
            Transform page = Child(panel.gameObject, name);
            page.gameObject.AddComponent<CanvasGroup>();
            CalendarBottomContent content = page.gameObject.AddComponent<CalendarBottomContent>();
            content.m_CalendarLayoutGroup = page.gameObject.AddComponent<CalendarLayoutGroup>();
            page.gameObject.AddComponent<TPicker>().Let("m_Calendar", calendar);
            for (int i = 0; i < cells; i++)
            {
                // Cells are laid out in rows of seven, 30 apart, going down: cell 9 is column 2,
                // row 1, at (60, -30).
                Text text = Place(Part<Text>(page.gameObject, i.ToString(System.Globalization.CultureInfo.InvariantCulture)), new Vector2(i % 7 * 30, -(i / 7) * 30), new Vector2(30, 30));
                text.gameObject.AddComponent<CalendarCell>().m_DayNumber = text;
            }
            return content;
        }

        static void BuildWidgets(Transform panel)
        {
            // Notifications: each hides itself on Awake and registers with the stacking component on its parent, which
            // opens them in turn, the next once the shown one has closed after its timer.
            NotificationStacking stacking = Part<NotificationStacking>(panel.gameObject, "Notifications");
            string[] notices = { "Export finished", "The gallery was written to the export folder.", "Gallery sent", "The gallery was mailed to the gallery team." };
            // The texts come in title and description pairs, so i steps by two: i 0 builds
            // "Notification 1" and i 2 builds "Notification 2".
            for (int i = 0; i < notices.Length; i += 2)
            {
                NotificationManager notification = Part<NotificationManager>(stacking.gameObject, "Notification " + (i / 2 + 1));
                notification.title = notices[i];
                notification.description = notices[i + 1];
                notification.useStacking = true;
                notification.notificationAnimator = notification.GetComponent<Animator>();
                Fill(notification, 0);
            }

            // Tooltip: the manager's layer, the object that follows the pointer, the animated content with the
            // "Tooltip Rect" the tooltip contents look up, and a button that has a tooltip.
            TooltipManager tooltips = Part<TooltipManager>(panel.gameObject, "Tooltip");
            tooltips.tooltipObject = Child(tooltips.gameObject, "Tooltip Object").gameObject;
            tooltips.tooltipContent = Child(tooltips.tooltipObject, "Content").gameObject;
            tooltips.tooltipContent.AddComponent<Animator>();
            Transform rect = Child(tooltips.tooltipContent, "Tooltip Rect");
            Part<TextMeshProUGUI>(rect.gameObject, "Description").gameObject.AddComponent<LayoutElement>();
            // The Help button does nothing when clicked; it exists only to carry a tooltip.
            Button help = Labelled(panel.gameObject, "Help", () => { });
            TooltipContent tip = help.gameObject.AddComponent<TooltipContent>();
            tip.description = "Opens the help pages in the browser.";

            // Pie chart with three items and their legend indicators.
            PieChart chart = Part<PieChart>(panel.gameObject, "Pie Chart");
            chart.indicatorParent = Child(chart.gameObject, "Legend");
            string[] names = { "Photos", "Videos", "Audio" };
            float[] values = { 10, 30, 20 };
            // Pure red, green and blue, so the chart's mesh is listed by Commands.Show as runs of
            // #FF0000, #00FF00 and #0000FF.
            Color32[] colors = { new Color32(255, 0, 0, 255), new Color32(0, 255, 0, 255), new Color32(0, 0, 255, 255) };
            for (int i = 0; i < names.Length; i++)
            {
                Transform indicator = Child(chart.indicatorParent.gameObject, "Item " + i + " Indicator");
                // Each data node gets an Image on its legend indicator and a text child for its
                // label.
                chart.chartData.Add(new PieChart.PieChartDataNode
                {
                    indicatorImage = indicator.gameObject.AddComponent<Image>(),
                    indicatorText = Part<TextMeshProUGUI>(indicator.gameObject, "Text"),
                    name = names[i],
                    value = values[i],
                    color = colors[i],
                });
            }

            // Radial slider that remembers its value.
            RadialSlider radial = Part<RadialSlider>(panel.gameObject, "Radial Slider");
            // The value is remembered under the tag "Volume".
            radial.rememberValue = true;
            radial.sliderTag = "Volume";
            radial.isPercent = true;
            Fill(radial, 0);

            // Range slider: the max handle looks up its sibling "Min Slider".
            Transform range = Child(panel.gameObject, "Range Slider");
            RangeMinSlider min = Part<RangeMinSlider>(range.gameObject, "Min Slider");
            RangeMaxSlider max = Part<RangeMaxSlider>(range.gameObject, "Max Slider");
            // The min slider is given the max slider directly.
            min.maxSlider = max;
            max.label = Part<TextMeshProUGUI>(max.gameObject, "Label");
            min.label = Part<TextMeshProUGUI>(min.gameObject, "Label");
            // Both handles take whole numbers up to 100, from the slider default minimum of 0.
            foreach (Slider slider in new Slider[] { max, min })
            {
                slider.wholeNumbers = true;
                slider.maxValue = 100;
            }

            // Slider with an input box kept in step.
            GameObject box = Child(panel.gameObject, "Slider Input").gameObject;
            TMP_InputField boxField = box.AddComponent<TMP_InputField>();
            Dress(boxField);
            // The custom input field is pointed at the TMP field on the same object.
            box.AddComponent<CustomInputField>().inputText = boxField;
            SliderManager manager = Part<SliderManager>(box, "Slider");
            // The manager's slider lives on the manager's own object and runs up to 10.
            manager.mainSlider = manager.gameObject.AddComponent<Slider>();
            manager.mainSlider.maxValue = 10;
            // The slider input finds its manager through the field named "sliderManager".
            box.AddComponent<SliderInput>().Let("sliderManager", manager);

            // Animated icon that plays In/Out on hover.
            AnimatedIconHandler icon = Part<AnimatedIconHandler>(panel.gameObject, "Animated Icon");
            icon.playType = AnimatedIconHandler.PlayType.Hover;

            // The context menu is built before the loop below, so its components get their event
            // fields filled too.
            BuildContextMenu(panel);
            foreach (Component component in panel.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Serialize(component);
            }
        }

        // Context menu with an "Export" entry whose sub-menu is built on hover from the menu's content.
        static void BuildContextMenu(Transform panel)
        {
            ContextMenuManager menu = Part<ContextMenuManager>(panel.gameObject, "Context Menu");
            menu.contextAnimator = menu.gameObject.AddComponent<Animator>();
            Transform templates = Child(menu.gameObject, "Templates");
            // Making the templates inactive hides the template button and separator.
            templates.gameObject.SetActive(false);
            menu.contextButton = Labelled(templates.gameObject, "Context Button", () => { }).gameObject;
            Part<Image>(menu.contextButton, "Icon");
            menu.contextSeparator = Child(templates.gameObject, "Context Separator").gameObject;
            menu.contextSeparator.AddComponent<Image>();

            ContextMenuContent content = menu.gameObject.AddComponent<ContextMenuContent>();
            ContextMenuContent.ContextItem export = new ContextMenuContent.ContextItem { itemText = "Export" };
            // The empty string becomes a separator, giving "As JPEG", a separator, then "As PNG".
            foreach (string text in new[] { "As JPEG", "", "As PNG" })
            {
                ContextMenuContent.SubMenuItem item = new ContextMenuContent.SubMenuItem
                {
                    itemText = text,
                    contextItemType = text == "" ? ContextMenuContent.ContextItemType.Separator : ContextMenuContent.ContextItemType.Item,
                };
                // The foreach variable is a fresh variable on each pass, so each listener logs its
                // own entry's text.
                item.onClick.AddListener(() => Debug.Log("Context menu: Export " + text));
                export.subMenuItems.Add(item);
            }
            content.contexItems.Add(export);

            // The "Export" entry carries the sub-menu component, which is linked to the menu
            // manager and to the content that holds the entry's items.
            GameObject entry = Child(menu.gameObject, "Export").gameObject;
            ContextMenuSubMenu sub = entry.AddComponent<ContextMenuSubMenu>();
            sub.cmManager = menu;
            sub.cmContent = content;
            Transform subPanel = Child(entry, "Sub Menu");
            sub.subMenuAnimator = subPanel.gameObject.AddComponent<Animator>();
            sub.itemParent = Child(subPanel.gameObject, "Items");
            sub.trigger = Child(entry, "Trigger").gameObject;
        }

        // A part's place from its parent's centre, and its size.
        static T Place<T>(T part, Vector2 position, Vector2 size) where T : Component
        {
            // The cast throws InvalidCastException for a part without a RectTransform.
            RectTransform rect = (RectTransform)part.transform;
            rect.anchoredPosition = position;
            rect.sizeDelta = size;
            return part;
        }

        // Unity's serializer gives every serialized event field its event; so does this.
        static void Serialize(Component component)
        {
            // Starting from the runtime type, the walk goes up through base types while they are
            // in EngineLoop's assembly, and stops at the first type outside it.
            for (Type type = component.GetType(); type != null && type.Assembly == typeof(EngineLoop).Assembly; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(Fields | BindingFlags.DeclaredOnly))
                {
                    // Only null event fields are filled, so an existing event keeps any listeners
                    // it already has.
                    if (typeof(UnityEventBase).IsAssignableFrom(field.FieldType) && field.GetValue(component) == null)
                    {
                        field.SetValue(component, Activator.CreateInstance(field.FieldType));
                    }
                }
            }
        }
    }
}
