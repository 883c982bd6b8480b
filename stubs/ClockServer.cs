// Stand-in for the internet's clock that the life countdown reads: a small HTTP server on
// 127.0.0.1, at the port its caller picks, whose every answer carries the Date header.
using System;
using System.Net;
using System.Threading.Tasks;

public class ClockServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    public readonly string url;

    public ClockServer(int port)
    {
        url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            context.Response.Headers["Date"] = DateTime.UtcNow.ToString("r");
            context.Response.Close();
        }
    }

    public void Dispose() { listener.Close(); }
}
