// Stand-in for the publisher's remote-config server (https://config.example/nordefen/{app}/): serves
// RemoteConfig.json to GETs under /nordefen/ on 127.0.0.1, and stops by itself after its requests or its time.
// The start and the tests point the host at it through the stand-in request's setting (UnityWebRequest.HostsVariable).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public sealed class ConfigServer : IDisposable
{
    private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    private readonly CancellationTokenSource stop;
    private readonly byte[] body;

    public string Url { get; }
    public int Requests { get; private set; }

    private ConfigServer(int maxRequests, float seconds)
    {
        using (Stream s = typeof(ConfigServer).Assembly.GetManifestResourceStream("ConfigServer.RemoteConfig.json"))
        using (var r = new StreamReader(s)) body = Encoding.UTF8.GetBytes(r.ReadToEnd());
        stop = new CancellationTokenSource(TimeSpan.FromSeconds(seconds));
        listener.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        Task.Run(() => Serve(maxRequests));
    }

    public static ConfigServer Start(int maxRequests = 20, float seconds = 60f) => new ConfigServer(maxRequests, seconds);

    private async Task Serve(int maxRequests)
    {
        try
        {
            while (Requests < maxRequests)
            {
                using (TcpClient client = await listener.AcceptTcpClientAsync(stop.Token))
                using (NetworkStream net = client.GetStream())
                {
                    var reader = new StreamReader(net);
                    string line = await reader.ReadLineAsync(stop.Token) ?? "";
                    while (!string.IsNullOrEmpty(await reader.ReadLineAsync(stop.Token))) { }
                    Requests++;
                    bool found = line.StartsWith("GET /nordefen/");
                    byte[] content = found ? body : Encoding.UTF8.GetBytes("not found");
                    string head = $"HTTP/1.1 {(found ? "200 OK" : "404 Not Found")}\r\nContent-Type: application/json\r\nContent-Length: {content.Length}\r\nConnection: close\r\n\r\n";
                    await net.WriteAsync(Encoding.ASCII.GetBytes(head), stop.Token);
                    await net.WriteAsync(content, stop.Token);
                }
            }
        }
        catch (OperationCanceledException) { }
        catch (ObjectDisposedException) { }
        finally { listener.Stop(); }
    }

    public void Dispose() => stop.Cancel();
}
