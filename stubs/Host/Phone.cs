// The phone-platform stand-in's user side: starts ZensaVik as the phone would, shows the top page as
// text, and acts as the user's touch, one command a line. The tests drive the app through it too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.ListView.XForms;
using Syncfusion.SfCalendar.XForms;
using Syncfusion.SfChart.XForms;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using Syncfusion.XForms.Pickers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ZensaVik.Host
{
    public class Phone : IDisposable
    {
        /// <summary>The package name the phone installed the app under.</summary>
        public const string PackageName = "com.zensavik.app";

        static Phone current;
        readonly List<AlertArguments> alerts = new List<AlertArguments>();
        readonly List<ActionSheetArguments> sheets = new List<ActionSheetArguments>();
        readonly Dictionary<ItemsView, (IEnumerable Source, List<View> Rows)> itemRows = new Dictionary<ItemsView, (IEnumerable, List<View>)>();
        readonly Dictionary<Element, string> names = new Dictionary<Element, string>();
        readonly List<Page> shown = new List<Page>();
        TaskCompletionSource<string> filePick;
        IList<View> swipe = new List<View>();

        public MainLoop Loop { get; }
        public Application App { get; private set; }

        /// <summary>Lines the phone says beside the screen: what it opens or plays, the app closing, and errors.</summary>
        public List<string> Said { get; } = new List<string>();
        public event Action<string> Says;

        Phone()
        {
            Loop = new MainLoop();
            Loop.Failed += e => Say("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
        }

        void Say(string line)
        {
            lock (Said)
                Said.Add(line);
            Says?.Invoke(line);
        }

        /// <summary>
        /// Starts the app against the school server at apiUrl, as the phone does on a tap on its icon.
        /// </summary>
        public static Phone Start(string apiUrl, Action<string> says = null)
        {
            current?.Dispose();
            var phone = current = new Phone();
            if (says != null)
                phone.Says += says;
            phone.Loop.Invoke(() =>
            {
                // Where a real phone hands an address to another app, these callbacks only add the
                // line "open <uri>" or "quit" to Said.
                Device.PlatformServices = new PlatformServices(phone.Loop, uri => phone.Say("open " + uri), () => phone.Say("quit"));
                Device.Info = new PhoneInfo();
                Device.SetIdiom(TargetIdiom.Phone);
                DependencyService.Register<ISystemResourcesProvider, SystemResources>();
                // A real DisplayAlert shows a dialog; here the alert is only queued, shown by
                // Screen as a line and settled by "answer". The answer gives true only when it
                // equals the Accept text in any case, so any other answer acts as Cancel.
                MessagingCenter.Subscribe<Page, AlertArguments>(phone, Page.AlertSignalName, (page, args) => phone.alerts.Add(args));
                // Action sheets queue the same way. The answer is returned exactly as typed,
                // whether or not a button has that text, unlike a real sheet, where only a shown
                // button can be chosen.
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(phone, Page.ActionSheetSignalName, (page, args) => phone.sheets.Add(args));
                var version = typeof(ZensaVik.App).Assembly.GetName().Version;
                Xamarin.Essentials.PhoneHost.PackageName = PackageName;
                Xamarin.Essentials.PhoneHost.VersionString = version.ToString(3);
                Xamarin.Essentials.PhoneHost.OpenUri = uri =>
                {
                    phone.Say("open " + uri);
                    return Task.CompletedTask;
                };
                // No file chooser opens: the pick waits until "answer" gives a path, and an empty
                // answer gives null.
                Xamarin.Essentials.PhoneHost.PickFile = () => (phone.filePick = new TaskCompletionSource<string>()).Task;
                ZensaVik.App.ApiUrl = apiUrl;
                phone.App = new ZensaVik.App();
            });
            phone.Settle();
            return phone;
        }

        static Phone()
        {
            DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
        }

        public void Dispose()
        {
            Loop.Invoke(() =>
            {
                MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
                MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            });
        }

        /// <summary>
        /// Waits until the app is quiet: nothing queued on the main thread, no request on its way and no
        /// async handler awaiting one (unless the app waits for the user), for a moment on end.
        /// </summary>
        void Settle()
        {
            var quiet = Stopwatch.StartNew();
            var limit = Stopwatch.StartNew();
            while (limit.ElapsedMilliseconds < 20000)
            {
                var waitingForUser = alerts.Count > 0 || sheets.Count > 0 || filePick != null;
                if (!Loop.Idle || Volatile.Read(ref HttpWatch.InFlight) > 0)
                    quiet.Restart();
                else if (quiet.ElapsedMilliseconds >= 60)
                {
                    // Pages come into view even while a handler awaits something, such as an alert
                    // that a page sends only once it is on show.
                    if (!Loop.Invoke(ShowPages) && !(Loop.Pending > 0 && !waitingForUser))
                        return;
                    quiet.Restart();
                }
                Thread.Sleep(5);
            }
        }

        /// <summary>Runs one command of the user's, waits until the app is quiet, and gives the screen.</summary>
        public string Do(string command)
        {
            Loop.Invoke(() => Run(command.Trim()));
            Settle();
            return Screen();
        }

        public string Screen() => Loop.Invoke(Render);

        /// <summary>Waits, with a timeout, until the screen holds the text.</summary>
        public string WaitFor(string text, int milliseconds = 10000)
        {
            var limit = Stopwatch.StartNew();
            string screen;
            while (!(screen = Screen()).Contains(text) && limit.ElapsedMilliseconds < milliseconds)
            {
                Thread.Sleep(50);
                Settle();
            }
            return screen;
        }

        void Run(string command)
        {
            var words = command.Split(new[] { ' ' }, 2);
            var rest = words.Length > 1 ? words[1] : "";
            var space = rest.IndexOf(' ');
            string head = space < 0 ? rest : rest.Substring(0, space), tail = space < 0 ? "" : rest.Substring(space + 1);
            switch (words[0])
            {
                case "type":
                    var entry = (InputView)Find(head);
                    // No text on a search bar is its X button, which leaves no text at all.
                    entry.SetValue(entry is Entry ? Entry.TextProperty : Editor.TextProperty, entry is SearchBar && tail == "" ? null : tail);
                    break;
                case "tap":
                    Tap(Find(rest));
                    break;
                case "pick":
                    Pick(Find(head), tail);
                    break;
                case "date":
                    var date = DateTime.ParseExact(tail, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    var dateView = Find(head);
                    if (dateView is SfDatePicker sfDate)
                        sfDate.PressOk(date);
                    else
                        ((DatePicker)dateView).Date = date;
                    break;
                case "time":
                    var time = TimeSpan.ParseExact(tail, "hh\\:mm", CultureInfo.InvariantCulture);
                    var timeView = Find(head);
                    if (timeView is SfTimePicker sfTime)
                        sfTime.PressOk(time);
                    else
                        ((TimePicker)timeView).Time = time;
                    break;
                case "row":
                    Row(rest);
                    break;
                case "back":
                    Back();
                    break;
                case "answer":
                    Answer(rest);
                    break;
                case "show":
                    break;
                default:
                    throw new ArgumentException("unknown command: " + words[0]);
            }
        }

        void Answer(string text)
        {
            if (filePick != null)
            {
                var pick = filePick;
                filePick = null;
                pick.SetResult(text == "" ? null : text);
            }
            else if (alerts.Count > 0)
            {
                var alert = alerts[0];
                alerts.RemoveAt(0);
                alert.SetResult(alert.Accept != null && string.Equals(text, alert.Accept, StringComparison.OrdinalIgnoreCase));
            }
            else if (sheets.Count > 0)
            {
                var sheet = sheets[0];
                sheets.RemoveAt(0);
                sheet.SetResult(text);
            }
            else
                throw new InvalidOperationException("nothing asks for an answer");
        }

        void Back()
        {
            var navigation = App.MainPage.Navigation;
            var top = navigation.ModalStack.Count > 0 ? navigation.ModalStack.Last() : App.MainPage;
            // On a real Android phone, a back press no page handles leaves the app. Here it opens
            // a closed master menu, otherwise pops the top modal page, otherwise does nothing.
            if (top.SendBackButtonPressed())
                return;
            var menu = Descend(top).OfType<MasterDetailPage>().FirstOrDefault();
            if (menu != null && !menu.IsPresented)
                menu.IsPresented = true;
            else if (navigation.ModalStack.Count > 0)
                navigation.PopModalAsync();
        }

        /// <summary>The pages on show, from the top one down to the one whose content is seen.</summary>
        static IEnumerable<Page> Descend(Page page)
        {
            while (page != null)
            {
                yield return page;
                if (page is MasterDetailPage master)
                {
                    yield return master.Master;
                    page = master.IsPresented ? null : master.Detail;
                }
                else if (page is IPageContainer<Page> container)
                    page = container.CurrentPage;
                else
                    page = null;
            }
        }

        List<Page> Visible()
        {
            var navigation = App.MainPage.Navigation;
            var top = navigation.ModalStack.Count > 0 ? navigation.ModalStack.Last() : App.MainPage;
            return Descend(top).ToList();
        }

        /// <summary>
        /// Tells the pages that came into view or left it, as a phone's renderers do; true when any did.
        /// </summary>
        bool ShowPages()
        {
            // Appearing and Disappearing are sent only when Settle finds that the pages on show
            // have changed, not at the moment of navigation as on a phone.
            var now = Visible();
            var changed = false;
            foreach (var page in shown.Except(now).ToList())
            {
                page.SendDisappearing();
                changed = true;
            }
            foreach (var page in now.Except(shown).ToList())
            {
                // Only pages get IsPlatformEnabled here, and only when they come into view,
                // whereas a phone's renderers set it on each element they draw.
                page.IsPlatformEnabled = true;
                page.SendAppearing();
                changed = true;
                foreach (var player in Walk(page).OfType<FormsVideoLibrary.VideoPlayer>())
                {
                    player.PlayRequested -= Play;
                    player.PlayRequested += Play;
                }
            }
            shown.Clear();
            shown.AddRange(now);
            return changed;
        }

        /// <summary>Plays a VideoPlayer's video, as its renderer does when Play() is called.</summary>
        void Play(object sender, EventArgs e) => Say("play " + ((FormsVideoLibrary.VideoPlayer)sender).Source?.Uri);

        // ---- finding what the user means ----

        /// <summary>Every element on show, in reading order, with the list rows made.</summary>
        IEnumerable<Element> Elements()
        {
            var pages = Named();
            foreach (var page in pages)
                if (!(page is MasterDetailPage) && !(page is IPageContainer<Page>))
                    foreach (var element in Walk(page))
                        yield return element;
            foreach (var view in swipe.Where(v => v.Parent != null))
                foreach (var element in Walk(view))
                    yield return element;
        }

        /// <summary>The pages on show, with the x:Names of their elements learnt.</summary>
        List<Page> Named()
        {
            names.Clear();
            var pages = Visible();
            foreach (var page in pages)
                Name(page);
            return pages;
        }

        void Name(object owner)
        {
            foreach (var field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                if (typeof(Element).IsAssignableFrom(field.FieldType) && field.GetValue(owner) is Element element && !names.ContainsKey(element))
                    names[element] = field.Name;
        }

        string NameOf(Element element) => names.TryGetValue(element, out var name) ? name : element.StyleId;

        IEnumerable<Element> Walk(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            IEnumerable<Element> children = element.LogicalChildren;
            if (element is Page page && NavigationPage.GetTitleView(page) is View title)
                children = new[] { title }.Concat(children);
            if (element is ListView list)
                children = ListRows(list);
            else if (element is ItemsView items)
                children = (items is StructuredItemsView structured && structured.Header is View header ? new Element[] { header } : new Element[0]).Concat(ItemRows(items));
            foreach (var child in children.ToList())
                foreach (var inner in Walk(child))
                    yield return inner;
        }

        IEnumerable<Element> ListRows(ListView list)
        {
            if (list.Header is View header)
                yield return header;
            var rows = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            for (var i = 0; i < rows.Count; i++)
                yield return rows[i] is ViewCell cell ? (Element)cell.View : rows[i];
        }

        List<View> ItemRows(ItemsView items)
        {
            if (itemRows.TryGetValue(items, out var made) && made.Source == items.ItemsSource && made.Rows.Count == Count(items.ItemsSource))
                return made.Rows;
            if (made.Rows != null)
                foreach (var row in made.Rows)
                    items.RemoveLogicalChild(row);
            var rows = new List<View>();
            foreach (var item in items.ItemsSource ?? new object[0])
            {
                var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : items.ItemTemplate;
                var content = template?.CreateContent();
                var row = content as View ?? (content as ViewCell)?.View ?? new Label { Text = item?.ToString() };
                row.BindingContext = item;
                items.AddLogicalChild(row);
                rows.Add(row);
            }
            itemRows[items] = (items.ItemsSource, rows);
            return rows;
        }

        static int Count(IEnumerable source) => source == null ? 0 : source.Cast<object>().Count();

        Element Find(string name)
        {
            var all = Elements().ToList();
            return all.FirstOrDefault(e => string.Equals(NameOf(e), name, StringComparison.OrdinalIgnoreCase))
                ?? all.FirstOrDefault(e => e is Button b && string.Equals(b.Text?.Trim(), name, StringComparison.OrdinalIgnoreCase))
                ?? all.FirstOrDefault(e => (e is SfRadioButton r && r.Text == name) || (e is RadioButton x && x.Content as string == name))
                ?? all.FirstOrDefault(e => e is Label l && string.Equals(Text(l)?.Trim(), name, StringComparison.OrdinalIgnoreCase))
                ?? throw new ArgumentException("nothing on the screen is called " + name);
        }

        // ---- touching ----

        void Tap(Element element)
        {
            switch (element)
            {
                case Button button:
                    ((IButtonController)button).SendPressed();
                    ((IButtonController)button).SendReleased();
                    ((IButtonController)button).SendClicked();
                    return;
                case ImageButton image:
                    ((IButtonController)image).SendPressed();
                    ((IButtonController)image).SendReleased();
                    ((IButtonController)image).SendClicked();
                    return;
                case SfRadioButton radio:
                    radio.IsChecked = true;
                    return;
                case RadioButton radio:
                    radio.IsChecked = true;
                    return;
                case CheckBox box:
                    box.IsChecked = !box.IsChecked;
                    return;
            }
            for (var e = element; e != null; e = e.Parent)
            {
                if (e is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer tap)
                {
                    // Only the first TapGestureRecognizer fires, and one tap fires it whatever its
                    // NumberOfTapsRequired, unlike a real touch.
                    tap.SendTapped(view);
                    return;
                }
                if (TapRow(e))
                    return;
            }
            throw new ArgumentException("nothing happens on a tap there");
        }

        /// <summary>Taps the list row that holds e, if e is one.</summary>
        bool TapRow(Element e)
        {
            var parent = e.Parent;
            if (parent is SfListView sf)
            {
                sf.RaiseItemTapped(e.BindingContext);
                return true;
            }
            if (parent is ViewCell cell && cell.Parent is ListView list)
            {
                var index = ((ITemplatedItemsView<Cell>)list).TemplatedItems.GetGlobalIndexOfItem(cell.BindingContext);
                list.NotifyRowTapped(index, cell);
                return true;
            }
            if (parent is SelectableItemsView selectable && selectable.SelectionMode != SelectionMode.None)
            {
                selectable.SelectedItem = e.BindingContext;
                return true;
            }
            return false;
        }

        void Row(string command)
        {
            var words = command.Split(new[] { ' ' }, 3);
            var list = Find(words[0]);
            var index = int.Parse(words[1]);
            var rows = Rows(list).ToList();
            if (index >= rows.Count)
                throw new ArgumentException(words[0] + " has no row " + index);
            var row = rows[index];
            if (words.Length < 3)
            {
                if (!TapRow(row))
                    Tap(row);
                return;
            }
            var target = Walk(row).FirstOrDefault(e => Matches(e, words[2]));
            if (target == null && list is SfListView sf)
            {
                swipe = sf.Swipe(row.BindingContext);
                target = swipe.SelectMany(Walk).FirstOrDefault(e => Matches(e, words[2]));
            }
            Tap(target ?? throw new ArgumentException("row " + index + " has no " + words[2]));
        }

        bool Matches(Element e, string name) =>
            string.Equals(NameOf(e), name, StringComparison.OrdinalIgnoreCase)
            || (e is Button b && string.Equals(b.Text?.Trim(), name, StringComparison.OrdinalIgnoreCase))
            || (e is Label l && string.Equals(Text(l)?.Trim(), name, StringComparison.OrdinalIgnoreCase))
            || (e is ImageButton i && string.Equals(Source(i.Source), name, StringComparison.OrdinalIgnoreCase));

        IEnumerable<Element> Rows(Element list)
        {
            switch (list)
            {
                case ListView view:
                    return ListRows(view).Skip(view.Header is View ? 1 : 0);
                case ItemsView items:
                    return ItemRows(items);
                case Layout<View> layout:
                    return layout.Children;
                default:
                    throw new ArgumentException(NameOf(list) + " is no list");
            }
        }

        void Pick(Element element, string choice)
        {
            if (element is SfComboBox combo)
            {
                var items = (combo.DataSource ?? combo.ComboBoxSource).Cast<object>().ToList();
                combo.SelectedIndex = int.TryParse(choice, out var i) ? i : items.FindIndex(x => Display(x, combo.DisplayMemberPath) == choice);
            }
            else
            {
                var picker = (Picker)element;
                picker.SelectedIndex = int.TryParse(choice, out var i) ? i : picker.Items.IndexOf(choice);
            }
        }

        static string Display(object item, string path) =>
            item == null ? null : string.IsNullOrEmpty(path) ? item.ToString() : item.GetType().GetProperty(path)?.GetValue(item)?.ToString();

        // ---- the screen ----

        string Render()
        {
            var text = new StringBuilder();
            foreach (var page in Named())
            {
                if (page is MasterDetailPage || page is IPageContainer<Page>)
                    continue;
                text.AppendLine("== " + (string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title) + " ==");
                foreach (var element in Walk(page))
                    Line(text, element);
            }
            foreach (var view in swipe.Where(v => v.Parent != null))
                foreach (var element in Walk(view))
                    Line(text, element);
            foreach (var alert in alerts)
                text.AppendLine("alert: " + alert.Title + " | " + alert.Message + " | " + string.Join(" ", new[] { alert.Accept, alert.Cancel }.Where(b => b != null).Select(b => "[" + b + "]")));
            foreach (var sheet in sheets)
                text.AppendLine("choose: " + sheet.Title + " | " + string.Join(" ", sheet.Buttons.Concat(new[] { sheet.Destruction, sheet.Cancel }).Where(b => b != null).Select(b => "[" + b + "]")));
            if (filePick != null)
                text.AppendLine("pick a file: answer with its path");
            return text.ToString();
        }

        void Line(StringBuilder text, Element element)
        {
            var name = NameOf(element);
            var label = name == null ? "" : name + ": ";
            switch (element)
            {
                case Label l when !string.IsNullOrWhiteSpace(Text(l)):
                    text.AppendLine(label + Text(l).Trim());
                    break;
                case Entry entry:
                    text.AppendLine(label + "[" + (entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? "***" : entry.Text) + "]" + Hint(entry.Placeholder));
                    break;
                case Editor editor:
                    text.AppendLine(label + "[" + editor.Text + "]" + Hint(editor.Placeholder));
                    break;
                case Button button:
                    text.AppendLine("(" + (name == null ? "" : name + ": ") + button.Text?.Trim() + ")" + (button.IsEnabled ? "" : " disabled"));
                    break;
                case ImageButton image:
                    text.AppendLine("(" + label + Source(image.Source) + ")");
                    break;
                case Image image when name != null && image.Source != null:
                    text.AppendLine(label + "image " + Source(image.Source));
                    break;
                case SfComboBox combo:
                    var items = (combo.DataSource ?? combo.ComboBoxSource)?.Cast<object>().Select(x => Display(x, combo.DisplayMemberPath)) ?? new string[0];
                    text.AppendLine(label + "<" + combo.Text + "> of " + string.Join(" | ", items));
                    break;
                case Picker picker:
                    text.AppendLine(label + "<" + picker.SelectedItem + "> of " + string.Join(" | ", picker.Items));
                    break;
                case DatePicker date:
                    text.AppendLine(label + "date " + date.Date.ToString("yyyy-MM-dd"));
                    break;
                case SfDatePicker sfDate when sfDate.IsOpen:
                    text.AppendLine(label + "date picker open at " + sfDate.Date.ToString("yyyy-MM-dd"));
                    break;
                case SfTimePicker sfTime when sfTime.IsOpen:
                    text.AppendLine(label + "time picker open at " + sfTime.Time.ToString("hh\\:mm"));
                    break;
                case SfRadioButton radio:
                    text.AppendLine(label + (radio.IsChecked ? "(o) " : "( ) ") + radio.Text);
                    break;
                case RadioButton radio:
                    text.AppendLine(label + (radio.IsChecked ? "(o) " : "( ) ") + radio.Content);
                    break;
                case CheckBox box:
                    text.AppendLine(label + (box.IsChecked ? "[x]" : "[ ]"));
                    break;
                case WebView web:
                    text.AppendLine(label + "web " + (web.Source as UrlWebViewSource)?.Url);
                    break;
                case SfChart chart:
                    if (!string.IsNullOrEmpty(chart.Title?.Text))
                        text.AppendLine(label + "title " + chart.Title.Text);
                    foreach (var series in chart.Series)
                        text.AppendLine(label + "chart " + string.Join(", ", Points(series)));
                    break;
                case SfCalendar calendar when calendar.DataSource is IEnumerable events:
                    text.AppendLine(label + "calendar " + string.Join(", ", events.OfType<CalendarInlineEvent>().Select(e => e.StartTime.ToString("yyyy-MM-dd") + " " + e.Subject)));
                    break;
            }
            if (element is SfListView || element is ListView || element is ItemsView)
                text.AppendLine(label + Rows(element).Count() + " rows");
        }

        static IEnumerable<string> Points(ChartSeries series)
        {
            foreach (var item in series.ItemsSource ?? new object[0])
            {
                var x = item.GetType().GetProperty(series.XBindingPath ?? "XValue")?.GetValue(item);
                var y = item.GetType().GetProperty(series.YBindingPath ?? "YValue")?.GetValue(item);
                yield return x + "=" + y;
            }
        }

        static string Hint(string placeholder) => string.IsNullOrEmpty(placeholder) ? "" : " (" + placeholder + ")";

        static string Text(Label label) => label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;

        static string Source(ImageSource source) =>
            source is UriImageSource uri ? uri.Uri?.ToString() : source is FileImageSource file ? file.File : source?.ToString();
    }
}
