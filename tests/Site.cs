/*
 * Starts the example site's script as a child process on a fixed port, collecting its output, and
 * polls the page until it answers 200 before any test runs. Dispose stops the script with SIGTERM.
 * Every request goes through Send, which adds Basic credentials for the given user. Get checks for
 * 200. PostBack uses Fields to replay a page's text and hidden inputs as a multipart postback,
 * aimed at one control.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace DORDATIA.Galdefen.NewComers.Tests
{
    /// <summary>
    /// The example site, started as the README starts it (example/start) and stopped after the
    /// tests, with requests signed in as a user the way a browser sends them.
    /// </summary>
    public sealed class Site : IDisposable
    {
        /// <summary>
        /// The same port goes to the script as PORT, and every URL below is built from it.
        /// </summary>
        public const string Port = "8081";
        public const string Root = "http://127.0.0.1:" + Port + "/";
        public const string Page = Root + "Default.aspx";
        private readonly Process start;
        private readonly StringBuilder output = new StringBuilder();
        /// <summary>
        /// Redirects are left to the tests, which check the 302 and its Location.
        /// </summary>
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });

        public Site()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder to the first folder holding example/start,
            // and runs the script from there.
            while (!File.Exists(Path.Combine(root, "example", "start")))
                root = Path.GetDirectoryName(root);
            ProcessStartInfo info = new ProcessStartInfo("bash", "example/start");
            info.WorkingDirectory = root;
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.EnvironmentVariables["PORT"] = Port;
            start = Process.Start(info);
            // The handlers run on other threads, hence the lock; the output is only used in the
            // start failure message.
            start.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
            start.ErrorDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
            start.BeginOutputReadLine();
            start.BeginErrorReadLine();
            for (int tries = 0; ; tries++)
            {
                try
                {
                    // Until the server listens, the request throws HttpRequestException, which
                    // counts as one more failed try.
                    if (Send("staff", HttpMethod.Get, Page, null).StatusCode == HttpStatusCode.OK)
                        return;
                }
                catch (HttpRequestException)
                {
                }
                // Gives up when the script has exited or after 180 failed tries a second apart,
                // stopping the process before throwing with its output.
                if (start.HasExited || tries == 180)
                {
                    Dispose();
                    throw new InvalidOperationException("The site did not start:\n" + output);
                }
                Thread.Sleep(1000);
            }
        }

        public void Dispose()
        {
            // SIGTERM goes to the script's process ID; WaitForExit then allows it up to 30 seconds
            // to end.
            if (!start.HasExited)
                Process.Start("kill", "-TERM " + start.Id).WaitForExit();
            start.WaitForExit(30000);
        }

        public HttpResponseMessage Send(string user, HttpMethod method, string url, HttpContent content)
        {
            HttpRequestMessage request = new HttpRequestMessage(method, url);
            // The password is the user name itself, e.g. "staff:staff" in Base64.
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes(user + ":" + user)));
            request.Content = content;
            return client.SendAsync(request).GetAwaiter().GetResult();
        }

        /// <summary>
        /// The page of the web part for this query, which must answer 200.
        /// </summary>
        public string Get(string user, string query)
        {
            HttpResponseMessage response = Send(user, HttpMethod.Get, Page + query, null);
            string html = response.Content.ReadAsStringAsync().Result;
            // A status other than 200 fails the test with the status and the page's body.
            if (response.StatusCode != HttpStatusCode.OK)
                throw new InvalidOperationException(response.StatusCode + "\n" + html);
            return html;
        }

        /// <summary>
        /// Posts the form of a page back as a browser does, with its fields (those whose name ends
        /// with a key of changes take its value), __EVENTTARGET set to the control whose ID is
        /// target, and the photo, if any, in the file field.
        /// </summary>
        public HttpResponseMessage PostBack(string user, string query, string html, string target, string argument = "",
            IDictionary<string, string> changes = null, string photoName = "", byte[] photo = null)
        {
            MultipartFormDataContent form = new MultipartFormDataContent();
            changes = changes ?? new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> field in Fields(html))
            {
                string value = field.Value;
                if (field.Key == "__EVENTTARGET")
                    value = Regex.Match(WebUtility.HtmlDecode(html), @"[\w$]*\$" + target + @"\b").Value;
                else if (field.Key == "__EVENTARGUMENT")
                    value = argument;
                // A change applies to every field whose name ends with "$" and its key, and
                // overrides the event fields too.
                foreach (KeyValuePair<string, string> change in changes)
                    if (field.Key.EndsWith("$" + change.Key))
                        value = change.Value;
                Add(form, new ByteArrayContent(Encoding.UTF8.GetBytes(value)), field.Key, null);
            }
            // When the page has a file input, it is always sent, with no bytes if there is no
            // photo, so the form has every part a browser posts.
            Match file = Regex.Match(html, "<input type=\"file\" name=\"([^\"]+)\"");
            if (file.Success)
            {
                ByteArrayContent content = new ByteArrayContent(photo ?? new byte[0]);
                content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                Add(form, content, file.Groups[1].Value, photoName);
            }
            return Send(user, HttpMethod.Post, Page + query, form);
        }

        /// <summary>
        /// The values of the page's text and hidden fields by their names.
        /// </summary>
        public static Dictionary<string, string> Fields(string html)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(html, "<input [^>]*>"))
            {
                Dictionary<string, string> attributes = new Dictionary<string, string>();
                // Only lower-case attribute names with double-quoted values are read; values are
                // HTML-decoded.
                foreach (Match attribute in Regex.Matches(input.Value, "([a-z]+)=\"([^\"]*)\""))
                    attributes[attribute.Groups[1].Value] = WebUtility.HtmlDecode(attribute.Groups[2].Value);
                if (attributes["type"] == "text" || attributes["type"] == "hidden")
                    fields[attributes["name"]] = attributes.ContainsKey("value") ? attributes["value"] : "";
            }
            return fields;
        }

        private static void Add(MultipartFormDataContent form, HttpContent content, string name, string fileName)
        {
            // Names are quoted because the header value needs a quoted string; a null fileName
            // leaves the part as a plain field.
            content.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"" + name + "\"" };
            if (fileName != null)
                content.Headers.ContentDisposition.FileName = "\"" + fileName + "\"";
            form.Add(content);
        }
    }
}
