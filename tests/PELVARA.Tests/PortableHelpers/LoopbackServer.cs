/*
 * Serves a fixed list of HTTP answers on loopback. Each answer takes one TCP connection, reads one
 * request, records its body and writes the status, body and Date header. After the last answer,
 * the serving task ends and further connections get no reply.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace PELVARA.Tests.PortableHelpers;

/// <summary>
/// A one-connection-per-answer HTTP server on a free loopback port: it answers the requests in
/// order with the given status, body and Date header, and keeps each request's body.
/// </summary>
internal sealed class LoopbackServer : IDisposable
{
    /// <summary>
    /// Port 0 lets the system pick a free port, which Url reads from LocalEndpoint after Start.
    /// </summary>
    private readonly TcpListener _listener = new(IPAddress.Loopback, 0);
    private readonly Task _serving;

    public List<string> RequestBodies { get; } = new();

    public string Url => $"http://127.0.0.1:{((IPEndPoint)_listener.LocalEndpoint).Port}/";

    public LoopbackServer(params (int Status, string Body, DateTimeOffset? Date)[] answers)
    {
        _listener.Start();
        _serving = Task.Run(async () =>
        {
            foreach (var (status, body, date) in answers)
            {
                // Answers are handed out strictly in order, one accepted connection for each.
                using var client = await _listener.AcceptTcpClientAsync();
                using var stream = client.GetStream();
                RequestBodies.Add(await ReadRequestBodyAsync(stream));

                var bytes = Encoding.UTF8.GetBytes(body);
                // "r" formats the date as RFC 1123, the form HTTP Date headers use. Connection:
                // close makes the client open a new connection for the next request.
                var head = $"HTTP/1.1 {status} X\r\nDate: {(date ?? DateTimeOffset.UtcNow):r}\r\nContent-Type: application/json\r\n" +
                           $"Content-Length: {bytes.Length}\r\nConnection: close\r\n\r\n";
                await stream.WriteAsync(Encoding.ASCII.GetBytes(head));
                await stream.WriteAsync(bytes);
            }
        });
    }

    private static async Task<string> ReadRequestBodyAsync(NetworkStream stream)
    {
        var buffer = new List<byte>();
        var one = new byte[1];
        // The headers are read one byte at a time up to the blank line, so no body bytes are taken
        // with them.
        while (!Encoding.ASCII.GetString(buffer.ToArray()).EndsWith("\r\n\r\n"))
        {
            // If the client closes the connection early, reading stops with whatever arrived.
            if (await stream.ReadAsync(one) == 0) break;
            buffer.Add(one[0]);
        }

        var headers = Encoding.ASCII.GetString(buffer.ToArray());
        var lengthLine = headers.Split("\r\n").FirstOrDefault(l => l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase));
        // A request without Content-Length is treated as having an empty body.
        var length = lengthLine == null ? 0 : int.Parse(lengthLine.Split(':')[1].Trim());
        var body = new byte[length];
        var read = 0;
        while (read < length)
            read += await stream.ReadAsync(body.AsMemory(read));
        return Encoding.UTF8.GetString(body);
    }

    public void Dispose()
    {
        // Stopping the listener does not wait for the serving task.
        _listener.Stop();
    }
}
