// Stand-in for the DeltaDNA analytics SDK: records each event in a queue and writes it as one log line; Upload empties the queue.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DeltaDNA
{
    /// <summary>
    /// Instance is a plain object made on first read, not a GameObject component as in the real
    /// SDK.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        static T instance;
        public static T Instance { get { return instance ?? (instance = new T()); } }
    }

    public class DDNA : Singleton<DDNA>
    {
        // Stand-in only: the recorded events not yet uploaded, each as its JSON line.
        public readonly List<string> StandInQueue = new List<string>();

        public string ClientVersion { get; set; }
        public string UserID { get; private set; }
        public string Platform { get { return Application.platform == RuntimePlatform.Android ? "ANDROID" : "PC_CLIENT"; } }
        public string AndroidRegistrationID { get { return null; } }

        /// <summary>
        /// Keys and URLs are ignored and nothing is sent; the user ID is a fresh GUID if unset.
        /// </summary>
        public void StartSDK(string envKey, string collectURL, string engageURL) { if (UserID == null) UserID = Guid.NewGuid().ToString(); }
        public void SetLoggingLevel(Logger.Level level) { }

        public void RecordEvent<T>(T gameEvent) where T : GameEvent<T>
        {
            // Records the name and the event's own parameters only; the real SDK also stamps user,
            // session and timestamp fields.
            var ev = new Dictionary<string, object> { { "eventName", gameEvent.name }, { "eventParams", gameEvent.AsDictionary() } };
            string line = Newtonsoft.Json.JsonConvert.SerializeObject(ev);
            StandInQueue.Add(line);
            Debug.Log("DDNA event " + line);
        }

        public void Upload() { StandInQueue.Clear(); }

        // No engage server here: answers at once with an empty response.
        public void RequestEngagement(Engagement engagement, Action<Dictionary<string, object>> callback) { callback(new Dictionary<string, object>()); }
    }

    public class Params
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Params AddParam(string key, object value) { values[key] = value; return this; }

        internal Dictionary<string, object> AsDictionary()
        {
            var d = new Dictionary<string, object>();
            foreach (var kv in values) d[kv.Key] = kv.Value is Params ? ((Params)kv.Value).AsDictionary() : kv.Value;
            return d;
        }

        internal List<object> List(string key)
        {
            object o;
            if (!values.TryGetValue(key, out o)) values[key] = o = new List<object>();
            return (List<object>)o;
        }
    }

    public class GameEvent<T> : Params where T : GameEvent<T>
    {
        internal readonly string name;
        public GameEvent(string name) { this.name = name; }
        public new T AddParam(string key, object value) { base.AddParam(key, value); return (T)this; }
    }

    public class GameEvent : GameEvent<GameEvent>
    {
        public GameEvent(string name) : base(name) { }
    }

    public class Product<T> : Params where T : Product<T>
    {
        public T AddItem(string name, string type, int amount)
        {
            List("items").Add(new Dictionary<string, object> { { "item", new Dictionary<string, object> { { "itemName", name }, { "itemType", type }, { "itemAmount", amount } } } });
            return (T)this;
        }

        public T AddVirtualCurrency(string name, string type, int amount)
        {
            List("virtualCurrencies").Add(new Dictionary<string, object> { { "virtualCurrency", new Dictionary<string, object> {
                { "virtualCurrencyName", name }, { "virtualCurrencyType", type }, { "virtualCurrencyAmount", amount } } } });
            return (T)this;
        }

        public T SetRealCurrency(string type, int amount)
        {
            AddParam("realCurrency", new Dictionary<string, object> { { "realCurrencyType", type }, { "realCurrencyAmount", amount } });
            return (T)this;
        }
    }

    public class Product : Product<Product>
    {
        // Amount in the currency's minor units (ISO 4217); 0 and a warning for an unknown code.
        public static int ConvertCurrency(string code, decimal value)
        {
            if (code == null || code.Length != 3 || code.ToUpperInvariant() != code) { Debug.LogWarning("Failed to convert currency " + code); return 0; }
            // Any other uppercase three-letter code counts two minor units, where the real SDK
            // gives 0 for codes outside its table.
            int minor = "BIF CLP DJF GNF ISK JPY KMF KRW PYG RWF UGX VND VUV XAF XOF XPF".Contains(code) ? 0 : "BHD IQD JOD KWD LYD OMR TND".Contains(code) ? 3 : 2;
            return (int)Math.Round(value * (decimal)Math.Pow(10, minor));
        }
    }

    public class Engagement
    {
        public Engagement(string decisionPoint) { }
    }

    public class Logger
    {
        public enum Level { WARNING }
    }

    public static class Settings
    {
        public const string SDK_VERSION = "Unity SDK stand-in";
    }

    public static class ClientInfo
    {
        public static string Locale
        {
            get
            {
                switch (Application.systemLanguage.ToString())
                {
                    case "Spanish": return "es_ZZ";
                    case "French": return "fr_ZZ";
                    case "German": return "de_ZZ";
                    case "Italian": return "it_ZZ";
                    case "Portuguese": return "pt_ZZ";
                    default: return "en_ZZ";
                }
            }
        }
    }
}
