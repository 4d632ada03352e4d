// The typed commands of the console host: what a person would do with the mouse and keyboard (see README).
using Brabefen.UI.MenuStripUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Each typed line is split into words by Split, and the first word picks a verb in Execute;
    /// the verb's targets are found by Resolve, and most verbs end with one engine frame. Failures
    /// are turned into a false result by Run, so one bad line never stops the host's loop.
    /// </summary>
    public class Commands
    {
        /// <summary>
        /// Public and non-public instance members, but not static ones; Handler uses these flags to
        /// find handlers, and Member adds DeclaredOnly to them at each level of the type chain.
        /// </summary>
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Runs one command line; returns false for an unknown or failed command (the reason is printed).
        public bool Run(string line)
        {
            List<string> words = Split(line);
            // Blank lines and lines whose first word starts with "#" count as success, and nothing
            // is echoed for them.
            if (words.Count == 0 || words[0].StartsWith("#"))
            {
                return true;
            }
            // The line is echoed first, so any output or error that follows can be matched to the
            // command that caused it.
            System.Console.WriteLine("> " + line.Trim());
            try
            {
                // A command given too few words fails on args[0] or args[1] with
                // ArgumentOutOfRangeException; the catch below logs it, and the line returns
                // false.
                bool done = Execute(words[0], words.Skip(1).ToList());
                if (!done)
                {
                    System.Console.WriteLine("unknown command: " + line.Trim());
                }
                return done;
            }
            catch (Exception e)
            {
                // MethodInfo.Invoke wraps any exception a handler throws in
                // TargetInvocationException, so the inner one is logged to show the handler's own
                // error.
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Debug.LogException(inner);
                return false;
            }
        }

        /// <summary>
        /// Returns false only when the verb is unknown. Verbs that run frames themselves (key,
        /// frames, wait) and show, which only reads, return early. Every other verb falls through
        /// to a single EngineLoop.Frame at the end.
        /// </summary>
        bool Execute(string verb, List<string> args)
        {
            switch (verb)
            {
                case "call":
                    // All words after the target are joined again with single spaces into one
                    // argument, and Call may split that text again by word.
                    Call(args[0], args.Count > 1 ? string.Join(" ", args.Skip(1)) : null);
                    break;
                case "set":
                    // With no value, the empty string is passed on: an input field is then typed
                    // empty, while a toggle, slider or dropdown fails to parse it.
                    Set(Resolve(args[0]), args.Count > 1 ? string.Join(" ", args.Skip(1)) : "");
                    break;
                case "click":
                    // Any words after the target are KeyCode names held down during the click, for
                    // example "click List/3 LeftShift".
                    WithKeys(args.Skip(1), () => Click(Resolve(args[0])));
                    break;
                case "hover":
                    // Pointer enter is sent to the target and bubbles up to its first ancestor
                    // that handles it; no engine frame is run before the event.
                    ExecuteEvents.ExecuteHierarchy(Resolve(args[0]), Pointer(Resolve(args[0])), ExecuteEvents.pointerEnterHandler);
                    break;
                case "leave":
                    ExecuteEvents.ExecuteHierarchy(Resolve(args[0]), Pointer(Resolve(args[0])), ExecuteEvents.pointerExitHandler);
                    break;
                case "drag":
                    // The offsets are in the same units as transform positions and are parsed with
                    // the invariant culture, for example "drag Slider/Handle 40 0".
                    Drag(Resolve(args[0]), Float(args[1]), Float(args[2]));
                    break;
                case "mouse":
                    // The optional third word picks the button and its state: a word starting with
                    // "r" picks button 1, any other word picks button 0; ending in "down" presses
                    // it, anything else releases it. So "rdown" presses button 1 and "left-up"
                    // releases button 0.
                    Input.SetMousePosition(new Vector3(Float(args[0]), Float(args[1]), 0));
                    if (args.Count > 2)
                    {
                        Input.SetMouseButton(args[2].StartsWith("r") ? 1 : 0, args[2].EndsWith("down"));
                    }
                    break;
                case "menu":
                    Menu(string.Join(" ", args));
                    break;
                case "key":
                    // Names must match KeyCode members exactly, case included. This verb returns
                    // at once because WithKeys has already run the frame.
                    WithKeys(args.Skip(1), () => Input.PressKey(Enum.Parse<KeyCode>(args[0])));
                    return true;
                case "drop":
                    UniversalDragDrop.DragDrop.SimulateDrop(args.ToArray());
                    break;
                case "frames":
                    EngineLoop.Frames(int.Parse(args[0]));
                    return true;
                case "wait":
                    // Seconds are turned into whole frames, rounded up: 0.3 s with a deltaTime of
                    // 0.25 s gives 1.2, so 2 frames are run.
                    EngineLoop.Frames((int)Math.Ceiling(Float(args[0]) / Time.deltaTime));
                    return true;
                case "show":
                    // The tree is printed as it is at this moment, and no frame is run.
                    System.Console.Write(Show(Resolve(args[0])));
                    return true;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    return false;
            }
            // Advances the engine one frame, so the action's effects are processed before the next
            // line is read.
            EngineLoop.Frame();
            return true;
        }

        // call <Type>.<Method> [argument]: the public handler that a button, toggle or menu entry of the scene calls.
        void Call(string target, string argument)
        {
            // The split is at the last dot, so the part before it may itself contain dots. A
            // target with no dot at all makes Substring throw, and Run reports that.
            int dot = target.LastIndexOf('.');
            Component component = SceneBuilder.Find(target.Substring(0, dot));
            string name = target.Substring(dot + 1);
            // One argument, or (for a handler with several parameters) one per word.
            string[] arguments = argument == null ? new string[0] : new[] { argument };
            // The whole text is tried first as a single parameter, so "call Panel.Rename New name"
            // passes "New name" to a one-parameter Rename.
            MethodInfo method = Handler(component, name, arguments.Length);
            // Splitting by word is tried only when no one-parameter handler exists: "call
            // Grid.Resize 4 3" finds Resize with two parameters and passes 4 and 3.
            if (method == null && argument != null)
            {
                arguments = argument.Split(' ');
                method = Handler(component, name, arguments.Length);
            }
            if (method == null)
            {
                throw new MissingMethodException(component.GetType().Name, name);
            }
            // Each word is converted to the type of the parameter at the same position; a word
            // that does not convert makes the whole call fail before anything is invoked.
            object[] values = arguments.Select((a, i) => Convert(a, method.GetParameters()[i].ParameterType)).ToArray();
            object result = method.Invoke(component, values);
            // Calling an iterator method only creates the enumerator, so a handler that returns
            // IEnumerator is started as a coroutine; without this its body would never run.
            if (result is IEnumerator routine && component is MonoBehaviour behaviour)
            {
                behaviour.StartCoroutine(routine);
            }
        }

        /// <summary>
        /// Among overloads with the same name and number of parameters, a public one is chosen over
        /// a non-public one. Returns null when none match.
        /// </summary>
        static MethodInfo Handler(Component component, string name, int parameters)
        {
            return component.GetType().GetMethods(Members)
                .Where(m => m.Name == name && m.GetParameters().Length == parameters)
                .OrderBy(m => m.IsPublic ? 0 : 1).FirstOrDefault();
        }

        // set <target> <value>: types into an input field (and ends editing), or sets a toggle, slider or dropdown.
        static void Set(GameObject target, string value)
        {
            // The first matching component decides what a value means. The extra truth test uses
            // UnityEngine.Object's bool conversion, which is false for a destroyed component.
            if (target.GetComponent<TMP_InputField>() is TMP_InputField tmpField && tmpField)
            {
                tmpField.SimulateTyping(value);
            }
            else if (target.GetComponent<InputField>() is InputField field && field)
            {
                field.SimulateTyping(value);
            }
            else if (target.GetComponent<Toggle>() is Toggle toggle && toggle)
            {
                // bool.Parse accepts "true" or "false" in any letter case; any other text throws
                // FormatException.
                toggle.isOn = bool.Parse(value);
            }
            else if (target.GetComponent<Slider>() is Slider slider && slider)
            {
                // Setting Slider.value clamps the number to the slider's range and raises
                // onValueChanged when the value changes.
                slider.value = Float(value);
            }
            else if (target.GetComponent<Scrollbar>() is Scrollbar scrollbar && scrollbar)
            {
                scrollbar.value = Float(value);
            }
            else if (target.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown && dropdown)
            {
                // An option's text is matched first and only then an index: "set Quality High"
                // picks the option "High", and "set Quality 2" picks index 2 unless some option
                // reads "2". Text that matches neither makes int.Parse throw.
                int index = dropdown.options.FindIndex(o => o.text == value);
                dropdown.value = index >= 0 ? index : int.Parse(value);
            }
            else
            {
                throw new ArgumentException(target.name + " takes no value");
            }
        }

        /// <summary>
        /// The pointer is moved onto the target, and then down, up and click are sent in the order
        /// a real click produces them. No mouse button is set as held during the click.
        /// </summary>
        static void Click(GameObject target)
        {
            // The three events share one data object, as they would during a real press.
            PointerEventData data = Pointer(target);
            Input.SetMousePosition(target.transform.position);
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerClickHandler);
        }

        /// <summary>
        /// The total offset is split into equal steps with a frame after each: dx 40 gives four
        /// moves of 10.
        /// </summary>
        static void Drag(GameObject target, float dx, float dy)
        {
            const int steps = 4;
            PointerEventData data = Pointer(target);
            Vector3 position = target.transform.position;
            Input.SetMousePosition(position);
            Input.SetMouseButton(0, true);
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
            // The potential-drag event comes before begin-drag, in the same order the event system
            // uses.
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.initializePotentialDrag);
            // The dragging flag is true from begin-drag until end-drag and is cleared before
            // pointer up.
            data.dragging = true;
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.beginDragHandler);
            // A frame runs between beginning the drag and the first move.
            EngineLoop.Frame();
            for (int i = 0; i < steps; i++)
            {
                // The position builds up from the start: a start at x 100 with dx 40 is moved to
                // 110, 120, 130 and 140.
                data.delta = new Vector2(dx / steps, dy / steps);
                position += new Vector3(dx / steps, dy / steps, 0);
                data.position = position;
                Input.SetMousePosition(position);
                ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.dragHandler);
                EngineLoop.Frame();
            }
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.endDragHandler);
            data.dragging = false;
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerUpHandler);
            Input.SetMouseButton(0, false);
        }

        // menu <item text>: opens each drop-down of the menu bar in turn (a press on its bar entry) and presses the
        // row with that text (the text before the shortcut's tabs), as a person would.
        static void Menu(string text)
        {
            // Active bar entries are copied to a list first, so the set stays fixed while the loop
            // opens and closes drop-downs.
            foreach (MenuBarItemUI entry in SceneBuilder.All<MenuBarItemUI>().Where(e => e.gameObject.activeInHierarchy).ToList())
            {
                // Closing every menu first means only the rows of the entry about to be pressed
                // are active.
                MenuStripEventSystem.instance.CloseAllMenu();
                // Execute sends the event to the entry itself only and does not bubble it up to a
                // parent.
                ExecuteEvents.Execute(entry.gameObject, Pointer(entry.gameObject), ExecuteEvents.pointerDownHandler);
                // A frame runs so the opened drop-down's rows can become active before they are
                // searched.
                EngineLoop.Frame();
                foreach (MenuStripItemUI item in SceneBuilder.All<MenuStripItemUI>())
                {
                    // Only the text before the first tab is compared, after trimming, so the row
                    // "Save\tCtrl+S" matches "menu Save". Rows without itemData are skipped.
                    if (item.gameObject.activeInHierarchy && item.itemData != null && item.text.text.Split('\t')[0].Trim() == text.Trim())
                    {
                        // A greyed-out row is reported but still pressed; what happens next is up
                        // to the menu's own handling.
                        if (item.itemData.isDisable)
                        {
                            System.Console.WriteLine("menu item " + text + " is greyed out");
                        }
                        ExecuteEvents.Execute(item.gameObject, Pointer(item.gameObject), ExecuteEvents.pointerDownHandler);
                        // Only the first matching row is pressed, and the menu is left as that
                        // press leaves it.
                        return;
                    }
                }
            }
            // No open drop-down held the text, so the last one is closed and the command fails.
            MenuStripEventSystem.instance.CloseAllMenu();
            throw new ArgumentException("no menu item " + text);
        }

        /// <summary>
        /// Makes a left-button event as though the pointer were over the target: the transform's
        /// position is used as both the current and the press position, and the raycast hit is the
        /// target itself.
        /// </summary>
        static PointerEventData Pointer(GameObject target)
        {
            return new PointerEventData(EventSystem.current)
            {
                button = PointerEventData.InputButton.Left,
                pointerDrag = target,
                position = target.transform.position,
                pressPosition = target.transform.position,
                pointerCurrentRaycast = new RaycastResult { gameObject = target },
            };
        }

        /// <summary>
        /// Every name is parsed before any key is set, so a bad name throws while no key is held.
        /// The keys stay down through the action and one frame, and are released afterwards.
        /// </summary>
        static void WithKeys(IEnumerable<string> keys, Action action)
        {
            List<KeyCode> held = keys.Select(k => Enum.Parse<KeyCode>(k)).ToList();
            held.ForEach(k => Input.SetKey(k, true));
            action();
            EngineLoop.Frame();
            held.ForEach(k => Input.SetKey(k, false));
        }

        // <Type>.<field>[/child…] (a child by name or index), or the path of a GameObject in the scene.
        public static GameObject Resolve(string target)
        {
            string[] parts = target.Split('/');
            GameObject current;
            // A dot after the first character means the Type.member form; a segment with no dot,
            // or one that starts with a dot, is read as a scene name.
            int first = parts[0].IndexOf('.');
            if (first > 0)
            {
                Component component = SceneBuilder.Find(parts[0].Substring(0, first));
                object value = Member(component, parts[0].Substring(first + 1));
                // The member's value must be a GameObject or a Component; any other value fails at
                // the cast.
                current = value is GameObject go ? go : ((Component)value).gameObject;
            }
            else
            {
                // A root object with that exact name wins; otherwise the word goes to
                // SceneBuilder.Find.
                current = SceneBuilder.Roots.FirstOrDefault(r => r.name == parts[0]);
                if (current == null)
                {
                    current = SceneBuilder.Find(parts[0]).gameObject;
                }
            }
            foreach (string part in parts.Skip(1))
            {
                // A segment made only of digits picks a child by index, so "Panel/2" is the third
                // child. Because of this, a child whose name is all digits can't be reached by
                // name. An index out of range throws.
                Transform child = int.TryParse(part, out int index) ? current.transform.GetChild(index) : current.transform.Find(part);
                if (child == null)
                {
                    throw new ArgumentException("no child " + part + " under " + current.name);
                }
                current = child.gameObject;
            }
            return current;
        }

        static object Member(object owner, string name)
        {
            // The walk starts at the runtime type and moves up through base types, so private
            // fields declared in a base class are found too. At each level a field is checked
            // before a property, and the most derived match wins.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return field.GetValue(owner);
                }
                PropertyInfo property = type.GetProperty(name, Members | BindingFlags.DeclaredOnly);
                if (property != null)
                {
                    return property.GetValue(owner);
                }
            }
            throw new MissingMemberException(owner.GetType().Name, name);
        }

        // The text and state of that UI object and of its active children: what a person sees.
        public static string Show(GameObject target)
        {
            StringBuilder text = new StringBuilder();
            Show(target, 0, text);
            return text.ToString();
        }

        static void Show(GameObject target, int depth, StringBuilder text)
        {
            // Each depth level indents by two spaces.
            text.Append(new string(' ', depth * 2)).Append(target.name);
            // Children are shown only when active themselves, so a hidden child here means an
            // ancestor is inactive.
            if (!target.activeInHierarchy)
            {
                text.Append(" (hidden)");
            }
            // Every component adds its own tag, and within one component only the first matching
            // case is used.
            foreach (Component component in target.GetComponents<Component>())
            {
                switch (component)
                {
                    case TMP_InputField input: text.Append(" [input: \"").Append(input.text).Append("\"").Append(input.interactable ? "" : ", disabled").Append("]"); break;
                    case TMP_Text label: text.Append(" \"").Append(label.text).Append("\""); break;
                    case Text label: text.Append(" \"").Append(label.text).Append("\""); break;
                    case Toggle toggle: text.Append(" [toggle ").Append(toggle.isOn ? "on" : "off").Append(toggle.interactable ? "" : ", disabled").Append("]"); break;
                    case Slider slider: text.Append(" [slider ").Append(slider.value.ToString(CultureInfo.InvariantCulture)).Append("]"); break;
                    case Scrollbar scrollbar: text.Append(" [scrollbar ").Append(scrollbar.value.ToString(CultureInfo.InvariantCulture)).Append("]"); break;
                    // A value outside the options' range is printed as the bare index.
                    case TMP_Dropdown dropdown: text.Append(" [dropdown ").Append(dropdown.options.Count > dropdown.value && dropdown.value >= 0 ? dropdown.options[dropdown.value].text : dropdown.value.ToString()).Append("]"); break;
                    case Button button: text.Append(button.interactable ? " [button]" : " [button, disabled]"); break;
                    case InputField input: text.Append(" [input: \"").Append(input.text).Append("\"]"); break;
                    case Animator animator: text.Append(" [animator ").Append(animator.CurrentStateName).Append("]"); break;
                    case Paroxe.SuperCalendar.Internal.CalendarCell cell: text.Append(" [").Append(cell.State).Append("]"); break;
                    case Michsky.MUIP.PieChart chart: text.Append(" [mesh").Append(Quads(chart.canvasMesh)).Append("]"); break;
                    // This case follows the Text, TMP_Text and RawImage-with-texture cases above,
                    // so a disabled Text still shows its text rather than "(off)", and a disabled
                    // RawImage shows "(off)" rather than its picture.
                    case Graphic graphic when !graphic.enabled: text.Append(" (off)"); break;
                    case RawImage raw when raw.texture != null: text.Append(" [picture ").Append(raw.texture.width).Append("x").Append(raw.texture.height).Append(" ").Append(raw.texture.name).Append("]"); break;
                }
            }
            text.AppendLine();
            // Enumerating a Transform visits only its direct children.
            foreach (Transform child in target.transform)
            {
                // Inactive children and everything under them are left out. The depth test allows
                // levels 0 to 6, which is seven levels counting the root.
                if (child.gameObject.activeSelf && depth < 6)
                {
                    Show(child.gameObject, depth + 1, text);
                }
            }
        }

        // The quads of a mesh as runs of one colour: " 180 #FF0000, 541 #00FF00".
        static string Quads(VertexHelper mesh)
        {
            StringBuilder text = new StringBuilder();
            Color32 last = default(Color32);
            int run = 0;
            // The first vertex of each 4-vertex quad gives that quad's colour. The loop runs one
            // step past the last quad to flush the final run: red, red, green quads give " 2
            // #FF0000, 1 #00FF00".
            for (int i = 0; i <= mesh.currentVertCount; i += 4)
            {
                UIVertex vertex = default(UIVertex);
                if (i < mesh.currentVertCount)
                {
                    mesh.PopulateUIVertex(ref vertex, i);
                }
                // The run > 0 test skips the first pass, so a mesh with no vertices gives an empty
                // string.
                if (run > 0 && (i == mesh.currentVertCount || !vertex.color.Equals(last)))
                {
                    // Only red, green and blue are written; alpha is left out.
                    text.Append(text.Length > 0 ? ", " : " ").Append(run).Append(" #").Append(last.r.ToString("X2")).Append(last.g.ToString("X2")).Append(last.b.ToString("X2"));
                    run = 0;
                }
                last = vertex.color;
                run++;
            }
            return text.ToString();
        }

        static object Convert(string value, Type type)
        {
            if (type == typeof(string))
            {
                return value;
            }
            if (type.IsEnum)
            {
                // Enum.Parse takes a member name (case-sensitive) or a number.
                return Enum.Parse(type, value);
            }
            if (type == typeof(string[]))
            {
                // A string[] parameter takes a single word split at "|": "a|b|c" gives three
                // strings.
                return value.Split('|');
            }
            // Other types are converted with the invariant culture, so "1.5" is a valid float.
            // Text that can't be converted throws.
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        static float Float(string value)
        {
            // The invariant culture makes the decimal point a dot whatever the system culture is.
            return float.Parse(value, CultureInfo.InvariantCulture);
        }

        // Words separated by spaces; "a quoted phrase" stays one word.
        static List<string> Split(string line)
        {
            List<string> words = new List<string>();
            StringBuilder word = new StringBuilder();
            bool quoted = false;
            // A quote only switches quoting on or off and is itself dropped: set Title "Holiday
            // photos" gives three words. An unclosed quote keeps the rest of the line as one word.
            // Only spaces separate words, not tabs.
            foreach (char c in line.Trim())
            {
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (c == ' ' && !quoted)
                {
                    // Runs of spaces produce no empty words, and neither does an empty pair of
                    // quotes.
                    if (word.Length > 0)
                    {
                        words.Add(word.ToString());
                        word.Clear();
                    }
                }
                else
                {
                    word.Append(c);
                }
            }
            if (word.Length > 0)
            {
                words.Add(word.ToString());
            }
            return words;
        }
    }
}
