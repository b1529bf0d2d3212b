// Stand-in of the phone's screen: prints the page on top (each element with its x:Name) and fires what a finger
// fires on a typed touch: tap, type, back; the phone can also lose its network and start an activity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using DLToolkit.Forms.Controls;
using GameServerStandIn;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using TouchEffect;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace DeviceStandIn
{
    public static class Screen
    {
        /// <summary>The game server the phone's network reaches.</summary>
        public static GameServer Server;

        /// <summary>The pages on the screen, bottom first.</summary>
        public static List<Page> Layers()
        {
            var layers = new List<Page>();
            if (FormsAppCompatActivity.VisiblePage != null) layers.Add(FormsAppCompatActivity.VisiblePage);
            layers.AddRange(PopupNavigation.Instance.PopupStack);
            return layers;
        }

        static IEnumerable<Element> Children(Element element) =>
            ((IElementController)element).LogicalChildren.Where(c => c is VisualElement || c is Element);

        static IEnumerable<Element> All(Element root)
        {
            yield return root;
            foreach (var child in Children(root))
                foreach (var e in All(child)) yield return e;
        }

        /// <summary>
        /// The x:Name of each element under the root: its fields (first, as a view names itself inside), then its XAML
        /// name scopes; a tap target with no name goes by its Tapped handler's name.
        /// </summary>
        static Dictionary<Element, string> Names(Element root)
        {
            var names = new Dictionary<Element, string>();
            foreach (var owner in All(root))
            for (var type = owner.GetType(); type != null && type.Assembly != typeof(Page).Assembly; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(Element).IsAssignableFrom(field.FieldType) && field.GetValue(owner) is Element e && !names.ContainsKey(e))
                        names[e] = field.Name;
            var namesField = typeof(NameScope).GetField("_names", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (var e in All(root))
                if (NameScope.GetNameScope(e) is NameScope scope && namesField?.GetValue(scope) is IDictionary dict)
                    foreach (DictionaryEntry entry in dict)
                        if (entry.Value is Element named && !names.ContainsKey(named) && (named != e || e == root)) names[named] = (string)entry.Key;
            var tapped = typeof(TapGestureRecognizer).GetField("Tapped", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (var e in All(root).OfType<View>().Where(v => !names.ContainsKey(v)))
                foreach (var tap in e.GestureRecognizers.OfType<TapGestureRecognizer>())
                    if (tapped?.GetValue(tap) is Delegate handler && !handler.Method.Name.Contains('<')) names[e] = handler.Method.Name;
            return names;
        }

        /// <summary>Whether the element is shown: it and all that hold it visible and not transparent.</summary>
        static bool Shown(Element e)
        {
            // On a real screen a touch also depends on where an element sits, its size, clipping
            // and InputTransparent. This visibility test checks only IsVisible and Opacity on the
            // element and each parent. So an element laid out off-screen or at zero size still
            // counts as shown here.
            for (; e != null; e = e.Parent)
                if (e is VisualElement v && (!v.IsVisible || v.Opacity <= 0)) return false;
            return true;
        }

        /// <summary>The shown element of that name under the root; of two, the one drawn last (on top).</summary>
        static Element Reach(Element root, string name)
        {
            var names = Names(root);
            return All(root).LastOrDefault(e => names.TryGetValue(e, out var n) && n == name && Shown(e));
        }

        /// <summary>The element of that name a finger can reach: shown, on the top layer (the top popup covers the rest).</summary>
        public static Element Reach(string name)
        {
            var top = Layers().LastOrDefault();
            return top == null ? null : Reach(top, name);
        }

        /// <summary>The element of that name, looked for from the top page down.</summary>
        public static Element Find(string name)
        {
            var layers = Layers();
            for (int i = layers.Count - 1; i >= 0; i--)
            {
                var found = Names(layers[i]).FirstOrDefault(p => p.Value == name).Key;
                if (found != null) return found;
            }
            return null;
        }

        static string lastToast;

        /// <summary>The screen as text.</summary>
        public static string Render()
        {
            var sb = new StringBuilder();
            foreach (var page in Layers())
            {
                var names = Names(page);
                sb.AppendLine("== " + page.GetType().Name + (string.IsNullOrEmpty(page.Title) ? "" : " \"" + page.Title + "\"")
                    + (page.BackgroundImageSource == null ? "" : " <" + Source(page.BackgroundImageSource) + ">"));
                Render(sb, page, names);
            }
            var toast = Android.Widget.Toast.LastShown;
            if (toast != null && toast != lastToast) sb.AppendLine("toast: \"" + toast + "\"");
            lastToast = toast;
            while (Forms.OpenedUris.TryDequeue(out var uri)) sb.AppendLine("opened: " + uri);
            if (Forms.QuitRequested) sb.AppendLine("the app has closed");
            return sb.ToString();
        }

        static void Render(StringBuilder sb, Element element, Dictionary<Element, string> names)
        {
            if (element is VisualElement ve && (!ve.IsVisible || ve.Opacity <= 0)) return;
            string line = Describe(element, names);
            if (line != null) sb.AppendLine(line);
            if (element is FlowListView flow) RenderItems(sb, flow.FlowItemsSource, flow.FlowColumnTemplate, flow);
            else if (element is ListView list) RenderItems(sb, list.ItemsSource, list.ItemTemplate, list);
            else if (element is ItemsView items) RenderItems(sb, items.ItemsSource, items.ItemTemplate, items);
            foreach (var child in Children(element)) Render(sb, child, names);
        }

        static string Describe(Element e, Dictionary<Element, string> names)
        {
            names.TryGetValue(e, out var name);
            string what;
            switch (e)
            {
                case Label l: what = "\"" + (l.FormattedText?.ToString() ?? l.Text) + "\"" + (l.TextColor == Color.Default ? "" : " " + Colour(l.TextColor)); break;
                case Entry en: what = "\"" + (en.IsPassword && !string.IsNullOrEmpty(en.Text) ? new string('*', en.Text.Length) : en.Text) + "\"" + (string.IsNullOrEmpty(en.Placeholder) ? "" : " (" + en.Placeholder + ")"); break;
                case Editor ed: what = "\"" + ed.Text + "\""; break;
                case Button b: what = "[" + b.Text + "]"; break;
                case Image i: what = "<" + Source(i.Source) + ">"; break;
                case Switch s: what = s.IsToggled ? "on" : "off"; break;
                case CheckBox c: what = c.IsChecked ? "checked" : "unchecked"; break;
                case Slider sl: what = sl.Value.ToString(); break;
                case ListView _: what = "list"; break;
                case BoxView box:
                    if (name == null && !HasTap(e)) return null;
                    what = Colour(box);
                    break;
                case WebView w: what = "<" + (w.Source is UrlWebViewSource u ? u.Url : "html") + "> \"" + WebViewRenderer.TextOf(w) + "\""; break;
                default:
                    if (name == null && !HasTap(e)) return null;
                    what = "";
                    break;
            }
            return e.GetType().Name + " " + (name ?? "-") + " " + what + (HasTap(e) ? " (tap)" : "");
        }

        /// <summary>A colour as #RRGGBB, #AARRGGBB when not opaque.</summary>
        static string Colour(Color c) => c.A >= 1 ? "#" + c.ToHex().Substring(3) : c.ToHex();

        /// <summary>The colour a box is drawn in, empty when it is clear.</summary>
        static string Colour(BoxView box)
        {
            var c = box.Color != Color.Default ? box.Color : box.BackgroundColor;
            return c == Color.Default || c.A <= 0 ? "" : Colour(c);
        }

        static string Source(ImageSource source)
        {
            switch (source)
            {
                case null: return "";
                case FileImageSource f: return f.File;
                case UriImageSource u: return u.Uri?.ToString();
                default: return source.GetType().Name;
            }
        }

        static void RenderItems(StringBuilder sb, IEnumerable items, DataTemplate template, BindableObject list)
        {
            if (items == null) return;
            int row = 0;
            foreach (var item in items)
                sb.AppendLine("  row " + row++ + ": " + RowText(template, list, item));
        }

        /// <summary>One row made from its template as the list makes it, bound to its item: a cell or a view.</summary>
        static object Row(DataTemplate template, BindableObject container, object item)
        {
            if (template is DataTemplateSelector selector) template = selector.SelectTemplate(item, container);
            var content = template?.CreateContent();
            if (content is BindableObject bindable) bindable.BindingContext = item;
            return content is ViewCell cell ? cell.View : content;
        }

        /// <summary>The texts of one row, made from its template as the list makes it; a tap target by its name.</summary>
        public static string RowText(DataTemplate template, BindableObject container, object item)
        {
            var content = Row(template, container, item);
            if (content is TextCell textCell) return textCell.Text + " | " + textCell.Detail;
            if (!(content is View view)) return item?.ToString();
            var names = Names(view);
            var texts = All(view).Where(Shown).Select(x => RowPiece(x, names)).Where(t => !string.IsNullOrEmpty(t));
            return string.Join(" | ", texts);
        }

        /// <summary>What a row shows of one element: a label's text, an image's source, a box's colour, a tap target's name.</summary>
        static string RowPiece(Element x, Dictionary<Element, string> names)
        {
            string text = x is Label l ? l.FormattedText?.ToString() ?? l.Text : x is Image i ? "<" + Source(i.Source) + ">" : x is BoxView b ? Colour(b) : "";
            if (!HasTap(x) || !names.TryGetValue(x, out var name)) return text;
            return (string.IsNullOrEmpty(text) ? "" : text + " ") + name + " (tap)";
        }

        /// <summary>A list's items and the template of its rows.</summary>
        static IList Items(ListView list, out DataTemplate template)
        {
            template = list is FlowListView flow ? flow.FlowColumnTemplate : list.ItemTemplate;
            return list is FlowListView f ? f.FlowItemsSource : list.ItemsSource?.Cast<object>().ToList();
        }

        static bool HasTap(Element e) => e is Button || e is Switch || e is TouchView || (e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any());

        /// <summary>Fires what a finger fires on the element: a button's Clicked, the tap recognizers' Tapped.</summary>
        static bool Fire(Element e)
        {
            bool fired = false;
            if (e is Button b && b.IsEnabled)
            {
                ((IButtonController)b).SendPressed();
                ((IButtonController)b).SendReleased();
                ((IButtonController)b).SendClicked();
                fired = true;
            }
            if (e is Switch toggle && toggle.IsEnabled)
            {
                toggle.IsToggled = !toggle.IsToggled;
                fired = true;
            }
            if (e is TouchView touch && touch.IsEnabled)
            {
                touch.HandleTouch();
                fired = true;
            }
            // Tap recognizers fire here without checking InputTransparent. On a device, an
            // InputTransparent view lets the touch pass through to what lies under it instead of
            // raising its own Tapped.
            if (e is View v)
                foreach (var tap in v.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                {
                    tap.SendTapped(v);
                    fired = true;
                }
            return fired;
        }

        /// <summary>Runs one typed touch and tells what happened when it could not be done.</summary>
        public static string Run(string command)
        {
            var parts = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            switch (parts[0])
            {
                case "show":
                    return null;
                case "wait":
                    var end = DateTime.UtcNow.AddMilliseconds(parts.Length > 1 ? int.Parse(parts[1]) : 500);
                    while (DateTime.UtcNow < end) Forms.RunPending(10);
                    return null;
                case "back":
                    Back();
                    return null;
                case "tap":
                    if (parts.Length < 2) return "tap NAME [ROW]";
                    int row = 0;
                    if (parts.Length > 2 && !int.TryParse(parts[2], out row)) return "tap NAME [ROW]: ROW is a number";
                    return Tap(parts[1], parts.Length > 2 ? row : (int?)null);
                case "drop":
                    Server?.DropConnections();
                    return null;
                case "start":
                    if (parts.Length < 2) return "start ACTIVITY";
                    var activity = typeof(MisaZa.MainActivity).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[1] && typeof(Android.App.Activity).IsAssignableFrom(t));
                    if (activity == null) return "the app has no activity named " + parts[1];
                    Android.App.Activity.Launch(activity);
                    return null;
                case "pick":
                    return Stormlion.ImageCropper.ImageCropper.Pick(parts.Length > 1 ? command.Trim().Substring(5).Trim() : "") ? null : "no picker is open";
                case "type":
                    if (parts.Length < 2) return "type NAME TEXT";
                    var target = Reach(parts[1]);
                    if (target is InputView input) { input.Text = parts.Length > 2 ? parts[2] : ""; return null; }
                    if (target is Slider slider) { slider.Value = double.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture); return null; }
                    return "no text field named " + parts[1];
                default:
                    return "commands: show, tap NAME [ROW], type NAME TEXT, pick PATH, back, wait MS, drop, start ACTIVITY, quit";
            }
        }

        static string Tap(string name, int? row)
        {
            var element = Reach(name);
            if (element == null && row != null) return TapInRow(name, row.Value);
            if (element == null) return "nothing named " + name + " on the screen";
            if (row != null)
            {
                if (!(element is ListView list)) return name + " has no rows";
                var items = Items(list, out _);
                if (items == null || row < 0 || row >= items.Count) return name + " has no row " + row;
                if (list is FlowListView flow) flow.FlowPerformTap(flow, items[row.Value]);
                else list.NotifyRowTapped(row.Value, null);
                return null;
            }
            // The finger lands on the element's topmost part that takes touches, else on what lies over it in its grid
            // cell, else on what holds it.
            foreach (var e in All(element).Reverse())
                if (Shown(e) && Fire(e)) return null;
            // Real hit-testing uses measured bounds. This check instead judges overlap only from
            // Grid row and column spans and a Fill horizontal alignment, so a view that visually
            // covers the cell may be missed, and one that does not may be hit.
            if (element.Parent is Grid grid && element is View view)
                foreach (var over in grid.Children.SkipWhile(c => c != view).Skip(1))
                    if (Shown(over) && Covers(over, Grid.GetRow(view), Grid.GetColumn(view)) && Fire(over)) return null;
            for (var e = element.Parent; e != null && !(e is Page); e = e.Parent)
                if (Fire(e)) return null;
            return name + " does nothing when tapped";
        }

        /// <summary>Taps the target of that name in a row of the top list that has one in its rows.</summary>
        static string TapInRow(string name, int row)
        {
            var top = Layers().LastOrDefault();
            foreach (var list in top == null ? Enumerable.Empty<ListView>() : All(top).OfType<ListView>().Where(Shown).Reverse())
            {
                var items = Items(list, out var template);
                if (items == null || items.Count == 0 || !(Row(template, list, items[0]) is View first) || !Names(first).ContainsValue(name)) continue;
                if (row < 0 || row >= items.Count) return "no row " + row + " has " + name;
                var target = Row(template, list, items[row]) is View view ? Reach(view, name) : null;
                return target != null && Fire(target) ? null : name + " does nothing when tapped in row " + row;
            }
            return "nothing named " + name + " on the screen";
        }

        /// <summary>Whether a view drawn later in the grid lies across that cell.</summary>
        static bool Covers(View over, int row, int column) =>
            over.HorizontalOptions.Alignment == LayoutAlignment.Fill &&
            Grid.GetRow(over) <= row && row < Grid.GetRow(over) + Grid.GetRowSpan(over) &&
            Grid.GetColumn(over) <= column && column < Grid.GetColumn(over) + Grid.GetColumnSpan(over);

        static void Back()
        {
            var app = FormsAppCompatActivity.CurrentApplication;
            var main = app?.MainPage;
            if (main == null) return;
            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                if (!popups[popups.Count - 1].SendBackButtonPressed()) PopupNavigation.Instance.PopAsync();
                return;
            }
            var modals = main.Navigation.ModalStack;
            if (modals.Count > 0)
            {
                if (!modals[modals.Count - 1].SendBackButtonPressed()) main.Navigation.PopModalAsync();
                return;
            }
            if (!main.SendBackButtonPressed())
                Forms.QuitRequested = true;
        }
    }
}
