// Stand-in for the Android device: it starts the app's launcher activity as Android does, prints the
// visible page as text after each step, and takes typed touches, one command a line:
//   type NAME TEXT | tap NAME|TEXT|IMAGE | pick NAME N | row LIST N | icon LIST N | toolbar TEXT | back | quit
// An open alert or action sheet takes the text of the button chosen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Android
{
    public static class Device
    {
        public static string DataDir { get; private set; } = Path.GetFullPath("device-data");
        public static bool Tablet { get; private set; }
        public static UiLoop Ui { get; } = new UiLoop();
        static TextWriter output = Console.Out;
        static readonly object subscriber = new object();
        static List<Page> shown = new List<Page>();
        static AlertArguments alert;
        static ActionSheetArguments sheet;

        public static void Print(string line)
        {
            lock (subscriber) output.WriteLine(line);
        }

        /// <summary>Runs the app: --data DIR keeps its files, --tablet makes it a tablet.</summary>
        public static int Run(string[] args, Assembly app, TextReader input, TextWriter writer)
        {
            output = writer;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) DataDir = Path.GetFullPath(args[++i]);
                else if (args[i] == "--tablet") Tablet = true;
            }
            Directory.CreateDirectory(DataDir);
            Environment.SetEnvironmentVariable("FX_DEVICE_DATA", DataDir);
            var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<Android.App.ActivityAttribute>()?.MainLauncher == true);
            StartActivity(new Android.Content.Intent(Android.App.Application.Context, launcher));
            var until = DateTime.UtcNow.AddSeconds(10);
            do Step(); while (Application.Current == null && DateTime.UtcNow < until);
            PrintScreen();
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "" || line.StartsWith("#")) continue;
                Print("> " + line);
                if (line == "quit") break;
                bool goOn = true;
                Ui.Post(_ => goOn = Execute(line), null);
                Step();
                if (!goOn) break;
                PrintScreen();
            }
            return 0;
        }

        static void Step() => Ui.RunUntilIdle(() => alert != null || sheet != null, Sync);

        /// <summary>Android's part of StartActivity: an activity named by the intent is created and
        /// started on the UI thread; a VIEW intent is shown with what would open.</summary>
        internal static void StartActivity(Android.Content.Intent intent)
        {
            if (intent.Component != null)
            {
                // Only an intent that names its component starts an activity: the activity is
                // built with its parameterless constructor and Start is called, with no back stack
                // kept. Android would also resolve an intent without a component through intent
                // filters, which this stub never does.
                Ui.Post(_ => ((Android.App.Activity)Activator.CreateInstance(intent.Component)).Start(), null);
                return;
            }
            string file = intent.Data?.ToString().StartsWith("content://") == true
                ? Path.Combine(DataDir, "files", string.Join("/", intent.Data.ToString().Substring(10).Split('/').Skip(1))) : "";
            Print($"INTENT {intent.Action}: {intent.Data} ({intent.Type}) file {file}");
        }

        internal static void Load(Application application)
        {
            // Unlike the Android platform, nothing is built from the application here: its
            // argument is unused. Only the alert and action sheet signals of every page are
            // recorded for the text screen, not shown as dialogs. Unsubscribing first keeps a
            // second load from subscribing twice.
            MessagingCenter.Unsubscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (page, args) => alert = args);
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName, (page, args) => sheet = args);
        }

        // ---- what is visible ----

        static IEnumerable<Page> Leaves(Page page)
        {
            if (page is NavigationPage nav) return Leaves(nav.CurrentPage);
            if (page is MasterDetailPage md) return Leaves(md.Master).Concat(Leaves(md.Detail));
            return page == null ? Enumerable.Empty<Page>() : new[] { page };
        }

        static List<Page> Visible()
        {
            var main = Application.Current?.MainPage;
            if (main == null) return new List<Page>();
            var modal = main.Navigation.ModalStack;
            return Leaves(modal.Count > 0 ? modal[modal.Count - 1] : main).ToList();
        }

        /// <summary>Pages that became visible get Appearing, pages that left get Disappearing.</summary>
        static void Sync()
        {
            // Only the leaf pages on screen get Appearing and Disappearing here. In Xamarin.Forms,
            // a NavigationPage or MasterDetailPage holding them gets these events as well.
            var now = Visible();
            var gone = shown.Except(now).ToList();
            var come = now.Except(shown).ToList();
            shown = now;
            gone.ForEach(p => p.SendDisappearing());
            foreach (var p in come)
            {
                // No renderer exists to mark the page as platform-enabled, so it is set by hand
                // the first time the page shows.
                p.IsPlatformEnabled = true;
                p.SendAppearing();
            }
        }

        // ---- the text screen ----

        static void PrintScreen()
        {
            foreach (var page in shown)
            {
                string title = page.Parent is NavigationPage nav && !string.IsNullOrEmpty(nav.Title) ? nav.Title + " > " + page.Title : page.Title;
                Print($"== {(string.IsNullOrEmpty(title) ? page.GetType().Name : title)} ==");
                var names = Names(page);
                foreach (var e in Tree(page)) PrintElement(e, names);
                foreach (var item in page.ToolbarItems) Print("  toolbar: " + item.Text);
            }
            if (alert != null) Print($"ALERT {alert.Title}: {alert.Message} {string.Join(" ", new[] { alert.Accept, alert.Cancel }.Where(b => b != null).Select(b => "[" + b + "]"))}");
            if (sheet != null) Print($"ACTIONS {sheet.Title}: {string.Join(" ", sheet.Buttons.Select(b => "[" + b + "]"))} [{sheet.Cancel}]");
        }

        static Dictionary<Element, string> Names(Page page) =>
            page.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Select(f => (f.Name, Value: f.GetValue(page) as Element)).Where(f => f.Value != null)
                .GroupBy(f => f.Value).ToDictionary(g => g.Key, g => g.First().Name);

        /// <summary>The visible elements under one, in order; a list's rows are its own.</summary>
        static IEnumerable<Element> Tree(Element e)
        {
            foreach (Element child in ((IElementController)e).LogicalChildren)
            {
                if (child is VisualElement v && !v.IsVisible) continue;
                yield return child;
                if (!(child is ListView))
                    foreach (var x in Tree(child)) yield return x;
            }
        }

        static string Named(Element e, Dictionary<Element, string> names) => names.TryGetValue(e, out var n) ? " " + n : "";

        static string File(ImageSource source) => (source as FileImageSource)?.File ?? "";

        static void PrintElement(Element e, Dictionary<Element, string> names)
        {
            switch (e)
            {
                case Label l: Print("  label: " + l.Text); break;
                case Entry en: Print($"  entry{Named(en, names)}: \"{(en.IsPassword ? new string('*', (en.Text ?? "").Length) : en.Text)}\""); break;
                case Button b: Print($"  button{Named(b, names)}: {(string.IsNullOrEmpty(b.Text) ? "[" + File(b.ImageSource) + "]" : b.Text)}"); break;
                case Image i: Print($"  image{Named(i, names)}: {File(i.Source)}"); break;
                case Picker p: Print($"  picker{Named(p, names)}: {string.Join(" | ", p.Items.Select((t, n) => n == p.SelectedIndex ? "*" + t + "*" : t))}"); break;
                case ListView lv:
                    var rows = Rows(lv);
                    Print($"  list{Named(lv, names)}: {rows.Count} rows");
                    for (int n = 0; n < rows.Count; n++) Print($"    {n}: {string.Join(" | ", Tree(rows[n]).Select(RowText).Where(t => t != null))}");
                    break;
            }
        }

        static string RowText(Element e) => e switch
        {
            Label l => l.Text,
            Image i => "[" + File(i.Source) + "]",
            _ => null,
        };

        static List<Cell> Rows(ListView lv)
        {
            var items = ((ITemplatedItemsView<Cell>)lv).TemplatedItems;
            return Enumerable.Range(0, items.Count).Select(n => items[n]).ToList();
        }

        // ---- touches ----

        static IEnumerable<(Element e, Dictionary<Element, string> names)> Everything() =>
            shown.SelectMany(p => { var names = Names(p); return Tree(p).Select(e => (e, names)); });

        static T Find<T>(string key) where T : Element =>
            Everything().Where(x => x.e is T).Select(x => (x.e, name: Named(x.e, x.names).Trim()))
                .FirstOrDefault(x => x.name == key || (x.e as Button)?.Text == key || File((x.e as Button)?.ImageSource) == key).e as T
            ?? throw new ArgumentException($"No {typeof(T).Name.ToLower()} {key} on the screen.");

        static bool Execute(string line)
        {
            try
            {
                string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (alert != null)
                {
                    var a = alert;
                    if (line != a.Accept && line != a.Cancel) throw new ArgumentException("The alert has no button " + line + ".");
                    alert = null;
                    a.SetResult(line == a.Accept);
                    return true;
                }
                if (sheet != null)
                {
                    var s = sheet;
                    if (!s.Buttons.Contains(line) && line != s.Cancel && line != s.Destruction) throw new ArgumentException("The action sheet has no button " + line + ".");
                    sheet = null;
                    s.SetResult(line);
                    return true;
                }
                switch (w[0])
                {
                    case "type": Find<Entry>(w[1]).Text = w.Length > 2 ? w[2] : ""; break;
                    case "tap": ((IButtonController)Find<Button>(line.Substring(4).Trim())).SendClicked(); break;
                    case "pick": Find<Picker>(w[1]).SelectedIndex = int.Parse(w[2]); break;
                    case "row": Find<ListView>(w[1]).NotifyRowTapped(int.Parse(w[2]), Rows(Find<ListView>(w[1]))[int.Parse(w[2])]); break;
                    case "icon":
                        var image = Tree(Rows(Find<ListView>(w[1]))[int.Parse(w[2])]).OfType<Image>().First(i => i.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
                        image.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(image);
                        break;
                    case "toolbar":
                        var item = shown.SelectMany(p => p.ToolbarItems).FirstOrDefault(t => t.Text == line.Substring(7).Trim()) ?? throw new ArgumentException("No toolbar item " + line.Substring(7).Trim() + ".");
                        ((IMenuItemController)item).Activate();
                        break;
                    case "back":
                        var main = Application.Current.MainPage;
                        // PopModalAsync is started but not awaited. If no modal is open and the
                        // main page does not handle back, the device prints that the app closed
                        // and stops reading commands, where Android would finish the activity.
                        if (main.Navigation.ModalStack.Count > 0) main.Navigation.PopModalAsync();
                        else if (!main.SendBackButtonPressed()) { Print("BACK: the app closed"); return false; }
                        break;
                    default: throw new ArgumentException("Unknown command " + w[0] + ".");
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is IndexOutOfRangeException)
            {
                Print("?? " + ex.Message);
            }
            return true;
        }
    }
}
