// A loopback stand-in for the game's receipt check and verification server (WJManagers.checkURL, iosVerificationURL*).
// It answers unpaid ("0") to every receipt; only a test's own call (isPaid) makes it answer paid ("1").
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class ReceiptServer
{
    public static bool isPaid;

    private static HttpListener listener;
    private static int port;

    public static string Url(string path)
    {
        if (listener == null)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }
        return "http://127.0.0.1:" + port + "/" + path;
    }

    private static void Serve()
    {
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            // the check answers which server to use (0 = the test one); the verification whether the receipt is paid
            byte[] body = System.Text.Encoding.UTF8.GetBytes(isPaid && context.Request.Url.AbsolutePath != "/check" ? "1" : "0");
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
