// Stand-in for Firebase Realtime Database (Firebase.Database), the game's matchmaking server: one tree of
// values kept in memory for the run (nested Dictionary<string, object>; numbers as long or double).
// Writes complete at once. ValueChanged listeners hear of each change under their path on the frame loop
// (EngineLoop.Post), and once with the current value when they are added.
// With the environment variable FIREBASE_DATABASE naming a JSON file, the tree starts as that file holds it (when
// it exists) and is written back to it when the process ends, so runs one after another meet on one server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.Database
{
    public sealed class FirebaseDatabase
    {
        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();

        FirebaseDatabase() { }

        public DatabaseReference RootReference => new DatabaseReference(new string[0]);

        public DatabaseReference GetReference(string path) => RootReference.Child(path);
    }

    public class Query
    {
        internal readonly string[] Path;
        internal readonly string OrderBy; // child path the children are ordered by; null orders them by key
        internal readonly int Limit;      // LimitToFirst; 0 for none

        internal Query(string[] path, string orderBy, int limit)
        {
            Path = path;
            OrderBy = orderBy;
            Limit = limit;
        }

        public Query OrderByChild(string path) => new Query(Path, path, Limit);

        public Query LimitToFirst(int limit) => new Query(Path, OrderBy, limit);

        public Task<DataSnapshot> GetValueAsync() => Task.FromResult(Tree.Read(this));

        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { Tree.Listen(this, value); }
            remove { Tree.Unlisten(this, value); }
        }
    }

    public sealed class DatabaseReference : Query
    {
        internal DatabaseReference(string[] path) : base(path, null, 0) { }

        public DatabaseReference Child(string path) => new DatabaseReference(Tree.Join(Path, path));

        public Task SetValueAsync(object value)
        {
            Tree.Write(new[] { Path }, new[] { value });
            return Task.CompletedTask;
        }

        // Each key is a path under this reference ('/' between names); its value replaces what is there.
        public Task UpdateChildrenAsync(IDictionary<string, object> update)
        {
            Tree.Write(update.Keys.Select(k => Tree.Join(Path, k)).ToArray(), update.Values.ToArray());
            return Task.CompletedTask;
        }

        public Task RemoveValueAsync() => SetValueAsync(null);
    }

    public static class ServerValue
    {
        // A placeholder that the database replaces with its clock, in milliseconds, when it is written.
        public static object Timestamp => new Dictionary<string, object> { [".sv"] = "timestamp" };
    }

    public sealed class DataSnapshot
    {
        readonly object value;
        readonly List<string> order; // the children in query order; null orders them by key

        internal DataSnapshot(string key, object value, List<string> order = null)
        {
            Key = key;
            this.value = value;
            this.order = order;
        }

        public string Key { get; }

        // A Dictionary<string, object> for an object, else a long, double, string or bool; null if absent.
        public object Value => value;

        public object GetValue(bool useExportFormat) => value;

        public long ChildrenCount => value is Dictionary<string, object> d ? d.Count : 0;

        public IEnumerable<DataSnapshot> Children
        {
            get
            {
                if (!(value is Dictionary<string, object> d)) return new List<DataSnapshot>();
                return (order ?? Tree.ByKey(d.Keys)).Select(k => new DataSnapshot(k, d[k])).ToList();
            }
        }

        public DataSnapshot Child(string path)
        {
            string[] names = Tree.Split(path);
            return new DataSnapshot(names.Length > 0 ? names[names.Length - 1] : Key, Tree.At(value, names));
        }
    }

    public sealed class DatabaseError
    {
        DatabaseError() { }

        public string Message { get; }
    }

    public sealed class ValueChangedEventArgs : EventArgs
    {
        internal ValueChangedEventArgs(DataSnapshot snapshot) { Snapshot = snapshot; }

        public DataSnapshot Snapshot { get; }

        public DatabaseError DatabaseError => null;
    }

    public sealed class ChildChangedEventArgs : EventArgs
    {
        ChildChangedEventArgs() { }

        public DataSnapshot Snapshot { get; }

        public DatabaseError DatabaseError => null;
    }

    // The tree and its listeners.
    static class Tree
    {
        sealed class Listener
        {
            public Query Query;
            public EventHandler<ValueChangedEventArgs> Handler;
        }

        static readonly object gate = new object();
        static readonly string file = Environment.GetEnvironmentVariable("FIREBASE_DATABASE");
        static object root = Load();
        static readonly List<Listener> listeners = new List<Listener>();

        // The tree kept in the file, written back there when the process ends.
        static object Load()
        {
            if (string.IsNullOrEmpty(file)) return null;
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { lock (gate) File.WriteAllText(file, JsonSerializer.Serialize(root)); };
            if (!File.Exists(file)) return null;
            using (JsonDocument json = JsonDocument.Parse(File.ReadAllText(file))) return Normalize(FromJson(json.RootElement));
        }

        static object FromJson(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    return e.EnumerateObject().ToDictionary(p => p.Name, p => FromJson(p.Value));
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    return e.TryGetInt64(out long n) ? n : (object)e.GetDouble();
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return e.GetBoolean();
                default:
                    return null;
            }
        }

        internal static string[] Split(string path) => (path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);

        internal static string[] Join(string[] path, string child) => path.Concat(Split(child)).ToArray();

        internal static object At(object node, string[] path)
        {
            foreach (string name in path)
            {
                if (!(node is Dictionary<string, object> d) || !d.TryGetValue(name, out node)) return null;
            }
            return node;
        }

        internal static DataSnapshot Read(Query query)
        {
            lock (gate)
            {
                string key = query.Path.Length > 0 ? query.Path[query.Path.Length - 1] : null;
                object value = Clone(At(root, query.Path));
                if (!(value is Dictionary<string, object> d) || (query.OrderBy == null && query.Limit == 0))
                    return new DataSnapshot(key, value);

                string[] by = query.OrderBy == null ? null : Split(query.OrderBy);
                List<string> keys = d.Keys.ToList();
                keys.Sort((a, b) =>
                {
                    int c = by == null ? 0 : CompareValues(At(d[a], by), At(d[b], by));
                    return c != 0 ? c : CompareKeys(a, b);
                });
                if (query.Limit > 0 && keys.Count > query.Limit) keys.RemoveRange(query.Limit, keys.Count - query.Limit);
                return new DataSnapshot(key, keys.ToDictionary(k => k, k => d[k]), keys);
            }
        }

        internal static void Write(string[][] paths, object[] values)
        {
            object[] stored = values.Select(Normalize).ToArray();
            lock (gate)
            {
                for (int i = 0; i < paths.Length; i++) root = Put(root, paths[i], 0, stored[i]);
                foreach (Listener l in listeners)
                {
                    if (paths.Any(p => Related(p, l.Query.Path))) Deliver(l);
                }
            }
        }

        internal static void Listen(Query query, EventHandler<ValueChangedEventArgs> handler)
        {
            lock (gate)
            {
                var l = new Listener { Query = query, Handler = handler };
                listeners.Add(l);
                Deliver(l);
            }
        }

        internal static void Unlisten(Query query, EventHandler<ValueChangedEventArgs> handler)
        {
            lock (gate)
            {
                int i = listeners.FindLastIndex(l => l.Handler == handler && l.Query.Path.SequenceEqual(query.Path)
                    && l.Query.OrderBy == query.OrderBy && l.Query.Limit == query.Limit);
                if (i >= 0) listeners.RemoveAt(i);
            }
        }

        internal static List<string> ByKey(IEnumerable<string> keys)
        {
            List<string> list = keys.ToList();
            list.Sort(CompareKeys);
            return list;
        }

        // Hands the listener the value as it is now, on the loop, unless it is removed before then.
        static void Deliver(Listener l)
        {
            DataSnapshot snapshot = Read(l.Query);
            EngineLoop.Post(() =>
            {
                bool live;
                lock (gate) live = listeners.Contains(l);
                if (live) l.Handler(l.Query, new ValueChangedEventArgs(snapshot));
            });
        }

        // Whether one path lies on the other (a change at one is a change at the other).
        static bool Related(string[] a, string[] b)
        {
            for (int i = 0; i < Math.Min(a.Length, b.Length); i++)
            {
                if (a[i] != b[i]) return false;
            }
            return true;
        }

        // Sets the value at path under node and answers the new node; empty objects vanish, as in Firebase.
        static object Put(object node, string[] path, int i, object value)
        {
            if (i == path.Length) return value;
            var d = node as Dictionary<string, object> ?? new Dictionary<string, object>();
            d.TryGetValue(path[i], out object child);
            child = Put(child, path, i + 1, value);
            if (child == null) d.Remove(path[i]);
            else d[path[i]] = child;
            return d.Count > 0 ? d : null;
        }

        // The stored form of a value written by the game.
        static object Normalize(object v)
        {
            switch (v)
            {
                case null:
                    return null;
                case string _:
                case bool _:
                    return v;
                case sbyte _: case byte _: case short _: case ushort _:
                case int _: case uint _: case long _: case ulong _:
                    return Convert.ToInt64(v, CultureInfo.InvariantCulture);
                case float _: case double _: case decimal _:
                    double n = Convert.ToDouble(v, CultureInfo.InvariantCulture);
                    return n == Math.Floor(n) && Math.Abs(n) < 9e15 ? (object)(long)n : n;
                case IDictionary map:
                    if (map.Count == 1 && map.Contains(".sv") && "timestamp".Equals(map[".sv"]))
                        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                    var result = new Dictionary<string, object>();
                    foreach (DictionaryEntry e in map)
                    {
                        object child = Normalize(e.Value);
                        if (child != null) result[e.Key.ToString()] = child;
                    }
                    return result.Count > 0 ? result : null;
                default:
                    throw new ArgumentException("The database can't store a " + v.GetType());
            }
        }

        static object Clone(object v) =>
            v is Dictionary<string, object> d ? d.ToDictionary(e => e.Key, e => Clone(e.Value)) : v;

        // Firebase's key order: keys that are 32-bit integers first, by number, then the rest as strings.
        static int CompareKeys(string a, string b)
        {
            bool ia = IsIntKey(a, out int na), ib = IsIntKey(b, out int nb);
            if (ia && ib) return na.CompareTo(nb);
            if (ia != ib) return ia ? -1 : 1;
            return string.CompareOrdinal(a, b);
        }

        static bool IsIntKey(string key, out int n) =>
            int.TryParse(key, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out n)
            && n.ToString(CultureInfo.InvariantCulture) == key;

        // Firebase's value order for OrderByChild: absent, false, true, numbers, strings, objects.
        static int CompareValues(object a, object b)
        {
            int c = Rank(a).CompareTo(Rank(b));
            if (c != 0) return c;
            if (a is string sa) return string.CompareOrdinal(sa, (string)b);
            if (Rank(a) == 3) return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
            return 0;
        }

        static int Rank(object v) =>
            v == null ? 0 : v is bool f ? (f ? 2 : 1) : v is long || v is double ? 3 : v is string ? 4 : 5;
    }
}
