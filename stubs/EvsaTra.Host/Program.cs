// Stand-in for the phone's host: starts the app as the Xamarin.Forms platform would, prints what
// the current page shows and the alerts and dialogs, and takes a user's taps and typing from the
// console:
//   show | tap <text> | enter <n> <text> | pick <n> <item> | toggle <n> | slide <n> <value> | go <route> | link <uri> | answer <text> | quit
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
            // As on the phone, home (documents, local application data) is the app's data folder.
            var home = Xamarin.Essentials.FileSystem.AppDataDirectory;
            Environment.SetEnvironmentVariable("EVSATRA_HOME", home);
            Environment.SetEnvironmentVariable("HOME", home);
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(home, ".local", "share"));
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(home, "Documents"));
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
            // Appearing and disappearing come only from here, so a page reached by a timer or a
            // finished async call gets them once a later command other than show or answer calls
            // Show with appearing set, not at the moment it is presented as on Android.
            if (appearing && page != shown)
            {
                shown?.SendDisappearing();
                foreach (var map in Elements(page).OfType<EvsaTra.Map.TrackerMap>().Where(m => m.TrackerMapManager == null))
                {
                    map.TrackerMapManager = new MapRenderer();
                    map.OnMapReady();
                }
                page.SendAppearing();
                shown = page;
            }
            if (Application.Current.MainPage is Shell shell)
                Console.WriteLine("tabs: " + string.Join(" | ", shell.Items.SelectMany(i => i.Items).Where(s => s.IsVisible).Select(s => s.Title)));
            Console.WriteLine($"== {page.Title ?? page.GetType().Name}");
            foreach (var item in page.ToolbarItems) Console.WriteLine($"  [toolbar] {item.Text}");
            if (page is TabbedPage tabbed) Console.WriteLine("  [tabs] " + string.Join(" | ", tabbed.Children.Select(c => c == tabbed.CurrentPage ? $"<{c.Title}>" : c.Title)));
            foreach (var element in Elements(page).Where(e => !Ancestors(e).OfType<VisualElement>().Any(a => !a.IsVisible)))
            {
                switch (element)
                {
                    case Label label when label.IsVisible && !string.IsNullOrEmpty(label.Text ?? label.FormattedText?.ToString()):
                        Console.WriteLine($"  {label.Text ?? label.FormattedText.ToString()}");
                        break;
                    case Entry entry when entry.IsVisible:
                        Console.WriteLine($"  [entry {Entries(page).IndexOf(entry)}] {entry.Placeholder}: {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}");
                        break;
                    case EvsaTra.Map.TrackerMap map when map.TrackerMapManager is MapRenderer drawn:
                        Console.WriteLine($"  [map] track: {drawn.Positions.Count} points, route: {drawn.TargetRoute?.Length ?? 0} points");
                        break;
                    case EvsaTra.Map.ActivityPreviewMap preview when preview.IsVisible:
                        Console.WriteLine($"  [map] track: {preview.MapElements.OfType<Xamarin.Forms.Maps.Polyline>().Sum(l => l.Geopath.Count)} points");
                        break;
                    case Button button when button.IsVisible:
                        Console.WriteLine($"  [button] {button.Text}");
                        break;
                    case Picker picker when picker.IsVisible:
                        Console.WriteLine($"  [picker {Elements(page).OfType<Picker>().ToList().IndexOf(picker)}] {picker.Title}: {(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "")} ({string.Join(" | ", picker.Items)})");
                        break;
                    case Editor editor when editor.IsVisible:
                        Console.WriteLine($"  [entry {Entries(page).IndexOf(editor)}] {editor.Placeholder}: {editor.Text}");
                        break;
                    case SwitchCell cell:
                        Console.WriteLine($"  [switch] {cell.Text}: {(cell.On ? "on" : "off")}");
                        break;
                    case TextCell cell:
                        Console.WriteLine($"  {cell.Text}: {cell.Detail}");
                        break;
                    case Switch toggle when toggle.IsVisible:
                        Console.WriteLine($"  [switch {Elements(page).OfType<Switch>().ToList().IndexOf(toggle)}] {(toggle.IsToggled ? "on" : "off")}");
                        break;
                    case Image icon when icon.IsVisible && icon.StyleId == null && icon.Source != null && Application.Current.Resources.FirstOrDefault(r => r.Value == icon.Source).Key is string key:
                        Console.WriteLine($"  [image] {key}");
                        break;
                    case Image image when image.IsVisible && image.StyleId != null:
                    case FFImageLoading.Forms.CachedImage cached when cached.IsVisible && cached.StyleId != null:
                        Console.WriteLine($"  [image] {((Element)element).StyleId}");
                        break;
                    case FFImageLoading.Forms.CachedImage picture when picture.IsVisible && picture.Source is UriImageSource uri:
                        Console.WriteLine($"  [image] {uri.Uri}");
                        break;
                    case FFImageLoading.Forms.CachedImage picture when picture.IsVisible && picture.Source is FileImageSource file:
                        Console.WriteLine($"  [image] {file.File}");
                        break;
                    case Slider slider when slider.IsVisible:
                        Console.WriteLine($"  [slider {Elements(page).OfType<Slider>().ToList().IndexOf(slider)}] {slider.Minimum}..{slider.Maximum}: {slider.Value}");
                        break;
                    case SwipeItem swipe when swipe.IsVisible:
                        Console.WriteLine($"  [swipe] {swipe.Text}");
                        break;
                    // No script runs and nothing is rendered as in Android's WebView: the page is
                    // fetched on each Show with the view's cookies and printed with its tags
                    // blanked out, or the error's message when the fetch fails.
                    case WebView web when web.IsVisible && web.Source is UrlWebViewSource source:
                        Console.WriteLine($"  [web] {source.Url}: {Browse(source.Url, web.Cookies)}");
                        break;
                }
            }
        }

        /// <summary>The web view's part: loads the page with the view's cookies and gives its text.</summary>
        private static string Browse(string url, System.Net.CookieContainer cookies)
        {
            using var client = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler { CookieContainer = cookies ?? new System.Net.CookieContainer() });
            try { return System.Text.RegularExpressions.Regex.Replace(client.GetStringAsync(url).Result, "<[^>]+>", " ").Trim(); }
            catch (AggregateException e) { return e.GetBaseException().Message; }
        }

        private static IEnumerable<Element> Ancestors(Element e) { for (e = e.Parent; e != null && e is not Page; e = e.Parent) yield return e; }

        private static IEnumerable<Element> Elements(Element root) =>
            // An open popup shows over the page; a tabbed page shows its current tab.
            (root is Page && root.Parent is not TabbedPage && Xamarin.CommunityToolkit.Extensions.NavigationExtensions.Shown.LastOrDefault() is View popup ? new Element[] { popup }
                : root is TabbedPage tabs ? new Element[] { tabs.CurrentPage }.Where(c => c != null)
                : root is TableView table ? table.Root.SelectMany(s => s).Cast<Element>()
                : root is ListView list ? ((ITemplatedItemsView<Cell>)list).TemplatedItems.Cast<Element>()
                : root is ItemsView items ? Items(items)
                : root is SwipeView swipe ? ((IElementController)root).LogicalChildren.Concat(swipe.LeftItems.Concat(swipe.RightItems).OfType<Element>()).Distinct()
                : ((IElementController)root).LogicalChildren)
                .SelectMany(c => new[] { c }.Concat(Elements(c)));

        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, Element> Realized = new();

        /// <summary>The collection view's part: its items made from the item template (its empty view when none).</summary>
        private static IEnumerable<Element> Items(ItemsView view)
        {
            if (view is GroupableItemsView { IsGrouped: true } grouped)
                return (grouped.ItemsSource?.Cast<System.Collections.IEnumerable>() ?? new System.Collections.IEnumerable[0])
                    .SelectMany(g => new[] { Realize(g, grouped.GroupHeaderTemplate, view) }.Concat(g.Cast<object>().Select(item => Realize(item, view.ItemTemplate, view))));
            var items = view.ItemsSource?.Cast<object>().ToList();
            if (items == null || items.Count == 0)
                return view.EmptyView is View empty ? new[] { Realized.GetValue(empty, _ => { empty.BindingContext ??= view.BindingContext; return empty; }) } : new Element[0];
            return items.Select(item => Realize(item, view.ItemTemplate, view));
        }

        private static Element Realize(object item, DataTemplate itemTemplate, ItemsView view) => Realized.GetValue(item, _ =>
        {
            var template = itemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, view) : itemTemplate;
            var content = template?.CreateContent() as View ?? new Label { Text = item.ToString() };
            content.BindingContext = item;
            content.Parent = view;
            return content;
        });

        /// <summary>A touch on an element: the first touch command, tap gesture or item selection on its way up.</summary>
        private static void Touch(Element element)
        {
            for (; element != null; element = element.Parent)
            {
                if (Xamarin.CommunityToolkit.Effects.TouchEffect.GetCommand(element) is System.Windows.Input.ICommand command)
                {
                    command.Execute(Xamarin.CommunityToolkit.Effects.TouchEffect.GetCommandParameter(element));
                    return;
                }
                if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer tap)
                {
                    tap.Command?.Execute(tap.CommandParameter);
                    return;
                }
                if (element.Parent is SelectableItemsView list && list.SelectionMode != SelectionMode.None)
                {
                    list.SelectedItem = element.BindingContext;
                    return;
                }
            }
        }

        private static List<InputView> Entries(Page page) => Elements(page).OfType<InputView>().Where(v => v is Entry || v is Editor).ToList();

        // MessagingCenter holds its subscribers weakly: kept here, the dialogs outlive a garbage collection.
        private static readonly object subscriber = new object();

        private static void SubscribeDialogs()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (p, a) =>
            {
                Console.WriteLine(LastDialog = $"[alert] {a.Title}: {a.Message} ({a.Accept ?? a.Cancel}{(a.Accept != null ? " / " + a.Cancel : "")})");
                // On Android only the two buttons can answer; here any text but the Cancel text
                // accepts when there is an Accept button, so "answer Cancel" gives false, "answer
                // yes" true and the end of input (null) true, while a one-button alert always
                // gives false.
                Ask(answer => a.SetResult(a.Accept != null && answer != a.Cancel));
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName, (p, a) =>
            {
                Console.WriteLine(LastDialog = $"[choose] {a.Title}: {string.Join(" | ", a.Buttons)} ({a.Cancel})");
                // Any answered text comes back as the choice even if no button carries it; the end
                // of input picks the first button, never Cancel.
                Ask(answer => a.SetResult(answer ?? a.Buttons.FirstOrDefault()));
            });
            MessagingCenter.Subscribe<Page, PromptArguments>(subscriber, Page.PromptSignalName, (p, a) =>
            {
                Console.WriteLine(LastDialog = $"[prompt] {a.Title}: {a.Message}");
                // There is no cancel here, where Android gives null: any answered text comes back,
                // and an empty answer or the end of input gives the initial value.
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
                    var button = Elements(page).OfType<Button>().FirstOrDefault(b => b.Text?.Trim() == arg && b.IsVisible);
                    if (button != null) ((IButtonController)button).SendClicked();
                    else if (page.ToolbarItems.FirstOrDefault(t => t.Text == arg) is ToolbarItem item) ((IMenuItemController)item).Activate();
                    else if (page is TabbedPage tabbed && tabbed.Children.FirstOrDefault(c => c.Title == arg) is Page child) tabbed.CurrentPage = child;
                    else if (Application.Current.MainPage is Shell shell && shell.Items.SelectMany(i => i.Items).FirstOrDefault(s => s.Title == arg) is ShellSection tab)
                        shell.CurrentItem = tab;
                    else if (Elements(page).OfType<Label>().SelectMany(l => l.FormattedText?.Spans ?? new List<Span>()).FirstOrDefault(s => s.Text == arg) is Span link)
                        foreach (var g in link.GestureRecognizers.OfType<TapGestureRecognizer>()) g.Command?.Execute(g.CommandParameter);
                    else if (Elements(page).OfType<SwipeItem>().FirstOrDefault(i => i.Text == arg) is SwipeItem swipeItem)
                        ((IMenuItemController)swipeItem).Activate();
                    else if (Elements(page).OfType<Label>().FirstOrDefault(l => (l.Text ?? l.FormattedText?.ToString()) == arg) is Label label)
                        Touch(label);
                    else if (Elements(page).OfType<SwitchCell>().FirstOrDefault(c => c.Text == arg) is SwitchCell switchCell)
                        switchCell.On = !switchCell.On;
                    else if (Elements(page).FirstOrDefault(e => e.StyleId == arg) is Element named)
                        Touch(named);
                    else Console.WriteLine($"nothing to tap: {arg}");
                    break;
                case "enter":
                    var n = arg.Split(' ', 2);
                    Entries(page)[int.Parse(n[0])].Text = n.Length > 1 ? n[1] : string.Empty;
                    break;
                case "pick":
                    var choice = arg.Split(' ', 2);
                    var pick = Elements(page).OfType<Picker>().ElementAt(int.Parse(choice[0]));
                    // A name not in the list gives index -1 and clears the selection, which a real
                    // picker cannot do.
                    pick.SelectedIndex = pick.Items.IndexOf(choice[1]);
                    break;
                case "toggle":
                    var toggle = Elements(page).OfType<Switch>().ElementAt(int.Parse(arg));
                    toggle.IsToggled = !toggle.IsToggled;
                    break;
                case "slide":
                    var v = arg.Split(' ', 2);
                    Elements(page).OfType<Slider>().ElementAt(int.Parse(v[0])).Value = double.Parse(v[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "go":
                    Shell.Current.GoToAsync(arg);
                    break;
                case "link":
                    Application.Current.SendOnAppLinkRequestReceived(new Uri(arg));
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
