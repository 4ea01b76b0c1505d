using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace NordaVex.Tests
{
    // A browser on the running site (start.sh): one session cookie, forms sent as the pages send them.
    class Browser
    {
        public static readonly string Root = FindRoot(AppContext.BaseDirectory);
        /// <summary>
        /// The cookie container holds the session cookie, so a log-in carries over to later
        /// requests; each Browser is one session.
        /// </summary>
        readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
        {
            // Set AUTOCARE_URL to test a site running elsewhere.
            BaseAddress = new Uri(Environment.GetEnvironmentVariable("AUTOCARE_URL") ?? "http://127.0.0.1:8080")
        };
        public string Url; // the path of the page last shown

        /// <summary>
        /// Trimming the trailing slash makes each step go up one directory. If no ancestor holds
        /// start.sh, the walk ends in an exception.
        /// </summary>
        static string FindRoot(string dir) => File.Exists(Path.Combine(dir, "start.sh")) ? dir : FindRoot(Path.GetDirectoryName(dir.TrimEnd('/')));

        /// <summary>
        /// Each file in .run/mail/new is one sent mail.
        /// </summary>
        public static string[] Mails() => Directory.GetFiles(Path.Combine(Root, ".run/mail/new")).Select(File.ReadAllText).ToArray();

        /// <summary>
        /// "u" plus the first 8 of the 32 hex digits, 9 characters in all, so names differ between
        /// tests and runs.
        /// </summary>
        public static string NewName() => "u" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public string Get(string path) => Read(http.GetAsync(path).Result);

        string Read(HttpResponseMessage response)
        {
            // Redirects are followed, so this is the final page's path, e.g. "/" after a failed
            // log-in.
            Url = response.RequestMessage.RequestUri.AbsolutePath;
            var body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, Url + ": " + body);
            return body;
        }

        // fills in the form that posts to the action (its own or a second button's) and sends it
        public string Submit(string page, string action, params string[] values)
        {
            // Takes the first form whose markup holds a quoted path ending in "/action". That can
            // be a second button's formaction rather than the form's action.
            var form = Regex.Matches(page, "<form.*?</form>", RegexOptions.Singleline).First(f => f.Value.Contains("/" + action + "\"")).Value;
            // Only inputs with name before value are picked up; duplicate names make ToDictionary
            // throw.
            var fields = Regex.Matches(form, "<input[^>]*name=\"(\\w+)\"[^>]*value=\"([^\"]*)\"")
                .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            // Values come as name, value pairs; they override the form's fields or add new ones.
            for (var i = 0; i < values.Length; i += 2) fields[values[i]] = values[i + 1];
            var target = Regex.Match(form, "\"(/[^\"]*/" + action + ")\"").Groups[1].Value;
            return Read(http.PostAsync(target, new FormUrlEncodedContent(fields)).Result);
        }

        public static string Row(string page, string text) =>
            Regex.Matches(page, "<tr>.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).FirstOrDefault(r => r.Contains(text));

        // follows the link to the action in the table row that shows the text, or sends the row's form to it
        public string Click(string page, string text, string action)
        {
            var row = Row(page, text);
            // For a form, Groups[3] is e.g. "DeleteFP/17", which Submit then finds as the form's
            // target.
            var link = Regex.Match(row, "(href|action)=\"([^\"]*/(" + action + "/\\d+))\"");
            return link.Groups[1].Value == "action" ? Submit(row, link.Groups[3].Value) : Get(link.Groups[2].Value);
        }

        /// <summary>
        /// Unlike Get, a non-success status is returned rather than failing the test.
        /// </summary>
        public HttpStatusCode Status(string path) => http.GetAsync(path).Result.StatusCode;

        public string SignUp(string name, string type) =>
            Submit(Get("/"), "SignUp", "userName", name, "PIN", "1234", "re_enter", "1234", "email", name + "@mail.test", "type", type);

        public string LogIn(string name, string pin = "1234") => Submit(Get("/"), "Login", "userName", name, "PIN", pin);

        // a browser in which a newly signed-up user of the area is logged in; an Admin gets its role as the README says
        public static Browser As(string area, out string name)
        {
            var browser = new Browser();
            name = NewName();
            browser.SignUp(name, area == "CompanyClient" ? "Company" : "Client");
            // Sign-up always gives PrivateClient, so an Admin is promoted in the database file.
            // WaitForExit ensures that happens before the log-in.
            if (area == "Admin")
                Process.Start("sqlite3", new[] { Path.Combine(Root, "src/NordaVex.MvcWeb/App_Data/AutoCare.db"),
                    "UPDATE \"User\" SET role = 'Admin' WHERE userName = '" + name + "'" }).WaitForExit();
            browser.LogIn(name);
            return browser;
        }

        public static Browser As(string area) => As(area, out _);
    }
}
