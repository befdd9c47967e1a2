// Stand-in for the game's server: GET /t.php answers the date and time, POST /test.php answers the posted
// version as JSON, and NTP on UDP 123 answers the current time.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public sealed class GameServer : IDisposable
{
    readonly HttpListener http = new HttpListener();
    readonly UdpClient ntp;

    public GameServer(string address)
    {
        http.Prefixes.Add("http://" + address + ":80/");
        http.Start();
        ntp = new UdpClient(new IPEndPoint(IPAddress.Parse(address), 123));
        Task.Run(ServeHttp);
        Task.Run(ServeNtp);
    }

    async Task ServeHttp()
    {
        while (http.IsListening)
        {
            HttpListenerContext context;
            try { context = await http.GetContextAsync(); }
            catch (Exception) { return; }
            string body = "";
            if (context.Request.Url.AbsolutePath == "/t.php")
            {
                body = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else if (context.Request.Url.AbsolutePath == "/test.php" && context.Request.HttpMethod == "POST")
            {
                string posted = new StreamReader(context.Request.InputStream).ReadToEnd();
                string version = JsonDocument.Parse(posted).RootElement.GetProperty("version").GetString();
                body = JsonSerializer.Serialize(new { result = "ok", version });
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    async Task ServeNtp()
    {
        while (true)
        {
            UdpReceiveResult request;
            try { request = await ntp.ReceiveAsync(); }
            catch (Exception) { return; }
            var reply = new byte[48];
            reply[0] = 0x1C; // no leap warning, version 3, server mode
            TimeSpan since1900 = DateTime.UtcNow - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            ulong seconds = (ulong)since1900.TotalSeconds;
            ulong fraction = (ulong)((since1900.TotalSeconds - seconds) * 0x100000000L);
            for (int i = 0; i < 4; i++)
            {
                reply[40 + i] = (byte)(seconds >> (24 - 8 * i));
                reply[44 + i] = (byte)(fraction >> (24 - 8 * i));
            }
            await ntp.SendAsync(reply, reply.Length, request.RemoteEndPoint);
        }
    }

    public void Dispose()
    {
        http.Close();
        ntp.Close();
    }
}
