// Stand-in for the house-ads server: an HttpListener on 127.0.0.1 at a port of its own, answering
// what houseadnew and vg_banner read, with one blank 300x250 PNG banner. Requests records every
// path and query it was asked, so impressions and clicks can be read back. Not the real server.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class AdServer : IDisposable
{
    static readonly byte[] Banner = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAASwAAAD6CAIAAACUD+2kAAACD0lEQVR42u3TMQ0AAAzDsPIn3cLYDhtCpKTAqUgAJgQTAiYEEwImBBMCJgQTAiYEEwImBBMCJgQTAiYEEwImBBMCJgQTAiYEEwImBBMCJgQTAiYEEwImBBMCJgQTAiYEEwImBBMCJgQTAiYEEwImBBMCJgQTAiYEEwImBBMCJgQTAiYEEwImBBMCJgQTAiYEEwImBBMCJgQTAiYEE4IJAROCCQETggkBE4IJAROCCQETggkBE4IJAROCCQETggkBE4IJAROCCQETggkBE4IJAROCCQETggkBE4IJAROCCQETggkBE4IJAROCCQETggkBE4IJAROCCQETggkBE4IJAROCCQETggkBE4IJAROCCQETggkBE4IJAROCCQETggnBhIAJwYSACcGEgAnBhIAJwYSACcGEgAnBhIAJwYSACcGEgAnBhIAJwYSACcGEgAnBhIAJwYSACcGEgAnBhIAJwYSACcGEgAnBhIAJwYSACcGEgAnBhIAJwYSACcGEgAnBhIAJwYSACcGEgAnBhIAJwYSACcGEgAnBhIAJwYSACcGEYELAhGBCwIRgQsCEYELAhGBCwIRgQsCEYELAhGBCwIRgQsCEYELAhGBCwIRgQsCEYELAhGBCwIRgQsCEYELAhGBCwIRgQsCEYELAhGBCwIRgQsCEYELAhGBCwIRgQsCEYELAhGBCwIRgQsCE8M8AisWsXhavANkAAAAASUVORK5CYII=");

    readonly HttpListener listener = new HttpListener();
    /// <summary>"http://127.0.0.1:port", the server's address.</summary>
    public readonly string Url;
    /// <summary>The page the ad leads to when clicked.</summary>
    public readonly string AdLink;
    public readonly List<string> Requests = new List<string>();

    public AdServer()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port;
        AdLink = Url + "/ad";
        listener.Prefixes.Add(Url + "/");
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
            Answer(context);
        }
    }

    void Answer(HttpListenerContext context)
    {
        Uri url = context.Request.Url;
        var query = context.Request.QueryString;
        lock (Requests) Requests.Add(url.PathAndQuery);
        string text = null;
        byte[] body = null;
        switch (url.AbsolutePath)
        {
            case "/banner.png":
                body = Banner;
                context.Response.ContentType = "image/png";
                break;
            // houseadnew: a name, the click link and the image, separated by "-vg-".
            case "/md.request.php":
                text = "house-vg-" + Url + "/md.click.php?ad=1-vg-" + Url + "/banner.png";
                break;
            case "/md.click.php":
                text = query["givelink"] == "1" ? AdLink : "ok";
                break;
            // vg_banner: the banner document on load, a plain answer to impressions and clicks.
            case "/loadbannerrec.php":
                text = query["load"] == null ? "ok" : "<banner><packed>com.example.advertised</packed><image>" + Url +
                    "/banner.png</image><spotid>1</spotid><adid>1</adid><link>" + AdLink + "</link></banner>";
                break;
            default:
                context.Response.StatusCode = 404;
                text = "not found";
                break;
        }
        body = body ?? Encoding.UTF8.GetBytes(text);
        context.Response.ContentLength64 = body.Length;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    public void Dispose()
    {
        listener.Close();
    }
}
