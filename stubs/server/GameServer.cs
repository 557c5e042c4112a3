// Stand-in for the school's game server: a small HTTP server on 127.0.0.1 that answers the paths
// NetworkManager and StarDataManager post to, with the reply shapes they read. Its accounts come
// from a JSON file; its records are kept in memory.
//   dotnet run --project stubs/server -- PORT ACCOUNTS.json
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public class GameServer
{
    public class Account
    {
        public string loginId { get; set; }
        public string password { get; set; }
        public string uuid { get; set; }
        public string userNo { get; set; }
        public bool isGuest { get; set; }
        /// <summary>The shutdown window, "HH:mm" each; none when they are left out.</summary>
        public string startTime { get; set; }
        public string endTime { get; set; }
    }

    private readonly List<Account> accounts;
    private readonly ConcurrentDictionary<string, ConcurrentBag<int>> clearedStages = new ConcurrentDictionary<string, ConcurrentBag<int>>();
    private readonly ConcurrentDictionary<string, string> starData = new ConcurrentDictionary<string, string>();

    /// <summary>How many requests each path has had, the play-time reports of game/over among them.</summary>
    public readonly ConcurrentDictionary<string, int> Hits = new ConcurrentDictionary<string, int>();

    private GameServer(List<Account> accounts) => this.accounts = accounts;

    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args[1]);
        Console.WriteLine("Game server stand-in on http://127.0.0.1:" + args[0]);
        Thread.Sleep(Timeout.Infinite);
    }

    public static GameServer Start(int port, string accountsFile)
    {
        var server = new GameServer(JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(accountsFile)));
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                _ = Task.Run(() => server.Answer(context));
            }
        });
        return server;
    }

    private void Answer(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;
        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
        Dictionary<string, string> form = body.Split('&', StringSplitOptions.RemoveEmptyEntries)
            .Select(pair => pair.Split('='))
            .ToDictionary(pair => WebUtility.UrlDecode(pair[0]), pair => WebUtility.UrlDecode(pair.Length > 1 ? pair[1] : ""));
        JsonObject reply = Reply(path, form);
        Hits.AddOrUpdate(path, 1, (_, n) => n + 1);
        if (reply == null)
        {
            context.Response.StatusCode = 404;
            reply = new JsonObject { ["status"] = 404, ["error"] = "Not Found: " + path };
        }
        byte[] bytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
        context.Response.ContentType = "application/json; charset=utf-8";
        context.Response.OutputStream.Write(bytes);
        context.Response.Close();
    }

    private JsonObject Reply(string path, Dictionary<string, string> form)
    {
        string Field(string name) => form.TryGetValue(name, out string value) ? value : "";
        switch (path)
        {
            case "/api/game/login":
                Account account = accounts.Find(a => a.loginId == Field("loginId") && a.password == Field("loginPw"));
                if (account == null)
                    return Error(-1, "아이디 또는 비밀번호가 올바르지 않습니다.");
                if (InShutdown(account))
                    return Error(-2, "지금은 게임을 할 수 없는 시간입니다.");
                return new JsonObject { ["code"] = 1, ["data"] = new JsonObject { ["uuid"] = account.uuid } };
            case "/api/game/userInfo":
                Account user = accounts.Find(a => a.uuid == Field("uuid"));
                if (user == null)
                    return Error(-1, "등록되지 않은 사용자입니다.");
                var cleared = new JsonArray(clearedStages.GetOrAdd(user.userNo, _ => new ConcurrentBag<int>()).Distinct()
                    .Select(stage => (JsonNode)new JsonObject { ["progStg"] = stage }).ToArray());
                return new JsonObject
                {
                    ["code"] = 1,
                    ["data"] = new JsonObject { ["userNo"] = user.userNo, ["uuid"] = user.uuid, ["isGuest"] = user.isGuest },
                    ["startTime"] = user.startTime,
                    ["endTime"] = user.endTime,
                    ["DinoDungeonExplorerInfo"] = cleared,
                };
            case "/api/game/prog/save":
                clearedStages.GetOrAdd(Field("userNo"), _ => new ConcurrentBag<int>()).Add(int.Parse(Field("stageNum")));
                return new JsonObject { ["code"] = 1 };
            case "/api/game/over":
                return new JsonObject { ["code"] = 1 };
            case "/api/game/prog/detail/save":
                starData[Field("uuid")] = Field("starData");
                return new JsonObject { ["code"] = 1 };
            case "/api/game/get/prog/detail":
                return new JsonObject { ["code"] = 1, ["data"] = new JsonObject { ["progDetailContent"] = starData.GetValueOrDefault(Field("uuid"), "") } };
            default:
                return null;
        }
    }

    private static JsonObject Error(int code, string error) => new JsonObject { ["code"] = code, ["error"] = error };

    /// <summary>Inside the account's window today; a window whose start is after its end runs overnight.</summary>
    private static bool InShutdown(Account account)
    {
        if (account.startTime == null || account.endTime == null)
            return false;
        TimeSpan now = DateTime.Now.TimeOfDay, start = TimeSpan.Parse(account.startTime), end = TimeSpan.Parse(account.endTime);
        return start <= end ? start <= now && now <= end : now >= start || now <= end;
    }
}
