// Stand-in for the Office host: what every Office application here shares, the add-ins it starts and
// stops, their ribbons (shown, clicked by control name) and the typed commands that drive it. The
// Excel, Word and Outlook forms add their own documents and commands.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

namespace OfficeHost
{
    public abstract class HostForm
    {
        private readonly List<LoadedAddIn> _addIns = new List<LoadedAddIn>();
        private readonly HashSet<RibbonBase> _disposedRibbons = new HashSet<RibbonBase>();
        private readonly List<XmlRibbon> _xmlRibbons = new List<XmlRibbon>();
        private Dictionary<string, string> _ribbonState = new Dictionary<string, string>();
        private static readonly AsyncLocal<object> _commandWork = new AsyncLocal<object>(OnCommandWorkChanged);
        private static readonly ConcurrentDictionary<Thread, bool> _busyThreads = new ConcurrentDictionary<Thread, bool>();

        /// <summary>
        /// The host form for an Office application name (excel, word, outlook); null for another.
        /// </summary>
        public static HostForm Create(string application)
        {
            switch (application.ToLowerInvariant())
            {
                case "excel":
                    return new ExcelHost();
                case "outlook":
                    return new OutlookHost();
                case "word":
                    return new WordHost();
                default:
                    return null;
            }
        }

        public bool Quitted { get; private set; }

        /// <summary>
        /// The Office application object the add-ins are given.
        /// </summary>
        protected abstract object Application { get; }

        /// <summary>
        /// The ribbon ID and the window object of the window in front, for ribbons made in XML.
        /// </summary>
        protected virtual Tuple<string, object> RibbonWindow
        {
            get { return Tuple.Create<string, object>(null, Application); }
        }

        public void StartAddIn(string assemblyPath)
        {
            LoadedAddIn addIn = AddInLoader.Start(Path.GetFullPath(assemblyPath), Application);
            _addIns.Add(addIn);
            if (addIn.Ribbon != null && !(addIn.Ribbon is RibbonManager))
            {
                _xmlRibbons.Add(new XmlRibbon(addIn.Name, addIn.Ribbon, () => RibbonWindow));
            }

            foreach (RibbonBase ribbon in addIn.DesignerRibbons.OfType<RibbonBase>())
            {
                ribbon.Disposed += (sender, e) =>
                {
                    _disposedRibbons.Add(ribbon);
                    Console.WriteLine("[ribbon] " + ribbon.Name + " of " + addIn.Name + " disposed by the add-in; it is gone from the ribbon");
                };
            }

            Console.WriteLine("[host] started add-in " + addIn.Name + " (" + addIn.AddIn.GetType().FullName + ")");
            ShowRibbon();
            _ribbonState = GetRibbonState();
        }

        /// <summary>
        /// Runs one typed command and prints what happens, then the ribbon changes it caused.
        /// </summary>
        public void Execute(string commandLine)
        {
            string[] words = Split(commandLine);
            if (words.Length == 0)
            {
                return;
            }

            string verb = words[0].ToLowerInvariant();
            string[] args = words.Skip(1).ToArray();
            _commandWork.Value = new object();
            try
            {
                switch (verb)
                {
                    case "help":
                        Console.WriteLine(Help);
                        break;
                    case "ribbon":
                        ShowRibbon();
                        break;
                    case "click":
                        Click(args);
                        break;
                    case "wait":
                        WaitForAddIns();
                        break;
                    case "quit":
                        Quit();
                        break;
                    default:
                        if (!Execute(verb, args))
                        {
                            Console.WriteLine("[host] unknown command '" + verb + "'; type help");
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[host] " + verb + " failed: " + ex.GetType().Name + ": " + ex.Message);
            }
            finally
            {
                _commandWork.Value = null;
            }

            ShowRibbonChanges();
        }

        private string Help
        {
            get
            {
                return string.Join(Environment.NewLine, new[]
                {
                    "Commands:",
                    CommandHelp,
                    "  ribbon                  show the add-ins' ribbons",
                    "  click CONTROL [ITEM]    click a ribbon control by name; ITEM picks an item of a menu (name or label)",
                    "  wait                    wait until the add-ins' background work is done",
                    "  help                    this text",
                    "  quit                    close everything, shut the add-ins down and end",
                });
            }
        }

        /// <summary>
        /// The help lines of the application's own commands.
        /// </summary>
        protected abstract string CommandHelp { get; }

        /// <summary>
        /// Runs an application command; false when there is none of that name.
        /// </summary>
        protected abstract bool Execute(string verb, string[] args);

        /// <summary>
        /// Closes the documents as the application does when it quits; false when that was cancelled.
        /// </summary>
        protected abstract bool QuitApplication();

        /// <summary>
        /// Prints the custom document properties of a workbook or document (the props command).
        /// </summary>
        protected static void ShowProperties(string application, string name, object customDocumentProperties)
        {
            var properties = (DocumentPropertyCollection)customDocumentProperties;
            Console.WriteLine("[" + application + "] " + name + ": " + properties.Count + " custom properties");
            foreach (DocumentPropertyItem property in properties)
            {
                Console.WriteLine("[" + application + "]   " + property.Name + " = " + property.Value);
            }
        }

        private void Quit()
        {
            // Office does not wait for an add-in's background tasks when it quits. This host first
            // waits, for up to a minute, until no pool thread runs work that a typed command
            // started.
            WaitForAddIns();
            if (!QuitApplication())
            {
                return;
            }

            foreach (LoadedAddIn addIn in _addIns)
            {
                try
                {
                    addIn.Shutdown();
                    Console.WriteLine("[host] add-in " + addIn.Name + " shut down");
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[host] shutdown of add-in " + addIn.Name + " failed: " + ex.GetType().Name + ": " + ex.Message);
                }
            }

            Quitted = true;
        }

        private void Click(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("[host] click what? give a control name");
                return;
            }

            XmlRibbon xmlRibbon = _xmlRibbons.FirstOrDefault(x => x.Has(args[0]));
            if (xmlRibbon != null)
            {
                xmlRibbon.Click(args);
                return;
            }

            RibbonControl control = FindControls().Select(c => c.Control).FirstOrDefault(c => c.Name == args[0]);
            if (control == null)
            {
                Console.WriteLine("[ribbon] no control " + args[0] + " on the ribbon");
                return;
            }

            if (!IsShown(control))
            {
                Console.WriteLine("[ribbon] " + args[0] + " is not shown or not enabled; nothing happens");
                return;
            }

            if (control is RibbonMenu menu)
            {
                if (args.Length < 2)
                {
                    Console.WriteLine("[ribbon] " + menu.Name + " is a menu: " + string.Join(", ", menu.Items.Select(ControlText)));
                    return;
                }

                // Sub menus are opened by their labels: click MENU SUBMENU... ITEM.
                string path = menu.Name;
                int depth = 1;
                while (depth < args.Length - 1 && menu.Items.OfType<RibbonMenu>().FirstOrDefault(m => m.Label == args[depth]) is RibbonMenu subMenu)
                {
                    path += " > " + subMenu.Label;
                    menu = subMenu;
                    depth++;
                }

                RibbonButton item = menu.Items.OfType<RibbonButton>().FirstOrDefault(b => b.Name == args[depth] || b.Label == args[depth]);
                if (item == null || !item.Visible || !item.Enabled)
                {
                    Console.WriteLine("[ribbon] menu " + path + " has no item " + args[depth] + " to click");
                    return;
                }

                Console.WriteLine("[ribbon] clicked " + path + " > " + item.Label);
                item.PerformClick();
            }
            else if (control is RibbonButton button)
            {
                Console.WriteLine("[ribbon] clicked " + button.Name);
                button.PerformClick();
            }
            else if (control is RibbonSplitButton splitButton)
            {
                Console.WriteLine("[ribbon] clicked " + splitButton.Name);
                splitButton.PerformClick();
            }
            else
            {
                Console.WriteLine("[ribbon] " + control.Name + " cannot be clicked");
            }
        }

        /// <summary>
        /// The add-ins' commands run in the background (Task.Run): this waits until no thread runs
        /// work that a command started, for a moment, or until a minute has passed.
        /// </summary>
        private static void WaitForAddIns()
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            int idleChecks = 0;
            while (idleChecks < 6)
            {
                idleChecks = _busyThreads.Keys.Any(t => t.IsAlive) ? 0 : idleChecks + 1;
                if (stopwatch.Elapsed > TimeSpan.FromMinutes(1))
                {
                    Console.WriteLine("[host] the add-ins are still busy");
                    return;
                }

                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Keeps the threads that run work started from a command: the command's execution context
        /// carries a marker that flows into the tasks it starts. Only pool threads count: a thread of
        /// its own (a window's, a timer's) may live on after the work is done. A thread that died
        /// with the work unfinished no longer counts.
        /// </summary>
        private static void OnCommandWorkChanged(AsyncLocalValueChangedArgs<object> e)
        {
            if (!e.ThreadContextChanged || !Thread.CurrentThread.IsThreadPoolThread)
            {
                return;
            }

            if (e.CurrentValue != null && e.PreviousValue == null)
            {
                _busyThreads[Thread.CurrentThread] = true;
            }
            else if (e.CurrentValue == null && e.PreviousValue != null)
            {
                _busyThreads.TryRemove(Thread.CurrentThread, out bool _);
            }
        }

        private void ShowRibbon()
        {
            foreach (LoadedAddIn addIn in _addIns)
            {
                foreach (RibbonBase ribbon in addIn.DesignerRibbons.OfType<RibbonBase>())
                {
                    if (_disposedRibbons.Contains(ribbon))
                    {
                        Console.WriteLine("[ribbon] " + addIn.Name + " " + ribbon.Name + ": disposed");
                        continue;
                    }

                    Console.WriteLine("[ribbon] " + addIn.Name + " " + ribbon.Name);
                    foreach (RibbonTab tab in ribbon.Tabs)
                    {
                        Console.WriteLine("[ribbon]   tab " + tab.Name + " (" + tab.Label + ")" + (tab.Visible ? string.Empty : " (hidden)"));
                        foreach (RibbonGroup group in tab.Groups)
                        {
                            Console.WriteLine("[ribbon]     group " + group.Name + (group.Visible ? string.Empty : " (hidden)"));
                            foreach (RibbonControl control in group.Items)
                            {
                                Console.WriteLine("[ribbon]       " + ControlText(control));
                            }
                        }
                    }
                }
            }

            foreach (XmlRibbon xmlRibbon in _xmlRibbons)
            {
                xmlRibbon.Show();
            }
        }

        private void ShowRibbonChanges()
        {
            Dictionary<string, string> state = GetRibbonState();
            foreach (KeyValuePair<string, string> entry in state)
            {
                if (!_ribbonState.TryGetValue(entry.Key, out string before) || before != entry.Value)
                {
                    Console.WriteLine("[ribbon] " + entry.Key + " now " + entry.Value);
                }
            }

            _ribbonState = state;
        }

        /// <summary>
        /// What the user sees of each group and control, by name.
        /// </summary>
        private Dictionary<string, string> GetRibbonState()
        {
            var state = new Dictionary<string, string>();
            foreach (RibbonBase ribbon in LiveRibbons())
            {
                foreach (RibbonTab tab in ribbon.Tabs)
                {
                    state["tab " + tab.Name] = tab.Visible ? "shown" : "hidden";
                }

                foreach (RibbonGroup group in ribbon.Tabs.SelectMany(t => t.Groups))
                {
                    state["group " + group.Name] = group.Visible ? "shown" : "hidden";
                }
            }

            foreach ((RibbonGroup group, RibbonControl control) in FindControls())
            {
                state[control.Name ?? "?"] = ControlText(control);
            }

            foreach (XmlRibbon xmlRibbon in _xmlRibbons)
            {
                foreach (KeyValuePair<string, string> entry in xmlRibbon.State())
                {
                    state[entry.Key] = entry.Value;
                }
            }

            return state;
        }

        private IEnumerable<RibbonBase> LiveRibbons()
        {
            return _addIns.SelectMany(a => a.DesignerRibbons.OfType<RibbonBase>()).Where(r => !_disposedRibbons.Contains(r));
        }

        private IEnumerable<(RibbonGroup Group, RibbonControl Control)> FindControls()
        {
            return LiveRibbons().SelectMany(r => r.Tabs).SelectMany(t => t.Groups).SelectMany(g => g.Items.Select(c => (g, c)));
        }

        private bool IsShown(RibbonControl control)
        {
            RibbonGroup group = FindControls().First(c => c.Control == control).Group;
            RibbonTab tab = LiveRibbons().SelectMany(r => r.Tabs).First(t => t.Groups.Contains(group));
            return tab.Visible && group.Visible && control.Visible && control.Enabled;
        }

        private static string ControlText(RibbonControl control)
        {
            string label = (control as RibbonButton)?.Label ?? (control as RibbonMenu)?.Label ?? (control as RibbonSplitButton)?.Label;
            string text = (control.Name ?? string.Empty) + " '" + label + "'"
                + (control.Visible ? string.Empty : " hidden")
                + (control.Enabled ? string.Empty : " disabled");
            if (control is RibbonMenu menu)
            {
                text += " [" + string.Join(", ", menu.Items.Select(i => (i as RibbonButton)?.Label ?? (i as RibbonMenu)?.Label + " >")) + "]";
            }

            return text;
        }

        /// <summary>
        /// Splits a command line into words; "double quotes" keep spaces in a word.
        /// </summary>
        private static string[] Split(string commandLine)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            bool quoted = false;
            bool inWord = false;
            foreach (char c in commandLine)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    inWord = true;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (inWord)
                    {
                        words.Add(word.ToString());
                        word.Clear();
                        inWord = false;
                    }
                }
                else
                {
                    word.Append(c);
                    inWord = true;
                }
            }

            if (inWord)
            {
                words.Add(word.ToString());
            }

            return words.ToArray();
        }
    }
}
