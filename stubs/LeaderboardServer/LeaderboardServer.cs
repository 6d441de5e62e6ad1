// Stand-in for the game's web server, the one GetLeaderboardWebService, PushStatsWebService and (through
// PELDADOR_DownloadingScreen) AssetBundleDownloader post to: a plain HTTP server on 127.0.0.1 that keeps what is
// posted in memory. Start: dotnet run --project stubs/LeaderboardServer -- <port> [<files folder>]
// Every request is a POST of a JSON object; the last segment of the path names the job (the game's base address
// ends in /LeaderBoard/):
//   addLeaderBoard      {userName, totalKills, totalHeadKills, ...}: keeps the posted stats for that userName (a later
//                       post replaces the earlier one); answers {"status":"ok"}.
//   getTopUserRankings  {gameMode, userName, email, flag}: {"returnData":{"user":{rank, userName, <flag>, the posted
//                       stats}, "userRankings":[{rank, userName, <flag>}...]}}, ranked by the flag, highest first
//                       (ties in the order first posted); an unknown user gets the rank after the last and 0.
//                       "points" and "accuracy" are not posted: points is totalKillPoints, accuracy is
//                       totalShotsHitEnemy * 100 / totalShotsFired (0 with no shot fired).
//   downloadFile        {token, fileName}: the bytes of <files folder>/<fileName>; 404 when there is no such file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public sealed class LeaderboardServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly string folder;
    // userName -> the stats last posted for it, in the order each name was first posted
    readonly List<KeyValuePair<string, JsonObject>> users = new List<KeyValuePair<string, JsonObject>>();

    LeaderboardServer(int port, string folder)
    {
        this.folder = folder;
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(Serve);
    }

    /// <summary>Starts serving on 127.0.0.1:port, downloads from the folder (none when null); Dispose stops it.</summary>
    public static LeaderboardServer Start(int port, string folder)
    {
        return new LeaderboardServer(port, folder);
    }

    public static int Main(string[] args)
    {
        if (args.Length < 1 || !int.TryParse(args[0], out int port))
        {
            Console.Error.WriteLine("usage: LeaderboardServer <port> [<files folder>]");
            return 2;
        }
        using (Start(port, args.Length > 1 ? Path.GetFullPath(args[1]) : null))
        {
            Console.WriteLine("Leaderboard stand-in on http://127.0.0.1:" + port + "/LeaderBoard/ (Ctrl+C stops it)");
            Thread.Sleep(Timeout.Infinite);
        }
        return 0;
    }

    public void Dispose()
    {
        listener.Close();
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) { return; }
            _ = Task.Run(() => Answer(context));
        }
    }

    void Answer(HttpListenerContext context)
    {
        HttpListenerResponse response = context.Response;
        byte[] body;
        try { body = Answer(context.Request, response); }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
            body = Status(response, 500);
        }
        try
        {
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
        catch (Exception e) { Console.WriteLine("error: " + e.Message); } // the client has gone
    }

    byte[] Answer(HttpListenerRequest request, HttpListenerResponse response)
    {
        string job = request.Url.Segments.Last().Trim('/');
        JsonObject query;
        using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            query = JsonNode.Parse(reader.ReadToEnd()) as JsonObject;
        Console.WriteLine(job + " " + query?.ToJsonString());
        if (query == null)
            return Status(response, 400);
        if (job == "addLeaderBoard")
            return Json(response, AddLeaderBoard(query));
        if (job == "getTopUserRankings")
            return Json(response, GetTopUserRankings(query));
        if (job == "downloadFile")
            return DownloadFile(response, (string)query["fileName"]);
        return Status(response, 404);
    }

    JsonObject AddLeaderBoard(JsonObject stats)
    {
        string name = (string)stats["userName"] ?? "";
        lock (users)
        {
            int at = users.FindIndex(u => u.Key == name);
            var entry = new KeyValuePair<string, JsonObject>(name, (JsonObject)stats.DeepClone());
            if (at >= 0) users[at] = entry; else users.Add(entry);
        }
        return new JsonObject { ["status"] = "ok" };
    }

    JsonObject GetTopUserRankings(JsonObject query)
    {
        string name = (string)query["userName"] ?? "";
        string flag = (string)query["flag"] ?? "points";
        var rankings = new JsonArray();
        JsonObject user = null;
        lock (users)
        {
            int rank = 0;
            foreach (KeyValuePair<string, JsonObject> u in users.OrderByDescending(u => Number(Value(u.Value, flag))))
            {
                rank++;
                rankings.Add(new JsonObject { ["rank"] = rank, ["userName"] = u.Key, [flag] = Value(u.Value, flag) });
                if (u.Key == name)
                {
                    user = (JsonObject)u.Value.DeepClone();
                    user["rank"] = rank;
                    user[flag] = Value(u.Value, flag);
                }
            }
            if (user == null)
                user = new JsonObject { ["rank"] = rank + 1, ["userName"] = name, [flag] = 0 };
        }
        return new JsonObject { ["returnData"] = new JsonObject { ["user"] = user, ["userRankings"] = rankings } };
    }

    byte[] DownloadFile(HttpListenerResponse response, string fileName)
    {
        string path = folder == null || fileName == null ? null : Path.Combine(folder, fileName);
        if (path == null || !File.Exists(path))
            return Status(response, 404);
        response.ContentType = "application/octet-stream";
        return File.ReadAllBytes(path);
    }

    /// <summary>The user's value for the flag, as a new node: posted, or worked out for points and accuracy.</summary>
    static JsonNode Value(JsonObject stats, string flag)
    {
        if (flag == "points")
            flag = "totalKillPoints";
        if (flag == "accuracy")
        {
            double fired = Number(stats["totalShotsFired"]);
            return fired == 0 ? 0 : Number(stats["totalShotsHitEnemy"]) * 100 / fired;
        }
        return stats[flag] == null ? 0 : stats[flag].DeepClone();
    }

    static double Number(JsonNode node)
    {
        double d;
        if (node is JsonValue v && (v.TryGetValue(out d) || (v.TryGetValue(out string s) && double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d))))
            return d;
        return 0;
    }

    static byte[] Json(HttpListenerResponse response, JsonObject answer)
    {
        response.ContentType = "application/json; charset=utf-8";
        return Encoding.UTF8.GetBytes(answer.ToJsonString());
    }

    static byte[] Status(HttpListenerResponse response, int status)
    {
        response.StatusCode = status;
        return new byte[0];
    }
}
