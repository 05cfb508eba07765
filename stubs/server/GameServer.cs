// The game server stand-in: keeps world.json in memory and answers the game's actions over HTTP.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    /// <summary>
    /// One handler per action: it does the plainest change of the world that the action means and
    /// answers the changed models. A failed action answers {"error": text}.
    /// </summary>
    public class GameServer
    {
        /// <summary>
        /// Dates in world.json count from this moment, which stands for the time the server starts.
        /// </summary>
        private static readonly DateTime _worldStart = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _basePath;
        private readonly JObject _world;

        public GameServer(string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _basePath = new Uri(prefix).AbsolutePath;
            string file = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "world.json");
            _world = JObject.Parse(File.ReadAllText(file));
            DateTime now = DateTime.UtcNow;
            foreach (JValue date in _world.Descendants().OfType<JValue>().Where(v => v.Type == JTokenType.Date).ToList())
            {
                date.Value = now + ((DateTime)date.Value - _worldStart);
            }
        }

        /// <summary>
        /// A loopback prefix on a port that is free now, e.g. "http://127.0.0.1:5123/".
        /// </summary>
        public static string FreePrefix()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(Serve);
        }

        public void Stop()
        {
            _listener.Close();
        }

        /// <summary>
        /// Requests are answered one after the other, so the handlers never share the world.
        /// </summary>
        private async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                JObject answer;
                try
                {
                    answer = Handle(context.Request.Url.AbsolutePath.Substring(_basePath.Length), Parameters(context.Request));
                }
                catch (Exception e)
                {
                    answer = new JObject { ["error"] = e.Message };
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// The query's parameters, and those of a JSON body.
        /// </summary>
        private static JObject Parameters(HttpListenerRequest request)
        {
            JObject p = new JObject();
            foreach (string name in request.QueryString.AllKeys)
            {
                p[name] = request.QueryString[name];
            }
            string body = new StreamReader(request.InputStream).ReadToEnd();
            if (body.Length > 0)
            {
                p.Merge(JObject.Parse(body));
            }
            return p;
        }

        private JObject Handle(string action, JObject p)
        {
            JToken user = _world["user"];
            JToken town = _world["town"];
            string type = (string)p["type"];
            switch (action)
            {
                case "load":
                    JObject load = Answer("con", "i18n", "user", "town", "map", "group");
                    load["serverTime"] = DateTime.UtcNow;
                    return load;
                case "modifyUserSystem":
                    user["settings"][(string)p["name"]] = (string)p["value"] == "1";
                    return Answer("user");
                case "logout":
                    return new JObject();
                case "sendMessage":
                    ((JArray)_world["messages"]).Add(p);
                    return new JObject();
                case "getDuelOpponent":
                    JToken duel = _world["duel"].DeepClone();
                    duel["opponent"] = Player(duel["opponent"]);
                    return new JObject { ["duel"] = duel };
                case "getBattleInfo":
                    return (JObject)Find(_world["battles"][(string)p["battleID"]], "unknown battle");
                case "startTransport":
                {
                    JToken t = Transport(type, "loading");
                    JToken depot = town["buildings"][type + "Depot"];
                    int amount = Math.Min((int)depot["wares"], (int)town["buildings"][type + "Transport"]["primaryEffect"]);
                    depot["wares"] = (int)depot["wares"] - amount;
                    t["amount"] = amount;
                    t["status"] = "active";
                    t["dtEnd"] = End(t);
                    return Answer("town", "map");
                }
                case "unloadTransport":
                {
                    JToken t = Transport(type, "unloading");
                    int moved = Math.Max(0, Math.Min((int)t["amount"], (int)town["maxWares"][type] - (int)town["wares"][type]));
                    town["wares"][type] = (int)town["wares"][type] + moved;
                    t["amount"] = (int)t["amount"] - moved;
                    if ((int)t["amount"] == 0)
                    {
                        t["status"] = "return";
                        t["dtEnd"] = End(t);
                    }
                    return Answer("town", "map");
                }
                case "finishTransport":
                {
                    JToken t = Transport(type, "active", "return");
                    int coins = (int)p["coins"];
                    if ((int)user["coins"] < coins)
                    {
                        throw new InvalidOperationException("not enough coins");
                    }
                    user["coins"] = (int)user["coins"] - coins;
                    t["status"] = (string)t["status"] == "active" ? "unloading" : "loading";
                    t["dtEnd"] = (string)t["status"] == "unloading" ? DateTime.UtcNow : (DateTime?)null;
                    return Answer("user", "map");
                }
                case "getTransports":
                    return new JObject { ["transports"] = _world["transportReports"] };
                case "trackQuest":
                    user["trackedQuestID"] = (int)p["questID"];
                    return Answer("user");
                case "claimQuestReward":
                {
                    JToken quest = Find(user["quests"].FirstOrDefault(q => (int)q["questID"] == (int)p["questID"] && (bool)q["completed"]), "quest not completed");
                    quest.Remove();
                    JToken reward = _world["con"]["quests"][(string)p["questID"]]["reward"];
                    if ((string)reward["clazz"] == "resource")
                    {
                        town["wares"][(string)reward["type"]] = (int)town["wares"][(string)reward["type"]] + (int)reward["amount"];
                    }
                    else if ((string)reward["type"] == "coins")
                    {
                        user["coins"] = (int)user["coins"] + (int)reward["amount"];
                    }
                    JObject claim = Answer("user", "town");
                    claim["reward"] = reward;
                    return claim;
                }
                case "getProfile":
                    return new JObject { ["profile"] = Player(p["userID"]) };
                case "addFriend":
                case "removeFriend":
                {
                    // A sent request is "confirmed" (it can be cancelled); accepting a pending one makes it "active".
                    JToken player = Player(p["userID"]);
                    string status = (string)player["friendStatus"];
                    player["friendStatus"] = action == "removeFriend" ? "none" : status == "pending" ? "active" : "confirmed";
                    return new JObject { ["user"] = player };
                }
                case "modifyUser":
                    if ((string)p["field"] != "name")
                    {
                        throw new InvalidOperationException("field cannot be changed");
                    }
                    user["name"] = p["value"];
                    return Answer("user");
                case "markAchievementsRead":
                    user["numUnreadAchievements"] = 0;
                    return Answer("user");
                default:
                    return new JObject { ["error"] = "unknown action" };
            }
        }

        private JObject Answer(params string[] keys)
        {
            JObject answer = new JObject();
            foreach (string key in keys)
            {
                answer[key] = _world[key];
            }
            return answer;
        }

        private static JToken Find(JToken token, string error)
        {
            if (token == null)
            {
                throw new InvalidOperationException(error);
            }
            return token;
        }

        private JToken Player(JToken userID)
        {
            return Find(_world["players"][(string)userID], "unknown player");
        }

        private JToken Transport(string type, params string[] statuses)
        {
            JToken t = Find(_world["map"]["transports"][type], "no transport");
            if (!statuses.Contains((string)t["status"]))
            {
                throw new InvalidOperationException("transport is " + t["status"]);
            }
            return t;
        }

        /// <summary>
        /// The end of the trip from now, which takes the duration of the transport's outpost.
        /// </summary>
        private DateTime End(JToken transport)
        {
            return DateTime.UtcNow.AddSeconds((double)_world["con"]["outposts"][(string)transport["outpostID"]]["duration"]);
        }
    }
}
