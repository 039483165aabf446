using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// The portal keeps per-user state in static fields (the working date), so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Portal.Tests
{
    /// <summary>A page as the browser got it: its final address, the redirects on the way and its HTML.</summary>
    public class Page
    {
        public string Url;
        public List<string> Redirects = new List<string>();
        public int Status;
        public string Html;
        public string Path => new Uri(Url).AbsolutePath;
        public string Text => WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(Html, "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline), "<[^>]+>", " "));
        public string Value(string id) => Attr(Tag(id), "value");

        /// <summary>The opening tag of the element whose client id is id or ends with _id.</summary>
        public string Tag(string id)
        {
            var m = Regex.Match(Html, "<[a-z]+[^>]*\\sid=\"(?:[^\"]*_)?" + Regex.Escape(id) + "\"[^>]*>", RegexOptions.IgnoreCase);
            return m.Success ? m.Value : null;
        }

        public static string Attr(string tag, string name)
        {
            if (tag == null) return null;
            var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }
    }

    /// <summary>One user's browser: keeps the session cookie, follows redirects, posts forms with their view state.</summary>
    public class Browser
    {
        public static readonly string BaseUrl = (Environment.GetEnvironmentVariable("HRMS_WEB_URL") ?? "http://127.0.0.1:8080").TrimEnd('/');
        readonly HttpClient http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() })
        { Timeout = TimeSpan.FromMinutes(3) };

        public Page Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, Abs(path)));

        /// <summary>Signs in on /Login1.aspx and returns the page the portal sends the user to.</summary>
        public Page Login(string user, string password)
        {
            var login = Get("/Login1.aspx");
            return Post(login, "btnLogin", ("tbx_User", user), ("tbx_password", password));
        }

        /// <summary>Posts the page's form as a click on the control with client id (suffix) button, with the fields given.</summary>
        public Page Post(Page page, string button, params (string id, string value)[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            foreach (Match m in Regex.Matches(page.Html, "<input[^>]*>", RegexOptions.IgnoreCase))
            {
                string type = (Page.Attr(m.Value, "type") ?? "text").ToLowerInvariant(), name = Page.Attr(m.Value, "name");
                if (name == null || type == "submit" || type == "button" || type == "image") continue;
                if ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked")) continue;
                form.Add(new KeyValuePair<string, string>(name, Page.Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "")));
            }
            foreach (Match m in Regex.Matches(page.Html, "<select[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                var opt = Regex.Match(m.Groups[1].Value, "<option[^>]*selected[^>]*>") is var s && s.Success ? s : Regex.Match(m.Groups[1].Value, "<option[^>]*>");
                if (!opt.Success) continue;   // a list without options sends nothing, as a browser's does
                form.Add(new KeyValuePair<string, string>(Page.Attr(m.Value.Substring(0, m.Value.IndexOf('>') + 1), "name"), Page.Attr(opt.Value, "value") ?? ""));
            }
            foreach (var (id, value) in fields)
            {
                string name = Page.Attr(page.Tag(id), "name") ?? throw new InvalidOperationException("no field " + id + " on " + page.Url);
                form.RemoveAll(f => f.Key == name);
                form.Add(new KeyValuePair<string, string>(name, value));
            }
            string tag = page.Tag(button) ?? throw new InvalidOperationException("no control " + button + " on " + page.Url);
            var target = Regex.Match(WebUtility.HtmlDecode(tag), "__doPostBack\\('([^']*)'");
            if (!target.Success) target = Regex.Match(WebUtility.HtmlDecode(tag), "__doPostBack\\(\\\\'([^'\\\\]*)\\\\'");   // AutoPostBack lists
            form.RemoveAll(f => f.Key == "__EVENTTARGET");
            if (target.Success)
                form.Add(new KeyValuePair<string, string>("__EVENTTARGET", target.Groups[1].Value));
            else
                form.Add(new KeyValuePair<string, string>(Page.Attr(tag, "name"), Page.Attr(tag, "value") ?? ""));
            string action = Regex.Match(page.Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value;
            return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(page.Url), WebUtility.HtmlDecode(action)))
            { Content = Files.Count == 0 ? new FormUrlEncodedContent(form) : Multipart(page, form) });
        }

        /// <summary>Files (file input id, file name, bytes) that the next Post sends, as a browser's form upload does.</summary>
        public List<(string id, string name, byte[] data)> Files = new List<(string id, string name, byte[] data)>();

        HttpContent Multipart(Page page, List<KeyValuePair<string, string>> form)
        {
            var body = new MultipartFormDataContent();
            foreach (var f in form) body.Add(new StringContent(f.Value), f.Key);
            foreach (var (id, name, data) in Files) body.Add(new ByteArrayContent(data), Page.Attr(page.Tag(id), "name"), name);
            Files.Clear();
            return body;
        }

        /// <summary>Calls a page's [WebMethod] the way the page's script does, and returns the JSON text.</summary>
        public string PageMethod(string path, string method)
        {
            var rq = new HttpRequestMessage(HttpMethod.Post, Abs(path + "/" + method)) { Content = new StringContent("{}", Encoding.UTF8, "application/json") };
            var rs = http.Send(rq);
            string body = rs.Content.ReadAsStringAsync().Result;
            Assert.True(rs.StatusCode == HttpStatusCode.OK, path + "/" + method + ": " + (int)rs.StatusCode + " " + body);
            return body;
        }

        Page Send(HttpRequestMessage rq)
        {
            var page = new Page();
            for (int hop = 0; ; hop++)
            {
                var rs = http.Send(rq);
                page.Url = rq.RequestUri.ToString();
                if ((int)rs.StatusCode >= 300 && (int)rs.StatusCode < 400 && hop < 10)
                {
                    var next = new Uri(rq.RequestUri, rs.Headers.Location);
                    page.Redirects.Add(next.PathAndQuery);
                    rq = new HttpRequestMessage(HttpMethod.Get, next);
                    continue;
                }
                page.Status = (int)rs.StatusCode;
                page.Html = rs.Content.ReadAsStringAsync().Result;
                // A redirect may end on a page of a later module; any other answer than 200 is a failure.
                Assert.True(page.Status == 200 || page.Redirects.Count > 0,
                    page.Url + " answered " + page.Status + ": " + page.Text.Substring(0, Math.Min(1500, page.Text.Length)));
                return page;
            }
        }

        static Uri Abs(string path) => new Uri(BaseUrl + (path.StartsWith("/") ? path : "/" + path));
    }
}
