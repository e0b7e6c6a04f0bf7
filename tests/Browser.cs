/*
 * Drives the site over HTTP for the tests, with one cookie jar per instance so a sign-in carries
 * over to later requests. Every request goes through Send, which records the final URL and the
 * body in Url and Html. Post, Upload and RowLink then read those, so a page must be fetched before
 * its form is posted. Post and Upload rebuild the form from the page's hidden inputs plus the
 * caller's name/value pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace WelvaNex.Tests
{
    /// <summary>
    /// Requests pages of the started site as a browser would: keeps the cookies, follows
    /// redirects, and posts a page's form back with its hidden fields (view state).
    /// </summary>
    public class Browser
    {
        /// <summary>
        /// Paths that don't start with "http" are appended to this; WELVANEX_PORT picks the port,
        /// and 8085 is used when it is unset.
        /// </summary>
        public static readonly string Site = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("WELVANEX_PORT") ?? "8085");
        /// <summary>
        /// Every request of this instance shares it, so the session cookie set at sign-in goes out
        /// with later requests.
        /// </summary>
        private readonly CookieContainer cookies = new CookieContainer();
        public string Html;
        /// <summary>
        /// Final URL of the last response after redirects. Relative form actions resolve against
        /// it, and Upload posts to it.
        /// </summary>
        public string Url;

        public static Browser SignedIn(string name, string password)
        {
            var browser = new Browser();
            // Fetching the login page first gives Post its hidden fields and form action. The
            // sign-in result is not checked.
            browser.Get("/WelvaNex/login1.aspx");
            browser.Post("txtUserName", name, "txtPass", password, "Button1", "Sign in");
            return browser;
        }

        public string Get(string path) { return Send(path, null, null); }

        /// <summary>The current page's hidden fields (view state) with the given name/value pairs.</summary>
        private Dictionary<string, string> Fields(string[] fields)
        {
            var values = new Dictionary<string, string>();
            // Only hidden inputs whose attributes come in the order type, name, id, value are
            // picked up. Values are HTML-decoded because they sit in an attribute.
            foreach (Match hidden in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                values[hidden.Groups[1].Value] = WebUtility.HtmlDecode(hidden.Groups[2].Value);
            // fields alternates name and value, so it needs an even length. A given value replaces
            // a hidden one of the same name.
            for (int i = 0; i < fields.Length; i += 2)
                values[fields[i]] = fields[i + 1];
            return values;
        }

        /// <summary>Posts the current page's form with its hidden fields and the given name/value pairs.</summary>
        public string Post(params string[] fields)
        {
            var body = new StringBuilder();
            foreach (var pair in Fields(fields))
                body.Append(body.Length == 0 ? "" : "&").Append(Uri.EscapeDataString(pair.Key)).Append('=').Append(Uri.EscapeDataString(pair.Value));
            // Takes the first form tag that has an action, decodes entities such as &amp; and
            // resolves the action against Url, so a relative action posts back to the right page.
            string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]* action=\"([^\"]*)\"").Groups[1].Value);
            return Send(new Uri(new Uri(Url), action).AbsoluteUri, "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(body.ToString()));
        }

        /// <summary>Posts the current page's form as multipart/form-data with one file.</summary>
        public string Upload(string fileField, string fileName, string contentType, byte[] file, params string[] fields)
        {
            string boundary = Guid.NewGuid().ToString("N");
            var body = new MemoryStream();
            Action<string> write = text => { byte[] bytes = Encoding.UTF8.GetBytes(text); body.Write(bytes, 0, bytes.Length); };
            foreach (var pair in Fields(fields))
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + pair.Key + "\"\r\n\r\n" + pair.Value + "\r\n");
            write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: " + contentType + "\r\n\r\n");
            body.Write(file, 0, file.Length);
            write("\r\n--" + boundary + "--\r\n");
            // Unlike Post, this sends to the current Url rather than to the form's action.
            return Send(Url, "multipart/form-data; boundary=" + boundary, body.ToArray());
        }

        /// <summary>Raises a link button's postback, as its javascript:__doPostBack link does.</summary>
        public string PostBack(string target) { return Post("__EVENTTARGET", target, "__EVENTARGUMENT", ""); }

        /// <summary>The postback target of the link named linkText in the grid row that holds rowText.</summary>
        public string RowLink(string rowText, string linkText)
        {
            // Singleline lets a row span lines, and the lazy match stops at the first </tr>; the
            // first row containing rowText wins. The link must render as
            // __doPostBack(&#39;target&#39;,&#39;&#39;)">linkText<, and a row without one yields
            // an empty string.
            foreach (Match row in Regex.Matches(Html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
                if (row.Value.Contains(rowText))
                    return Regex.Match(row.Value, @"__doPostBack\(&#39;([^&]+)&#39;,&#39;&#39;\)"">" + linkText + "<").Groups[1].Value;
            throw new InvalidOperationException("no row holds " + rowText);
        }

        public string Send(string path, string contentType, byte[] body)
        {
            // A path starting with "http" is used as it is; any other path is taken as relative to
            // Site.
            var request = (HttpWebRequest)WebRequest.Create(path.StartsWith("http") ? path : Site + path);
            request.CookieContainer = cookies;
            // A body makes this a POST; a null body leaves the default GET.
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException ex) when (ex.Response != null) { response = (HttpWebResponse)ex.Response; }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                // ResponseUri is where HttpWebRequest ended up after following redirects, so after
                // a sign-in this is the page it was sent to.
                Url = response.ResponseUri.AbsoluteUri;
                return Html = reader.ReadToEnd();
            }
        }
    }
}
