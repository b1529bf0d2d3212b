// Stand-in of the phone's screen: prints the page on top (each element with its x:Name) and fires what a finger
// fires on a typed touch: tap, type, back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using DLToolkit.Forms.Controls;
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

        /// <summary>The x:Name of each element of the page: its fields (first, as a view names itself inside), then its XAML name scopes.</summary>
        static Dictionary<Element, string> Names(Page page)
        {
            var names = new Dictionary<Element, string>();
            foreach (var owner in All(page))
            for (var type = owner.GetType(); type != null && type.Assembly != typeof(Page).Assembly; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(Element).IsAssignableFrom(field.FieldType) && field.GetValue(owner) is Element e && !names.ContainsKey(e))
                        names[e] = field.Name;
            var namesField = typeof(NameScope).GetField("_names", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (var e in All(page))
                if (NameScope.GetNameScope(e) is NameScope scope && namesField?.GetValue(scope) is IDictionary dict)
                    foreach (DictionaryEntry entry in dict)
                        if (entry.Value is Element named && !names.ContainsKey(named) && (named != e || e == page)) names[named] = (string)entry.Key;
            return names;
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
            if (element is VisualElement ve && (!ve.IsVisible)) return;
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
                case Label l: what = "\"" + (l.FormattedText?.ToString() ?? l.Text) + "\""; break;
                case Entry en: what = "\"" + (en.IsPassword && !string.IsNullOrEmpty(en.Text) ? new string('*', en.Text.Length) : en.Text) + "\"" + (string.IsNullOrEmpty(en.Placeholder) ? "" : " (" + en.Placeholder + ")"); break;
                case Editor ed: what = "\"" + ed.Text + "\""; break;
                case Button b: what = "[" + b.Text + "]"; break;
                case Image i: what = "<" + Source(i.Source) + ">"; break;
                case Switch s: what = s.IsToggled ? "on" : "off"; break;
                case CheckBox c: what = c.IsChecked ? "checked" : "unchecked"; break;
                case Slider sl: what = sl.Value.ToString(); break;
                case ListView _: what = "list"; break;
                case WebView w: what = "<" + (w.Source is UrlWebViewSource u ? u.Url : "html") + "> \"" + WebViewRenderer.TextOf(w) + "\""; break;
                default:
                    if (name == null && !HasTap(e)) return null;
                    what = "";
                    break;
            }
            if (e is VisualElement v && v.Opacity == 0) return null;
            return e.GetType().Name + " " + (name ?? "-") + " " + what + (HasTap(e) ? " (tap)" : "");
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

        /// <summary>The texts of one row, made from its template as the list makes it.</summary>
        public static string RowText(DataTemplate template, BindableObject container, object item)
        {
            if (template is DataTemplateSelector selector) template = selector.SelectTemplate(item, container);
            if (template == null) return item?.ToString();
            var content = template.CreateContent();
            var view = content is ViewCell cell ? cell.View : content as View;
            if (content is TextCell textCell) { textCell.BindingContext = item; return textCell.Text + " | " + textCell.Detail; }
            if (view == null) return item?.ToString();
            view.BindingContext = item;
            var texts = All(view).Where(x => !(x is VisualElement v) || (v.IsVisible && v.Opacity > 0))
                .Select(x => x is Label l ? l.FormattedText?.ToString() ?? l.Text : x is Image i ? "<" + Source(i.Source) + ">" : null)
                .Where(t => !string.IsNullOrEmpty(t));
            return string.Join(" | ", texts);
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
                    return Tap(parts[1], parts.Length > 2 ? int.Parse(parts[2]) : (int?)null);
                case "pick":
                    return Stormlion.ImageCropper.ImageCropper.Pick(parts.Length > 1 ? command.Trim().Substring(5).Trim() : "") ? null : "no picker is open";
                case "type":
                    if (parts.Length < 2) return "type NAME TEXT";
                    var target = Find(parts[1]);
                    if (target is InputView input) { input.Text = parts.Length > 2 ? parts[2] : ""; return null; }
                    if (target is Slider slider) { slider.Value = double.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture); return null; }
                    return "no text field named " + parts[1];
                default:
                    return "commands: show, tap NAME [ROW], type NAME TEXT, pick PATH, back, wait MS, quit";
            }
        }

        static string Tap(string name, int? row)
        {
            var element = Find(name);
            if (element == null) return "nothing named " + name + " on the screen";
            if (row != null)
            {
                if (element is FlowListView flow) { flow.FlowPerformTap(flow, flow.FlowItemsSource[row.Value]); return null; }
                if (element is ListView list) { list.NotifyRowTapped(row.Value, null); return null; }
                return name + " has no rows";
            }
            // The finger lands on the element's topmost part that takes touches, else on what lies over it in its grid
            // cell, else on what holds it.
            foreach (var e in All(element).Reverse())
                if ((!(e is VisualElement v) || v.IsVisible) && Fire(e)) return null;
            if (element.Parent is Grid grid && element is View view)
                foreach (var over in grid.Children.SkipWhile(c => c != view).Skip(1))
                    if (over.IsVisible && Covers(over, Grid.GetRow(view), Grid.GetColumn(view)) && Fire(over)) return null;
            for (var e = element.Parent; e != null && !(e is Page); e = e.Parent)
                if (Fire(e)) return null;
            return name + " does nothing when tapped";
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
