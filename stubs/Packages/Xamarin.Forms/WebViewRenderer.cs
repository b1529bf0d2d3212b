// Stand-in for the phone's web view: a WebView on the screen loads its source (an URL is fetched over HTTP, HTML is
// taken as it is) and keeps the page's text, which the screen shows; Navigated is sent when the page is in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace Xamarin.Forms.Platform.Android
{
    public static class WebViewRenderer
    {
        static readonly HttpClient http = new HttpClient();
        static readonly ConditionalWeakTable<WebView, string> loadedSource = new ConditionalWeakTable<WebView, string>();
        static readonly ConditionalWeakTable<WebView, string> text = new ConditionalWeakTable<WebView, string>();

        /// <summary>The text of the page the web view shows.</summary>
        public static string TextOf(WebView view) => text.TryGetValue(view, out var t) ? t : "";

        /// <summary>Loads the source of each web view of the page whose source has changed.</summary>
        public static void Update(Page page)
        {
            if (page == null) return;
            foreach (var view in Descendants(page).OfType<WebView>())
            {
                string source = view.Source is UrlWebViewSource u ? u.Url : view.Source is HtmlWebViewSource h ? h.Html : null;
                if (source == null || (loadedSource.TryGetValue(view, out var last) && last == source)) continue;
                loadedSource.AddOrUpdate(view, source);
                if (view.Source is HtmlWebViewSource) Show(view, source, "", WebNavigationResult.Success);
                else Fetch(view, source);
            }
        }

        static async void Fetch(WebView view, string url)
        {
            string body;
            WebNavigationResult result = WebNavigationResult.Success;
            try
            {
                var response = await http.GetAsync(url);
                body = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode) result = WebNavigationResult.Failure;
            }
            catch (Exception ex)
            {
                body = ex.Message;
                result = WebNavigationResult.Failure;
            }
            Device.BeginInvokeOnMainThread(() =>
            {
                if (loadedSource.TryGetValue(view, out var current) && current == url) Show(view, body, url, result);
            });
        }

        static void Show(WebView view, string html, string url, WebNavigationResult result)
        {
            string plain = Regex.Replace(Regex.Replace(html ?? "", "<(script|style)[^>]*>.*?</\\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase), "<[^>]+>", " ");
            text.AddOrUpdate(view, Regex.Replace(System.Net.WebUtility.HtmlDecode(plain), "\\s+", " ").Trim());
            view.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, view.Source, url, result));
        }

        static IEnumerable<Element> Descendants(Element element)
        {
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var e in Descendants(child)) yield return e;
        }
    }
}
