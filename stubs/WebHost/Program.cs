// Stand-in web server of this project (used because Debian's xsp4 does not start under this Mono); written for this project.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace WebHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8080;
            // Default root: the parent of the folder holding this exe (bin/ -> the web app folder).
            string exeDir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            // When --root is not given, the root is the parent of the executable's folder, unlike
            // xsp4, whose root defaults to the current directory.
            string root = Path.GetDirectoryName(exeDir);

            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out port) && port > 0 && port < 65536)
                    i++;
                else if (args[i] == "--root" && i + 1 < args.Length)
                    root = args[++i];
                else
                {
                    Console.Error.WriteLine("usage: WebHost.exe [--port N] [--root DIR]");
                    return 2;
                }
            }
            root = Path.GetFullPath(root);

            // Hook Ctrl+C before the ASP.NET domain exists (Mono only delivers it when hooked early, on a terminal).
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };

            var host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", root);
            host.Start(port);
            stop.WaitOne();

            try { host.Stop(); } catch (Exception ex) { Console.Error.WriteLine(ex.Message); }
            return 0;
        }
    }

    // Lives in the ASP.NET app domain; the HttpListener and its accept loop stay in that domain.
    public class Host : MarshalByRefObject
    {
        HttpListener listener;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Start(int port)
        {
            string prefix = "http://127.0.0.1:" + port + "/";
            listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();

            var thread = new Thread(AcceptLoop) { IsBackground = true, Name = "WebHost accept" };
            thread.Start();

            Console.Out.WriteLine("Listening on " + prefix);
            Console.Out.Flush();
        }

        public void Stop()
        {
            listener.Close();
        }

        void AcceptLoop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception ex)
                {
                    if (!listener.IsListening)
                        break; // closed by Stop()
                    Console.Error.WriteLine("WebHost: accept failed: " + ex.Message);
                    continue;
                }
                ThreadPool.QueueUserWorkItem(Handle, context);
            }
        }

        static void Handle(object state)
        {
            var context = (HttpListenerContext)state;
            ListenerWorkerRequest wr = null;
            try
            {
                string rawUrl = context.Request.RawUrl;
                int q = rawUrl.IndexOf('?');
                // A request for the bare root path, with or without a query string, gets a 302
                // redirect to /Desktop.aspx, which xsp4 does not do.
                if ((q < 0 ? rawUrl : rawUrl.Substring(0, q)) == "/")
                {
                    context.Response.StatusCode = 302;
                    context.Response.RedirectLocation = "/Desktop.aspx";
                    context.Response.Close();
                    return;
                }

                wr = new ListenerWorkerRequest(context);
                // Runs the ASP.NET pipeline; the response is closed in wr.EndOfRequest().
                HttpRuntime.ProcessRequest(wr);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("WebHost: request " + context.Request.RawUrl + " failed: " + ex);
                if (wr == null || !wr.HeadersSent())
                    SendError(context);
                else
                    context.Response.Abort();
            }
        }

        static void SendError(HttpListenerContext context)
        {
            try
            {
                byte[] body = System.Text.Encoding.ASCII.GetBytes("500 Internal Server Error\n");
                context.Response.StatusCode = 500;
                context.Response.ContentType = "text/plain";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("WebHost: could not send 500: " + ex.Message);
                try { context.Response.Abort(); } catch { }
            }
        }
    }
}
