// Stand-in for the cross-promotion server. It listens on 127.0.0.1 at the port given on its command
// line and takes requests sent to it as an HTTP proxy (http_proxy=http://127.0.0.1:PORT), so the
// game keeps its own addresses. It answers .../get-campaign/{user}/{bundle}/{platform} from
// campaigns.json, serves the placeholder icon, and counts and prints each
// .../campaigns-promo/{id}/impression and .../click.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

public static class PromoServer
{
    public static void Main(string[] args)
    {
        var campaigns = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "campaigns.json")));
        var counts = new Dictionary<string, int>();
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine($"promo server listening on 127.0.0.1:{args[0]}");
        while (true)
        {
            using var client = listener.AcceptTcpClient();
            using var stream = client.GetStream();
            var reader = new StreamReader(stream, Encoding.ASCII);
            var request = reader.ReadLine()?.Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            if (request == null || request.Length < 2) continue;
            // A proxy request names the whole address; a direct one names only the path.
            var path = new Uri(new Uri("http://promo.example"), request[1]).AbsolutePath.Trim('/').Split('/');
            var (status, type, body) = Answer(path, campaigns, counts);
            var head = $"HTTP/1.1 {status}\r\nContent-Type: {type}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n";
            stream.Write(Encoding.ASCII.GetBytes(head));
            stream.Write(body);
            Console.Out.Flush();
        }
    }

    static (string, string, byte[]) Answer(string[] path, Dictionary<string, JsonElement> campaigns, Dictionary<string, int> counts)
    {
        int at = Array.IndexOf(path, "get-campaign");
        if (at >= 0 && path.Length == at + 4)
        {
            var bundle = path[at + 2];
            Console.WriteLine($"campaign asked for {bundle} by {path[at + 1]} on {path[at + 3]}");
            var json = campaigns.TryGetValue(bundle, out var campaign) ? campaign.GetRawText()
                : JsonSerializer.Serialize(new { status = 0, message = "no campaign for " + bundle });
            return ("200 OK", "application/json", Encoding.UTF8.GetBytes(json));
        }
        at = Array.IndexOf(path, "campaigns-promo");
        if (at >= 0 && path.Length == at + 3 && (path[at + 2] == "impression" || path[at + 2] == "click"))
        {
            var key = $"{path[at + 2]}s for campaign {path[at + 1]}";
            counts[key] = counts.GetValueOrDefault(key) + 1;
            Console.WriteLine($"{key}: {counts[key]}");
            return ("200 OK", "application/json", Encoding.UTF8.GetBytes("{\"status\":1}"));
        }
        if (path.Length > 1 && path[path.Length - 2] == "icons")
            return ("200 OK", "image/png", File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "icon.png")));
        return ("404 Not Found", "text/plain", Encoding.UTF8.GetBytes("not found"));
    }
}
