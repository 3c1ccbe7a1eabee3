// Stand-in for the GameSparks SDK and its backend (GameSparks.Core, GameSparks.Platforms), in
// process: requests are answered from the JSON that the host or a test sets for their key, messages
// are delivered by the host or a test. GSData, GSJson and the HMAC do their real work.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using GameSparks.Core;
using UnityEngine;

namespace GameSparks.Core
{
    public static class GS
    {
        public static Action<bool> GameSparksAvailable;
        public static bool Available { get; private set; }

        /// <summary>The backend's answers: a LogEventRequest's event key, or a request's class name, to JSON.</summary>
        public static Dictionary<string, string> Answers = new Dictionary<string, string>();
        static List<Action> durableQueue = new List<Action>();

        internal static void Connected()
        {
            Available = true;
            Engine.Invoke(GameSparksAvailable, true);
        }

        /// <summary>The SDK's tick: sends the durable requests that waited for the connection.</summary>
        internal static void Tick()
        {
            if (!Available) return;
            List<Action> waiting = durableQueue;
            durableQueue = new List<Action>();
            foreach (Action send in waiting) send();
        }

        internal static void Send(string type, string key, GSData attributes, bool durable, Action<GSData> callback)
        {
            Action send = () =>
            {
                Engine.Write("GameSparks " + type + (key == type ? "" : " " + key) + " " + GSJson.To(attributes.BaseData));
                Answers.TryGetValue(key, out string json);
                // A key with no entry in Answers gets an empty GSData, so HasErrors is false and
                // every getter gives null. The callback runs without any server, unlike the real
                // SDK, which waits for the GameSparks backend's reply.
                Engine.Invoke(callback, new GSData(json == null ? new Dictionary<string, object>() : (IDictionary<string, object>)GSJson.From(json)));
            };
            // Durable requests wait only in memory, until the first Tick after Connected. The real
            // SDK also stores them on the device, so they survive a restart of the app.
            if (durable && !Available) durableQueue.Add(send);
            else send();
        }

        /// <summary>Delivers a message, such as AchievementEarnedMessage, to its Listener.</summary>
        public static void Deliver(string messageType, string json)
        {
            Type type = typeof(GS).Assembly.GetType("GameSparks.Api.Messages." + messageType);
            object message = Activator.CreateInstance(type, new GSData((IDictionary<string, object>)GSJson.From(json)));
            Engine.Invoke((Delegate)type.GetField("Listener").GetValue(null), message);
        }
    }

    public class GSData
    {
        public GSData() : this(new Dictionary<string, object>()) { }
        public GSData(IDictionary<string, object> data) { BaseData = data; }
        public IDictionary<string, object> BaseData { get; }

        object Get(string key) { return BaseData.TryGetValue(key, out object value) ? value : null; }
        public bool ContainsKey(string key) { return BaseData.ContainsKey(key); }
        public string GetString(string key) { return Get(key) as string; }
        public bool? GetBoolean(string key) { return Get(key) as bool?; }
        public long? GetLong(string key) { return Get(key) is IConvertible n && !(n is string) && !(n is bool) ? Convert.ToInt64(n) : (long?)null; }
        public int? GetInt(string key) { return (int?)GetLong(key); }
        public float? GetFloat(string key) { return Get(key) is IConvertible n && !(n is string) && !(n is bool) ? Convert.ToSingle(n) : (float?)null; }
        public GSData GetGSData(string key) { return Get(key) is IDictionary<string, object> d ? new GSData(d) : null; }

        public List<GSData> GetGSDataList(string key)
        {
            return Get(key) is List<object> list ? list.ConvertAll(o => new GSData((IDictionary<string, object>)o)) : null;
        }

        public List<string> GetStringList(string key) { return Get(key) is List<object> list ? list.ConvertAll(o => o as string) : null; }
    }

    /// <summary>JSON to objects (dictionaries, lists, longs, doubles, strings, bools) and back.</summary>
    public static class GSJson
    {
        public static object From(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
        }

        public static string To(object value) { return JsonSerializer.Serialize(value); }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> map = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) map[p.Name] = Convert(p.Value);
                    return map;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
                    return list;
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }

    public static class GameSparksUtil
    {
        /// <summary>HMAC-SHA256 of the string under the secret, in base64.</summary>
        public static string MakeHmac(string stringToHmac, string secret)
        {
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
                return System.Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(stringToHmac)));
        }
    }

    public class GameSparksSettings
    {
        public static bool PreviewBuild;
    }

    public interface IGameSparksTimer
    {
        void Initialize(int interval, Action callback);
        void Trigger();
    }

    public interface IGameSparksWebSocket
    {
        void Open();
    }
}

namespace GameSparks.Platforms
{
    public interface IControlledTimer
    {
        void Update(long ticks);
    }

    /// <summary>Calls back once its interval has passed, in the ticks its TimerController hands on.</summary>
    public class GameSparksTimer : IGameSparksTimer, IControlledTimer
    {
        long interval, elapsed;
        Action callback;

        public void Initialize(int interval, Action callback)
        {
            this.interval = interval * TimeSpan.TicksPerMillisecond;
            this.callback = callback;
        }

        public void Trigger() { callback(); }

        public void Update(long ticks)
        {
            elapsed += ticks;
            if (elapsed < interval) return;
            elapsed = 0;
            Trigger();
        }
    }

    /// <summary>Reports itself opened; the backend is in process.</summary>
    public class GameSparksWebSocket : IGameSparksWebSocket
    {
        Action opened;
        public void Initialize(string url, Action<string> messageReceived, Action closed, Action opened, Action<string> error) { this.opened = opened; }
        /// <summary>
        /// Open calls opened at once and never connects to the url, unlike the real GameSparks
        /// socket, which reports opened only after the connection is made.
        /// </summary>
        public void Open() { opened(); }
    }

    /// <summary>Brings the SDK up through the platform: timer, socket, signed connection, then available.</summary>
    public abstract class PlatformBase : MonoBehaviour
    {
        const string ApiSecret = "stand-in-secret";
        readonly TimerController timers = new TimerController();
        IGameSparksTimer timer;

        public abstract IGameSparksTimer GetTimer();
        public abstract string MakeHmac(string stringToHmac, string secret);
        public abstract IGameSparksWebSocket GetSocket(string url, Action<string> messageReceived, Action closed, Action opened, Action<string> error);

        void Start()
        {
            timers.Initialize();
            timer = GetTimer();
            timer.Initialize(100, GS.Tick);
            timers.AddTimer((IControlledTimer)timer);
            GetSocket("wss://localhost/gamesparks", Debug.Log, null, Opened, Debug.Log).Open();
        }

        void Opened()
        {
            Debug.Log("GameSparks connected, signed " + MakeHmac(Guid.NewGuid().ToString(), ApiSecret));
            GS.Connected();
            timer.Trigger();
        }

        void Update() { timers.Update(); }
    }
}
