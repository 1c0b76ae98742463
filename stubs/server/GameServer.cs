/*
 * Stand-in for the game's server, which can't be had here: an HTTP server on 127.0.0.1 at a free
 * port. It answers the scripts' posts by their "select" field: popup (the address of a blank notice
 * image that it serves), coupon_chk, basement_prison and basement_prison_use. The coupons and the
 * dungeon entries come from server.txt beside the program; the coupons that each player used and the
 * entries left are kept in server-state.txt in the data folder (GAME_DATA), read at start and written
 * when a player uses one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public class GameServer
{
    public string url { get; private set; }
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, ulong[]> coupons = new Dictionary<string, ulong[]>();
    readonly HashSet<string> used = new HashSet<string>();
    readonly Dictionary<string, int> entries = new Dictionary<string, int>();
    readonly int allowance;
    readonly string folder = Path.Combine(AppContext.BaseDirectory, "server");
    readonly string state = Path.Combine(UnityEngine.Application.persistentDataPath, "server-state.txt");

    public GameServer()
    {
        foreach (string line in File.ReadAllLines(Path.Combine(folder, "server.txt")))
        {
            string[] word = line.Split(' ');
            if (word[0] == "entries") allowance = int.Parse(word[1]);
            if (word[0] == "coupon") coupons[word[1]] = new[] { ulong.Parse(word[2]), ulong.Parse(word[3]) };
        }
        foreach (string line in File.Exists(state) ? File.ReadAllLines(state) : new string[0])
        {
            string[] word = line.Split('\t');
            if (word[0] == "used") used.Add(word[1] + "\t" + word[2]);
            if (word[0] == "entries") entries[word[1]] = int.Parse(word[2]);
        }
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context = await listener.GetContextAsync();
            byte[] body;
            lock (this) body = Answer(context.Request);
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    byte[] Answer(HttpListenerRequest request)
    {
        if (request.Url.AbsolutePath == "/notice.png") return File.ReadAllBytes(Path.Combine(folder, "notice.png"));
        var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
        string id = form["id"] ?? "";
        int left = entries.TryGetValue(id, out int n) ? n : allowance;
        string answer;
        switch (form["select"])
        {
            case "popup":
                answer = url + "notice.png";
                break;
            case "coupon_chk":
                string code = form["coupon"] ?? "";
                if (!coupons.ContainsKey(code)) answer = "no coupon";
                else if (!used.Add(id + "\t" + code)) answer = "use coupon";
                else answer = "{\"reward\":[" + coupons[code][0] + "," + coupons[code][1] + "]}";
                Keep();
                break;
            case "basement_prison":
                answer = left.ToString();
                break;
            case "basement_prison_use":
                answer = left > 0 ? "go" : "no";
                entries[id] = Math.Max(0, left - 1);
                Keep();
                break;
            default:
                answer = "";
                break;
        }
        return Encoding.UTF8.GetBytes(answer);
    }

    void Keep()
    {
        var lines = used.Select(pair => "used\t" + pair).Concat(entries.Select(pair => "entries\t" + pair.Key + "\t" + pair.Value));
        Directory.CreateDirectory(Path.GetDirectoryName(state));
        File.WriteAllLines(state, lines);
    }
}
