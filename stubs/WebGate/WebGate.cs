// Stand-in for the web gate, which this build does not have: it listens on the configured port
// and answers every request with a short status page of the data server.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Text;
using System.Threading;

namespace QuaneRen.MP2003.WebGate
{
    public enum PoolMode
    {
        Synchronous,
        Asynchronous
    }

    public class ServiceSettings
    {
        public string HttpProviderID { get; set; }
        public IPAddress[] IPFilter { get; set; }
        public PoolMode Mode { get; set; }
        public string[] PluginIDList { get; set; }
        public KeyValuePair<string, int>[] PluginTypeList { get; set; }
        public int PoolSize { get; set; }
        public int ServerPort { get; set; }
        public int QueueSize { get; set; }
    }

    public class ServiceContainer
    {
    }

    public class WebGateCoreManager
    {
        private HttpListener listener;
        private int port;
        private DateTime startTime;
        private int requests;

        public bool IsRunning
        {
            get { return listener != null; }
        }

        /// <summary>
        /// Listens on http://+:port/, or on http://localhost:port/ where that is refused.
        /// </summary>
        public void Start(ServiceSettings settings, ServiceContainer services)
        {
            port = settings.ServerPort;
            HttpListener http = new HttpListener();
            http.Prefixes.Add("http://+:" + port + "/");
            try
            {
                http.Start();
            }
            catch (Win32Exception)
            {
                http = new HttpListener();
                http.Prefixes.Add("http://localhost:" + port + "/");
                http.Start();
            }
            startTime = DateTime.Now;
            requests = 0;
            listener = http;
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start(http);
        }

        public void Stop()
        {
            HttpListener http = listener;
            listener = null;
            if (http != null)
                http.Close();
        }

        private void Serve(object state)
        {
            HttpListener http = (HttpListener)state;
            while (http.IsListening)
            {
                try
                {
                    HttpListenerResponse response = http.GetContext().Response;
                    byte[] page = Encoding.UTF8.GetBytes(StatusPage(Interlocked.Increment(ref requests)));
                    response.ContentType = "text/html; charset=utf-8";
                    response.ContentLength64 = page.Length;
                    response.OutputStream.Write(page, 0, page.Length);
                    response.Close();
                }
                catch (Exception)
                {
                    // The listener was stopped, or the client went away.
                }
            }
        }

        private string StatusPage(int number)
        {
            int refresh = Plugin.ServerMonitorPlugin.ServerMonitorPlugin.RefreshPeriod;
            return "<html><head><meta charset=\"utf-8\">"
                + (refresh > 0 ? "<meta http-equiv=\"refresh\" content=\"" + refresh + "\">" : "")
                + "<title>Веб-шлюз</title></head><body><h1>Веб-шлюз сервера данных</h1>"
                + "<p>Работает с " + startTime.ToString("dd.MM.yyyy HH:mm:ss") + ", порт " + port + ".</p>"
                + "<p>Запрос № " + number + ".</p>"
                + "<p>Это заглушка: настоящего веб-шлюза в этой сборке нет.</p></body></html>";
        }
    }
}
