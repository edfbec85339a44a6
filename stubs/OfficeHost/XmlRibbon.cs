// Stand-in for the Office host: a ribbon an add-in describes in XML (IRibbonExtensibility), as Office
// shows it. Office asks the add-in for the XML per ribbon (window kind), calls onLoad once with the
// IRibbonUI, and gets what it shows through the callbacks the XML names (getLabel, getVisible,
// getImage, getItemCount ...), keeping each answer until the add-in invalidates it. Clicks call the
// onAction callbacks by name.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace OfficeHost
{
    public class XmlRibbon : IRibbonUI
    {
        /// <summary>
        /// Office ribbon XML has many more control kinds than these five, such as menu,
        /// splitButton, gallery, editBox, comboBox and labelControl. Elements of any other kind are
        /// neither shown nor clickable here. The same goes for controls named only by idMso or idQ,
        /// because Controls keeps just the elements that carry an id attribute.
        /// </summary>
        private static readonly string[] ControlKinds = { "button", "toggleButton", "dropDown", "checkBox", "group" };

        private readonly string _addInName;
        private readonly IRibbonExtensibility _extensibility;
        private readonly Func<Tuple<string, object>> _window;
        private readonly Dictionary<string, XDocument> _ui = new Dictionary<string, XDocument>();
        private readonly Dictionary<string, object> _answers = new Dictionary<string, object>();
        private readonly Dictionary<string, bool> _pressed = new Dictionary<string, bool>();
        private bool _loaded;

        /// <param name="window">The ribbon ID and the window object (IRibbonControl.Context) of the
        /// window in front.</param>
        public XmlRibbon(string addInName, IRibbonExtensibility extensibility, Func<Tuple<string, object>> window)
        {
            _addInName = addInName;
            _extensibility = extensibility;
            _window = window;
        }

        public void Invalidate()
        {
            _answers.Clear();
        }

        public void InvalidateControl(string ControlID)
        {
            foreach (string key in _answers.Keys.Where(k => k.Split('|')[1] == ControlID).ToList())
            {
                _answers.Remove(key);
            }
        }

        /// <summary>
        /// The controls of the window in front, with what each shows.
        /// </summary>
        public Dictionary<string, string> State()
        {
            var state = new Dictionary<string, string>();
            foreach (XElement control in Controls())
            {
                state[(control.Name.LocalName == "group" ? "group " : string.Empty) + Id(control)] = Describe(control);
            }

            return state;
        }

        public void Show()
        {
            Tuple<string, object> window = _window();
            Console.WriteLine("[ribbon] " + _addInName + " " + window.Item1 + (UI(window.Item1) == null ? ": no custom ribbon" : string.Empty));
            foreach (XElement control in Controls())
            {
                string indent = control.Name.LocalName == "group" ? "    " : "      ";
                Console.WriteLine("[ribbon] " + indent + (control.Name.LocalName == "group" ? "group " : string.Empty) + Id(control) + " " + Describe(control));
            }
        }

        public bool Has(string id)
        {
            return Controls().Any(c => Id(c) == id);
        }

        public void Click(string[] args)
        {
            XElement control = Controls().First(c => Id(c) == args[0]);
            XElement group = control.Ancestors().FirstOrDefault(a => a.Name.LocalName == "group");
            if (!Visible(control) || !Enabled(control) || (group != null && !Visible(group)))
            {
                Console.WriteLine("[ribbon] " + args[0] + " is not shown or not enabled; nothing happens");
                return;
            }

            string onAction = (string)control.Attribute("onAction");
            switch (control.Name.LocalName)
            {
                case "toggleButton":
                case "checkBox":
                    bool pressed = !Pressed(control);
                    Console.WriteLine("[ribbon] clicked " + args[0] + (pressed ? " (pressed)" : " (released)"));
                    _pressed[WindowKey() + "|" + args[0]] = pressed;
                    Call(onAction, Control(control), pressed);
                    break;
                case "dropDown":
                    List<string> items = Items(control);
                    int index = args.Length > 1 ? (int.TryParse(args[1], out int i) ? i : items.IndexOf(args[1])) : -1;
                    if (index < 0 || index >= items.Count)
                    {
                        Console.WriteLine("[ribbon] " + args[0] + " is a list: " + string.Join(", ", items) + "; give an item");
                        return;
                    }

                    Console.WriteLine("[ribbon] chose " + items[index] + " in " + args[0]);
                    // Office passes a dropDown's onAction the chosen item's id, from getItemID or
                    // the item's id attribute, and its index. This host passes the item's label in
                    // place of the id.
                    Call(onAction, Control(control), items[index], index);
                    break;
                default:
                    Console.WriteLine("[ribbon] clicked " + args[0]);
                    Call(onAction, Control(control));
                    break;
            }
        }

        /// <summary>
        /// The ribbon XML for a ribbon ID, asked for once; the first XML loaded calls onLoad.
        /// </summary>
        private XDocument UI(string ribbonId)
        {
            if (!_ui.TryGetValue(ribbonId, out XDocument ui))
            {
                string xml = _extensibility.GetCustomUI(ribbonId);
                ui = xml == null ? null : XDocument.Parse(xml);
                _ui[ribbonId] = ui;
                string onLoad = (string)ui?.Root.Attribute("onLoad");
                if (ui != null && !_loaded)
                {
                    _loaded = true;
                    if (onLoad != null)
                    {
                        Call(onLoad, this);
                    }
                }
            }

            return ui;
        }

        private IEnumerable<XElement> Controls()
        {
            XDocument ui = UI(_window().Item1);
            return ui == null ? Enumerable.Empty<XElement>() : ui.Descendants().Where(e => ControlKinds.Contains(e.Name.LocalName) && e.Attribute("id") != null);
        }

        private string Describe(XElement control)
        {
            string text = "'" + Get(control, "label", string.Empty) + "'";
            if (control.Name.LocalName == "dropDown")
            {
                int selected = Convert.ToInt32(Get(control, "selectedItemIndex", 0));
                text += " [" + string.Join(", ", Items(control).Select((item, i) => i == selected ? "*" + item + "*" : item)) + "]";
            }

            if (control.Attribute("getImage") != null)
            {
                text += " " + DescribeImage(Get(control, "image", null));
            }

            if (control.Name.LocalName == "toggleButton" || control.Name.LocalName == "checkBox")
            {
                text += Pressed(control) ? " pressed" : " not pressed";
            }

            return text + (Visible(control) ? string.Empty : " hidden") + (Enabled(control) ? string.Empty : " disabled");
        }

        private static string DescribeImage(object image)
        {
            if (image is Bitmap bitmap)
            {
                Color centre = bitmap.GetPixel(bitmap.Width / 2, bitmap.Height / 2);
                return "image " + bitmap.Width + "x" + bitmap.Height + " #" + centre.R.ToString("X2") + centre.G.ToString("X2") + centre.B.ToString("X2");
            }

            return image == null ? "no image" : "image " + image.GetType().Name;
        }

        private List<string> Items(XElement control)
        {
            // Items come only from itemCount and itemLabel, through their get callbacks. Item
            // child elements written in the XML, which Office also lists in a dropDown, give no
            // items here.
            int count = Convert.ToInt32(Get(control, "itemCount", 0));
            return Enumerable.Range(0, count).Select(i => Convert.ToString(Get(control, "itemLabel", string.Empty, i))).ToList();
        }

        private bool Visible(XElement control)
        {
            return Convert.ToBoolean(Get(control, "visible", true));
        }

        private bool Enabled(XElement control)
        {
            return Convert.ToBoolean(Get(control, "enabled", true));
        }

        /// <summary>
        /// From getPressed when the XML names it, else as the user last left it.
        /// </summary>
        private bool Pressed(XElement control)
        {
            if (control.Attribute("getPressed") != null)
            {
                return Convert.ToBoolean(Get(control, "pressed", false));
            }

            return _pressed.TryGetValue(WindowKey() + "|" + Id(control), out bool pressed) && pressed;
        }

        /// <summary>
        /// A property: the fixed attribute, or the get callback's answer (kept until invalidated).
        /// </summary>
        private object Get(XElement control, string property, object fallback, params object[] extra)
        {
            XAttribute fixedValue = control.Attribute(property);
            if (fixedValue != null)
            {
                return fallback is bool ? (object)(fixedValue.Value == "true" || fixedValue.Value == "1") : fixedValue.Value;
            }

            XAttribute callback = control.Attribute("get" + char.ToUpperInvariant(property[0]) + property.Substring(1));
            if (callback == null)
            {
                return fallback;
            }

            string key = WindowKey() + "|" + Id(control) + "|" + property + "|" + string.Join(",", extra);
            if (!_answers.TryGetValue(key, out object answer))
            {
                try
                {
                    answer = Call(callback.Value, new object[] { Control(control) }.Concat(extra).ToArray());
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[ribbon] callback " + callback.Value + " failed: " + ex.GetBaseException().GetType().Name + ": " + ex.GetBaseException().Message);
                    answer = fallback;
                }

                _answers[key] = answer;
            }

            return answer;
        }

        private object Call(string method, params object[] args)
        {
            MethodInfo callback = _extensibility.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (callback == null)
            {
                throw new MissingMethodException(_extensibility.GetType().FullName, method);
            }

            try
            {
                return callback.Invoke(_extensibility, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        private IRibbonControl Control(XElement control)
        {
            return new XmlRibbonControl(Id(control), _window().Item2);
        }

        private string WindowKey()
        {
            return RuntimeHelpers.GetHashCode(_window().Item2).ToString();
        }

        private static string Id(XElement control)
        {
            return (string)control.Attribute("id");
        }

        private class XmlRibbonControl : IRibbonControl
        {
            public XmlRibbonControl(string id, object context)
            {
                Id = id;
                Context = context;
            }

            public string Id { get; private set; }

            public object Context { get; private set; }
        }
    }
}
