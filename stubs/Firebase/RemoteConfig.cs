// Stand-in for Firebase Remote Config (Firebase.RemoteConfig): the published values are read at fetch from a
// local JSON file (an object of key to value) named by the environment variable FIREBASE_REMOTE_CONFIG;
// without it nothing is published. Fetches complete at once; ActivateFetched makes the fetched values
// current; GetValue answers the current value, else the default, else an empty value.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus
    {
        Success,
        Failure,
        Pending
    }

    public enum FetchFailureReason
    {
        Error,
        Throttled
    }

    public static class FirebaseRemoteConfig
    {
        static readonly Dictionary<string, string> defaults = new Dictionary<string, string>();
        static Dictionary<string, string> active = new Dictionary<string, string>();
        static Dictionary<string, string> fetched;

        public static ConfigInfo Info { get; } = new ConfigInfo();

        public static void SetDefaults(IDictionary<string, object> values)
        {
            defaults.Clear();
            foreach (var e in values) defaults[e.Key] = Convert.ToString(e.Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// cacheExpiration is ignored: every call reads the file again and succeeds at once, while
        /// Firebase reuses a fetch younger than that age and may throttle.
        /// </summary>
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            Info.FetchTime = DateTime.Now;
            try
            {
                fetched = Read(Environment.GetEnvironmentVariable("FIREBASE_REMOTE_CONFIG"));
                Info.LastFetchStatus = LastFetchStatus.Success;
                return Task.CompletedTask;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException
                || e is InvalidOperationException)
            {
                Info.LastFetchStatus = LastFetchStatus.Failure;
                Info.LastFetchFailureReason = FetchFailureReason.Error;
                return Task.FromException(new FirebaseException(0, "Remote Config fetch failed: " + e.Message));
            }
        }

        public static bool ActivateFetched()
        {
            if (fetched == null) return false;
            active = fetched;
            fetched = null;
            return true;
        }

        public static ConfigValue GetValue(string key)
        {
            if (active.TryGetValue(key, out string value) || defaults.TryGetValue(key, out value)) return new ConfigValue(value);
            return new ConfigValue("");
        }

        static Dictionary<string, string> Read(string path)
        {
            var values = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(path)) return values;
            using (JsonDocument json = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonProperty p in json.RootElement.EnumerateObject())
                    values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
            }
            return values;
        }
    }

    public sealed class ConfigInfo
    {
        internal ConfigInfo() { }

        public LastFetchStatus LastFetchStatus { get; internal set; } = LastFetchStatus.Pending;

        public FetchFailureReason LastFetchFailureReason { get; internal set; }

        public DateTime FetchTime { get; internal set; }

        /// <summary>
        /// This is fixed at MinValue and the Throttled reason is never set, because this stub never
        /// throttles a fetch as Firebase can.
        /// </summary>
        public DateTime ThrottledEndTime => DateTime.MinValue;
    }

    public struct ConfigValue
    {
        internal ConfigValue(string value) { StringValue = value; }

        public string StringValue { get; }

        public long LongValue => long.Parse(StringValue, CultureInfo.InvariantCulture);
    }
}
