// Stands in for the phone's screen: shows the page the app is on as text lines (title, toolbar items,
// tabs, labels, entries with their names, pickers, buttons, list rows, dialogs) and finds what a tap,
// typing or a pick is aimed at. Building the screen is also when each shown element gets its renderer.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace AndroidPhone
{
    /// <summary>Something on the screen that can be tapped (or typed into): its own names and the texts inside it.</summary>
    sealed class Target
    {
        /// <summary>
        /// ScreenBuilder walks the open page chain once per Build: bar title, toolbar and tabs
        /// first, then down through the logical children of visible elements, appending text lines
        /// and collecting Target entries as it goes. Tappable things go to the targets list,
        /// typeable or pickable controls go to inputs, and each visible element visited goes to
        /// views, with the names and texts a query can match. Target.Find then picks one of these
        /// by a query, trying exact, then case-insensitive, then partial matches, with own names
        /// checked before inner texts at each step. Names come from reflected page and view fields,
        /// cached per type, and item views made from templates are cached per items view.
        /// </summary>
        public Element Element;
        public string[] Own;
        public List<string> Inner = new List<string>();
        public Action Act;

        /// <summary>Exact names first, then exact texts inside, then the same ignoring case, then partial matches.</summary>
        public static Target Find(IEnumerable<Target> targets, string query)
        {
            var list = targets.ToList();
            bool Eq(string k, StringComparison c) => k != null && string.Equals(k.Trim(), query, c);
            bool Has(string k) => k != null && k.Contains(query, StringComparison.OrdinalIgnoreCase);
            foreach (var test in new Func<string, bool>[] { k => Eq(k, StringComparison.Ordinal), k => Eq(k, StringComparison.OrdinalIgnoreCase), Has })
            {
                var hit = list.FirstOrDefault(t => t.Own.Any(test)) ?? list.FirstOrDefault(t => t.Inner.Any(test));
                if (hit != null)
                    return hit;
            }
            return null;
        }
    }

    sealed class ScreenContent
    {
        public string Text;
        public List<Target> Targets, Inputs;

        /// <summary>Every shown element, by its x:Name and its text.</summary>
        public List<Target> Views;
    }

    sealed class ScreenBuilder
    {
        static readonly ConcurrentDictionary<Type, FieldInfo[]> elementFields = new ConcurrentDictionary<Type, FieldInfo[]>();
        static readonly ConditionalWeakTable<ItemsView, Dictionary<object, (DataTemplate, View)>> itemViews = new ConditionalWeakTable<ItemsView, Dictionary<object, (DataTemplate, View)>>();
        static readonly object emptyKey = new object();

        readonly Phone phone;
        readonly List<string> lines = new List<string>(), texts = new List<string>();
        readonly List<Target> targets = new List<Target>(), inputs = new List<Target>(), views = new List<Target>();
        readonly Dictionary<Element, string> names = new Dictionary<Element, string>(ReferenceEqualityComparer.Instance);

        public ScreenBuilder(Phone phone) { this.phone = phone; }

        public ScreenContent Build(List<Page> chain, bool modal)
        {
            if (chain.Count == 0)
                lines.Add("(nothing on the screen)");
            else
            {
                var leaf = chain[chain.Count - 1];
                foreach (var page in chain)
                    NameFields(page);
                var nav = chain.OfType<NavigationPage>().LastOrDefault();
                // As on Android, the bar shows the title of the navigation page's current page (a tabbed page's own title),
                // with the back arrow unless that page hides it.
                var shown = nav != null && chain.IndexOf(nav) + 1 < chain.Count ? chain[chain.IndexOf(nav) + 1] : null;
                var title = !string.IsNullOrEmpty(shown?.Title) ? shown.Title : chain.Select(p => p.Title).LastOrDefault(t => !string.IsNullOrEmpty(t)) ?? "";
                lines.Add($"=== {(nav != null && nav.StackDepth > 1 && NavigationPage.GetHasBackButton(nav.CurrentPage) ? "< " : "")}{title}{(modal ? " (modal)" : "")} ===");
                var tools = chain.SelectMany(p => p.ToolbarItems).ToList();
                if (tools.Count > 0)
                {
                    lines.Add("[toolbar: " + string.Join(" | ", tools.Select(t => t.Text)) + "]");
                    foreach (var tool in tools)
                        targets.Add(new Target { Element = tool, Own = new[] { tool.Text, NameOf(tool) }, Act = () => { Enabled(tool.IsEnabled, tool.Text); ((IMenuItemController)tool).Activate(); } });
                }
                foreach (var tabbed in chain.OfType<TabbedPage>().Where(t => !TabsHidden(t)))
                {
                    lines.Add("tabs: " + string.Join(" | ", tabbed.Children.Select(c => c == tabbed.CurrentPage ? $"[{c.Title}]" : c.Title)));
                    foreach (var child in tabbed.Children)
                        targets.Add(new Target { Element = child, Own = new[] { child.Title }, Act = () => tabbed.CurrentPage = child });
                }
                foreach (var child in Children(leaf))
                    Visit(child);
                if (chain.Any(p => p.IsBusy))
                    lines.Add("(busy)");
            }
            return new ScreenContent { Text = string.Join("\n", lines), Targets = targets, Inputs = inputs, Views = views };
        }

        static IEnumerable<Element> Children(Element e) => ((IElementController)e).LogicalChildren.ToList();

        void Visit(Element e)
        {
            if (e is VisualElement ve)
            {
                if (!ve.IsVisible)
                    return;
                ve.IsPlatformEnabled = true;
                phone.EnsureRenderer(ve);
            }
            NameFields(e);
            int textStart = texts.Count;
            string name = NameOf(e);
            views.Add(new Target { Element = e, Own = new[] { name, (e as Label)?.Text ?? (e as Button)?.Text } });
            switch (e)
            {
                case Label l:
                    var text = LabelText(l);
                    Line(text, text);
                    break;
                case Button b:
                    Line($"[ {b.Text} ]{Off(b)}", b.Text);
                    targets.Add(new Target { Element = b, Own = new[] { b.Text, name }, Act = () => { Enabled(b.IsEnabled, b.Text); ((IButtonController)b).SendClicked(); } });
                    break;
                case InputView input:
                    var hint = input switch { Entry en => en.Placeholder, Editor ed => ed.Placeholder, _ => null };
                    // Password text is masked here with asterisks, while Android's password field
                    // shows dots instead.
                    var shown = input is Entry { IsPassword: true } ? new string('*', input.Text?.Length ?? 0) : input.Text;
                    var label = name ?? hint ?? "entry";
                    Line($"{label}: [{shown}]{(hint != null && hint != label ? $" ({hint})" : "")}{Off(input)}", input.Text);
                    Input(input, name, hint);
                    break;
                case Picker p:
                    var selected = p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : "";
                    Line($"{name ?? p.Title ?? "picker"}: <{selected}> ({string.Join(" | ", p.Items)}){Off(p)}", selected);
                    Input(p, name, p.Title);
                    break;
                case DatePicker d:
                    Line($"{name ?? "date"}: <{d.Date.ToString(string.IsNullOrEmpty(d.Format) ? "d" : d.Format)}>{Off(d)}", null);
                    Input(d, name);
                    break;
                case TimePicker t:
                    Line($"{name ?? "time"}: <{DateTime.Today.Add(t.Time).ToString(string.IsNullOrEmpty(t.Format) ? "t" : t.Format)}>{Off(t)}", null);
                    Input(t, name);
                    break;
                case CheckBox c:
                    Line($"[{(c.IsChecked ? "x" : " ")}] {name}{Off(c)}", null);
                    targets.Add(new Target { Element = c, Own = new[] { name }, Act = () => { Enabled(c.IsEnabled, name); c.IsChecked = !c.IsChecked; } });
                    Input(c, name);
                    break;
                case ActivityIndicator a:
                    if (a.IsRunning)
                        Line("(working...)", null);
                    break;
                case WebView w:
                    if (phone.NativeViewOf(w) is Android.Webkit.WebView native && native.Url != null)
                        Line($"[web: {native.Url}]", null);
                    else if (w.Source is UrlWebViewSource url)
                        Line($"[web: {url.Url}]", null);
                    else if (w.Source is HtmlWebViewSource html)
                        foreach (var part in StripHtml(html.Html).Split('\n').Select(x => x.Trim()).Where(x => x != ""))
                            Line(part, part);
                    break;
                case ListView list:
                    VisitList(list);
                    break;
                case ItemsView items:
                    VisitItems(items);
                    break;
                default:
                    foreach (var child in Children(e))
                        Visit(child);
                    if (e is RefreshView { IsRefreshing: true })
                        Line("(refreshing)", null);
                    break;
            }
            if (e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                targets.Add(new Target
                {
                    Element = v,
                    Own = new[] { name, (v as Label)?.Text },
                    Inner = texts.GetRange(textStart, texts.Count - textStart),
                    Act = () => { Enabled(v.IsEnabled, name); Tapped(v.GestureRecognizers, v); },
                });
        }

        void VisitList(ListView list)
        {
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            HeaderFooter(list.Header);
            for (int i = 0; i < items.Count; i++)
            {
                int index = i;
                var cell = items[i];
                Row(cell, () => list.NotifyRowTapped(index, cell));
            }
            HeaderFooter(list.Footer);
            if (list.IsRefreshing)
                Line("(refreshing)", null);
        }

        void Row(Cell cell, Action tap)
        {
            int lineStart = lines.Count, textStart = texts.Count;
            switch (cell)
            {
                case TextCell t:
                    Line(t.Text, t.Text);
                    Line(t.Detail, t.Detail);
                    break;
                case ViewCell v when v.View != null:
                    Visit(v.View);
                    break;
            }
            var row = Collapse(lineStart);
            targets.Add(new Target
            {
                Element = cell,
                Own = new[] { row },
                Inner = texts.GetRange(textStart, texts.Count - textStart),
                Act = () => { Enabled(cell.IsEnabled, row); tap(); },
            });
        }

        void VisitItems(ItemsView view)
        {
            var structured = view as StructuredItemsView;
            HeaderFooter(structured?.Header);
            var source = view.ItemsSource?.Cast<object>().Where(i => i != null).ToList() ?? new List<object>();
            if (source.Count == 0)
            {
                if (view.EmptyView is View empty)
                    Visit(empty);
                else if (view.EmptyViewTemplate != null && ItemView(view, emptyKey, view.EmptyView, view.EmptyViewTemplate) is View made)
                    Visit(made);
                else if (view.EmptyView != null)
                    Line(view.EmptyView.ToString(), view.EmptyView.ToString());
            }
            var selectable = view as SelectableItemsView;
            Action Select(object item) => selectable == null || selectable.SelectionMode == SelectionMode.None ? null : () =>
            {
                if (selectable.SelectionMode == SelectionMode.Single)
                    selectable.SelectedItem = item;
                else if (!selectable.SelectedItems.Remove(item))
                    selectable.SelectedItems.Add(item);
            };
            foreach (var item in source)
                ItemRow(view, item, view.ItemTemplate, Select(item));
            HeaderFooter(structured?.Footer);
        }

        void ItemRow(ItemsView owner, object item, DataTemplate template, Action tap)
        {
            int lineStart = lines.Count, textStart = texts.Count;
            var view = ItemView(owner, item, item, template);
            if (view != null)
                Visit(view);
            else
                Line(item.ToString(), item.ToString());
            var row = Collapse(lineStart);
            if (tap != null)
                targets.Add(new Target { Element = view, Own = new[] { row }, Inner = texts.GetRange(textStart, texts.Count - textStart), Act = tap });
        }

        /// <summary>The view the items view shows for an item, made from its template once and kept.</summary>
        static View ItemView(ItemsView owner, object key, object item, DataTemplate template)
        {
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, owner);
            if (template == null)
                return null;
            var views = itemViews.GetOrCreateValue(owner);
            if (!views.TryGetValue(key, out var made) || made.Item1 != template)
            {
                var content = template.CreateContent();
                var created = content as View ?? (content as ViewCell)?.View;
                if (created == null)
                    return null;
                created.Parent = owner;
                views[key] = made = (template, created);
            }
            if (made.Item2.BindingContext != item)
                made.Item2.BindingContext = item;
            return made.Item2;
        }

        /// <summary>Folds the lines a row added into one line of the list.</summary>
        string Collapse(int lineStart)
        {
            var parts = lines.Skip(lineStart).Select(s => s.Trim()).Where(s => s != "").ToList();
            lines.RemoveRange(lineStart, lines.Count - lineStart);
            var row = string.Join(" | ", parts);
            if (row != "")
                lines.Add("  * " + row);
            return row;
        }

        void HeaderFooter(object content)
        {
            if (content is View view)
                Visit(view);
            else if (content != null)
                Line(content.ToString(), content.ToString());
        }

        void Line(string line, string text)
        {
            if (string.IsNullOrEmpty(line))
                return;
            lines.Add(line);
            if (!string.IsNullOrEmpty(text))
                texts.Add(text);
        }

        void Input(Element element, string name, string hint = null) =>
            inputs.Add(new Target { Element = element, Own = new[] { name, hint, element.AutomationId, lines[lines.Count - 1].Split(':')[0] } });

        static void Tapped(IEnumerable<IGestureRecognizer> recognizers, View view)
        {
            foreach (var tap in recognizers.OfType<TapGestureRecognizer>().ToList())
                tap.SendTapped(view);
        }

        /// <summary>
        /// A tap on a disabled control throws here, while on a real phone such a tap is simply
        /// ignored.
        /// </summary>
        static void Enabled(bool enabled, string what)
        {
            if (!enabled)
                throw new InvalidOperationException($"\"{what}\" is disabled");
        }

        static string Off(VisualElement v) => v.IsEnabled ? "" : " (disabled)";

        bool TabsHidden(TabbedPage page) =>
            phone.NativeViewOf(page) is Android.Views.ViewGroup group &&
            Enumerable.Range(0, group.ChildCount).Select(group.GetChildAt)
                .Any(c => c is Google.Android.Material.Tabs.TabLayout && c.Visibility == Android.Views.ViewStates.Gone);

        static string LabelText(Label l)
        {
            var text = l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text;
            return l.TextType == TextType.Html && text != null ? StripHtml(text) : text;
        }

        static string StripHtml(string html)
        {
            var text = Regex.Replace(html ?? "", @"<\s*(br|/p|/div|/h\d|/li)\s*/?>", "\n", RegexOptions.IgnoreCase);
            return WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", "")).Trim();
        }

        /// <summary>The x:Name of an element: the page or view class field that holds it; else StyleId or AutomationId.</summary>
        string NameOf(Element e) => names.TryGetValue(e, out var n) ? n : !string.IsNullOrEmpty(e.StyleId) ? e.StyleId : e.AutomationId;

        void NameFields(Element e)
        {
            var fields = elementFields.GetOrAdd(e.GetType(), type =>
            {
                var found = new List<FieldInfo>();
                for (var t = type; t != null && t.Assembly != typeof(Element).Assembly; t = t.BaseType)
                    found.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => typeof(Element).IsAssignableFrom(f.FieldType)));
                return found.ToArray();
            });
            foreach (var field in fields)
                if (field.GetValue(e) is Element held && !names.ContainsKey(held))
                    names[held] = field.Name.StartsWith("<") ? field.Name.Substring(1, field.Name.IndexOf('>') - 1) : field.Name;
        }
    }
}
