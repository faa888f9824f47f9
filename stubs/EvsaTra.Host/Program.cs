// Stand-in for the phone's host: starts the app as the Xamarin.Forms platform would, prints what
// the current page shows and the alerts and dialogs, and takes a user's taps and typing from the
// console:
//   show | tap <text> | enter <n> <text> | go <route> | answer <text> | quit
// Dialogs wait for "answer"; once the console input ends, they take their first choice.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvsaTra.Config;
using EvsaTra.Droid.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace EvsaTra.Host
{
    public static class Program
    {
        private static readonly ConcurrentQueue<Action<string>> Dialogs = new ConcurrentQueue<Action<string>>();
        private static bool inputEnded;

        public static int Main()
        {
            var loop = new MainLoop();
            loop.Post(() => Start(loop));
            Task.Run(() => ReadCommands(loop));
            loop.Run();
            return 0;
        }

        public static App Start(MainLoop loop)
        {
            HostPlatformServices.Init(loop);
            AppHelper.SetSynchronizationContext(loop);
            SubscribeDialogs();
            DependencyConfig.Initialize<DroidDependencyConfig>();
            var app = new App();
            app.SendStart();
            Show(CurrentPage(app), true);
            return app;
        }

        public static Page CurrentPage(Application app)
        {
            Page page = app.MainPage;
            while (true)
            {
                switch (page)
                {
                    case Shell shell:
                        var content = shell.CurrentItem?.CurrentItem?.CurrentItem;
                        if (content == null) return shell;
                        page = ((IShellSectionController)shell.CurrentItem.CurrentItem).PresentedPage
                               ?? ((IShellContentController)content).GetOrCreateContent();
                        break;
                    case NavigationPage nav when nav.Navigation.ModalStack.Count == 0:
                        page = nav.CurrentPage;
                        break;
                    default:
                        return page.Navigation.ModalStack.LastOrDefault() ?? page;
                }
            }
        }

        private static Page shown;

        /// <summary>Prints the page; a page newly shown gets the lifecycle calls a platform sends.</summary>
        public static void Show(Page page, bool appearing = false)
        {
            if (appearing && page != shown)
            {
                shown?.SendDisappearing();
                foreach (var map in Elements(page).OfType<EvsaTra.Map.TrackerMap>().Where(m => m.TrackerMapManager == null))
                    map.TrackerMapManager = new MapRenderer();
                page.SendAppearing();
                shown = page;
            }
            if (Application.Current.MainPage is Shell shell)
                Console.WriteLine("tabs: " + string.Join(" | ", shell.Items.SelectMany(i => i.Items).Where(s => s.IsVisible).Select(s => s.Title)));
            Console.WriteLine($"== {page.Title ?? page.GetType().Name}");
            foreach (var item in page.ToolbarItems) Console.WriteLine($"  [toolbar] {item.Text}");
            foreach (var element in Elements(page))
            {
                switch (element)
                {
                    case Label label when label.IsVisible && !string.IsNullOrEmpty(label.Text ?? label.FormattedText?.ToString()):
                        Console.WriteLine($"  {label.Text ?? label.FormattedText.ToString()}");
                        break;
                    case Entry entry when entry.IsVisible:
                        Console.WriteLine($"  [entry {Entries(page).IndexOf(entry)}] {entry.Placeholder}: {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}");
                        break;
                    case Button button when button.IsVisible:
                        Console.WriteLine($"  [button] {button.Text}");
                        break;
                }
            }
        }

        private static IEnumerable<Element> Elements(Element root) =>
            ((IElementController)root).LogicalChildren.SelectMany(c => new[] { c }.Concat(Elements(c)));

        private static List<Entry> Entries(Page page) => Elements(page).OfType<Entry>().ToList();

        private static void SubscribeDialogs()
        {
            var subscriber = new object();
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (p, a) =>
            {
                Console.WriteLine(LastDialog = $"[alert] {a.Title}: {a.Message} ({a.Accept ?? a.Cancel}{(a.Accept != null ? " / " + a.Cancel : "")})");
                Ask(answer => a.SetResult(a.Accept != null && answer != a.Cancel));
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName, (p, a) =>
            {
                Console.WriteLine(LastDialog = $"[choose] {a.Title}: {string.Join(" | ", a.Buttons)} ({a.Cancel})");
                Ask(answer => a.SetResult(answer ?? a.Buttons.FirstOrDefault()));
            });
            MessagingCenter.Subscribe<Page, PromptArguments>(subscriber, Page.PromptSignalName, (p, a) =>
            {
                Console.WriteLine(LastDialog = $"[prompt] {a.Title}: {a.Message}");
                Ask(answer => a.SetResult(answer ?? a.InitialValue));
            });
        }

        /// <summary>What the last alert or dialog showed.</summary>
        public static string LastDialog { get; private set; }

        public static int PendingDialogs => Dialogs.Count;

        /// <summary>Answers the oldest open dialog, as the "answer" command does.</summary>
        public static bool Answer(string text)
        {
            if (!Dialogs.TryDequeue(out var answer)) return false;
            answer(text);
            return true;
        }

        private static void Ask(Action<string> answer)
        {
            if (inputEnded) answer(null);
            else Dialogs.Enqueue(answer);
        }

        private static void ReadCommands(MainLoop loop)
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var command = line.Trim();
                try { loop.Invoke(() => Execute(command)).Wait(); }
                catch (AggregateException e) { Console.WriteLine(e.GetBaseException().Message); }
            }
            inputEnded = true;
            loop.Post(() => { while (Dialogs.TryDequeue(out var answer)) answer(null); });
        }

        public static void Execute(string command)
        {
            var parts = command.Split(' ', 2);
            var arg = parts.Length > 1 ? parts[1] : null;
            var page = CurrentPage(Application.Current);
            switch (parts[0])
            {
                case "show":
                    Show(page);
                    break;
                case "tap":
                    var button = Elements(page).OfType<Button>().FirstOrDefault(b => b.Text == arg);
                    if (button != null) ((IButtonController)button).SendClicked();
                    else if (page.ToolbarItems.FirstOrDefault(t => t.Text == arg) is ToolbarItem item) ((IMenuItemController)item).Activate();
                    else if (Application.Current.MainPage is Shell shell && shell.Items.SelectMany(i => i.Items).FirstOrDefault(s => s.Title == arg) is ShellSection tab)
                        shell.CurrentItem = tab;
                    else Console.WriteLine($"nothing to tap: {arg}");
                    break;
                case "enter":
                    var n = arg.Split(' ', 2);
                    Entries(page)[int.Parse(n[0])].Text = n.Length > 1 ? n[1] : string.Empty;
                    break;
                case "go":
                    Shell.Current.GoToAsync(arg);
                    break;
                case "answer":
                    Answer(arg);
                    break;
                case "quit":
                    ((MainLoop)System.Threading.SynchronizationContext.Current).Stop();
                    return;
            }
            if (parts[0] != "show" && parts[0] != "answer")
                Application.Current.Dispatcher.BeginInvokeOnMainThread(() => Show(CurrentPage(Application.Current), true));
        }
    }
}
