// The component tests share the process's database (Repo.FreshDatabase), so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Welririx.Billing.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Sockets;
    using System.Text.RegularExpressions;
    using Welririx.Core.Data;

    /// <summary>Paths of the repository the tests run in.</summary>
    public static class Repo
    {
        /// <summary>The test collection of the classes that use FreshDatabase (one database per process) or start web hosts: they run one at a time.</summary>
        public const string Serial = "Repo database";

        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "Welririx.sln"))) dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        public static string Src { get { return Path.Combine(Root, "src"); } }

        /// <summary>A fresh database file made from schema.sql and seed.sql, used by the components in this process.</summary>
        public static string FreshDatabase()
        {
            string file = Path.Combine(Path.GetTempPath(), "welririx-" + Guid.NewGuid().ToString("N") + ".db");
            Environment.SetEnvironmentVariable("WELRIRIX_DB", file);
            Database.DataFolder = Path.Combine(Src, "App_Data");
            Database.Open().Dispose();
            return file;
        }
    }

    /// <summary>The program as a browser sees it: the web host on a free loopback port, over its own fresh database.</summary>
    public sealed class RunningApp : IDisposable
    {
        private readonly Process m_host;
        private readonly HttpClient m_client;
        public readonly string DatabaseFile;
        public readonly Uri BaseUri;

        public RunningApp()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            DatabaseFile = Path.Combine(Path.GetTempPath(), "welririx-" + Guid.NewGuid().ToString("N") + ".db");
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(Repo.Src, "bin", "WebHost.exe") + "\" --port " + port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["WELRIRIX_DB"] = DatabaseFile;
            m_host = Process.Start(start);
            m_host.ErrorDataReceived += (s, e) => { };
            m_host.BeginErrorReadLine();
            string line;
            while ((line = m_host.StandardOutput.ReadLine()) != null && !line.StartsWith("Listening")) { }
            if (line == null) throw new InvalidOperationException("The web host did not start.");
            BaseUri = new Uri("http://127.0.0.1:" + port + "/");
            m_client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = BaseUri, Timeout = TimeSpan.FromMinutes(2) };
        }

        /// <summary>The page last shown: its address and its HTML.</summary>
        public string Url { get; private set; }
        public string Html { get; private set; }

        private void Take(HttpResponseMessage response)
        {
            Url = response.RequestMessage.RequestUri.PathAndQuery;
            Html = response.Content.ReadAsStringAsync().Result;
            if (response.StatusCode != HttpStatusCode.OK) throw new InvalidOperationException(response.StatusCode + " at " + Url + ": " + Html);
        }

        public void Get(string path)
        {
            Take(m_client.GetAsync(path).Result);
        }

        /// <summary>Posts the page's current input values with the changes given, as a browser does.</summary>
        public void Post(string handler, params string[] nameValues)
        {
            var form = Inputs();
            for (int i = 0; i + 1 < nameValues.Length; i += 2) form[nameValues[i]] = nameValues[i + 1];
            form["__wxHandler"] = handler;
            Take(m_client.PostAsync(Url, new FormUrlEncodedContent(form)).Result);
        }

        /// <summary>The desktop's "open applet MONIKER with argument".</summary>
        public void Open(string moniker, string argument)
        {
            Take(m_client.PostAsync("Desktop.aspx", new FormUrlEncodedContent(new Dictionary<string, string> { { "moniker", moniker }, { "argument", argument } })).Result);
        }

        /// <summary>The text inputs and checked boxes of the page by name.</summary>
        public Dictionary<string, string> Inputs()
        {
            var d = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input([^>]*)/?>"))
            {
                string attrs = m.Groups[1].Value;
                string name = Attr(attrs, "name");
                string type = Attr(attrs, "type") ?? "text";
                if (name == null || name.StartsWith("__") || (type == "checkbox" || type == "radio") && !attrs.Contains("checked")) continue;
                d[name] = WebUtility.HtmlDecode(Attr(attrs, "value") ?? "");
            }
            return d;
        }

        public string Value(string name)
        {
            string v;
            return Inputs().TryGetValue(name, out v) ? v : null;
        }

        private static string Attr(string attrs, string name)
        {
            Match m = Regex.Match(attrs, "\\b" + name + "=\"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value : null;
        }

        /// <summary>One value from the program's database.</summary>
        public object Scalar(string sql, params object[] args)
        {
            using (var cn = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + DatabaseFile + ";Version=3;"))
            {
                cn.Open();
                using (var cmd = new Mono.Data.Sqlite.SqliteCommand(sql, cn))
                {
                    for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                    return cmd.ExecuteScalar();
                }
            }
        }

        public void Dispose()
        {
            m_client.Dispose();
            try { m_host.Kill(); m_host.WaitForExit(5000); } catch (InvalidOperationException) { }
            try { File.Delete(DatabaseFile); } catch (IOException) { }
        }
    }
}
