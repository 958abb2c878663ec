// Stand-in for the Couchbase.Lite package (not served here): an embedded document database that
// keeps each document as a JSON file under DatabaseConfiguration.Directory/<name>, so the data
// survives reopening. Only the members the data-access parts call.
using System.Collections;
using Couchbase.Lite.Query;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Couchbase.Lite
{
    /// <summary>
    /// Keeps each document's properties as an indented JSON file, named by its escaped id, in a
    /// folder under the configured directory named after the database, so documents persist across
    /// instances. Collection and Document send their saves, reads and deletes through Database.Read
    /// and Write, which share one lock. While InBatch runs, writes collect in a dictionary that
    /// Read and All check before the files, and they are written out only after the action returns.
    /// Values turns saved data into plain dictionaries, lists and primitives through a JSON round
    /// trip, so a saved document holds a copy of the caller's data.
    /// </summary>
    public sealed class DatabaseConfiguration
    {
        public string Directory { get; set; }
    }

    public sealed class Database : IDisposable
    {
        private readonly object gate = new object();
        private readonly string path;
        private readonly Collection collection;

        // Writes held back while InBatch runs (a null value deletes); they reach the files together.
        private Dictionary<string, Dictionary<string, object>> batch;

        public Database(string name, DatabaseConfiguration configuration)
        {
            this.Name = name;
            this.path = Path.Combine(configuration.Directory, name);
            System.IO.Directory.CreateDirectory(this.path);
            this.collection = new Collection(this);
        }

        internal string Name { get; }

        public Collection GetDefaultCollection() => this.collection;

        public void Save(MutableDocument document) => this.collection.Save(document);

        /// <summary>
        /// Runs the action and writes its changes only when it completes; if it throws, none are kept.
        /// </summary>
        public void InBatch(Action action)
        {
            lock (this.gate)
            {
                if (this.batch != null)
                {
                    action();
                    return;
                }

                this.batch = new Dictionary<string, Dictionary<string, object>>();
                try
                {
                    action();
                    var pending = this.batch;
                    this.batch = null;
                    foreach (var (id, properties) in pending)
                    {
                        this.Write(id, properties);
                    }
                }
                finally
                {
                    this.batch = null;
                }
            }
        }

        /// <summary>
        /// Nothing is held open: every write has already gone to its file.
        /// </summary>
        public void Dispose()
        {
        }

        internal Dictionary<string, object> Read(string id)
        {
            lock (this.gate)
            {
                if (this.batch != null && this.batch.TryGetValue(id, out var pending))
                {
                    return pending;
                }

                var file = this.FileOf(id);
                return File.Exists(file) ? (Dictionary<string, object>)Values.Parse(File.ReadAllText(file)) : null;
            }
        }

        internal void Write(string id, Dictionary<string, object> properties)
        {
            lock (this.gate)
            {
                if (this.batch != null)
                {
                    this.batch[id] = properties;
                }
                else if (properties == null)
                {
                    File.Delete(this.FileOf(id));
                }
                else
                {
                    File.WriteAllText(this.FileOf(id), JsonConvert.SerializeObject(properties, Formatting.Indented));
                }
            }
        }

        internal List<(string Id, Dictionary<string, object> Properties)> All()
        {
            lock (this.gate)
            {
                var ids = System.IO.Directory.GetFiles(this.path, "*.json")
                    .Select(file => Uri.UnescapeDataString(Path.GetFileNameWithoutExtension(file)))
                    .Union(this.batch?.Keys ?? Enumerable.Empty<string>());
                return ids.Select(id => (id, this.Read(id))).Where(doc => doc.Item2 != null).ToList();
            }
        }

        private string FileOf(string id) => Path.Combine(this.path, Uri.EscapeDataString(id) + ".json");
    }

    public sealed class Collection
    {
        private readonly Database database;
        private readonly Dictionary<string, IIndex> indexes = new Dictionary<string, IIndex>();

        internal Collection(Database database)
        {
            this.database = database;
        }

        public void Save(MutableDocument document) => this.database.Write(document.Id, Values.Copy(document.Properties));

        /// <summary>
        /// Returns null when no document has this id.
        /// </summary>
        public Document GetDocument(string id)
        {
            var properties = this.database.Read(id);
            return properties == null ? null : new Document(id, properties);
        }

        public void Delete(Document document) => this.database.Write(document.Id, null);

        /// <summary>
        /// Records the index under its name; queries scan the stored documents, so it changes no result.
        /// </summary>
        public void CreateIndex(string name, IIndex index) => this.indexes[name] = index;

        public IList<string> GetIndexes() => this.indexes.Keys.ToList();
    }

    public class Document
    {
        internal Document(string id, Dictionary<string, object> properties)
        {
            this.Id = id;
            this.Properties = properties;
        }

        internal string Id { get; }

        internal Dictionary<string, object> Properties { get; }

        public MutableDocument ToMutable() => new MutableDocument(this.Id, this.Properties);

        public Dictionary<string, object> ToDictionary() => Values.Copy(this.Properties);
    }

    public sealed class MutableDocument : Document
    {
        public MutableDocument(IDictionary<string, object> data)
            : this(Guid.NewGuid().ToString(), data)
        {
        }

        public MutableDocument(string id, IDictionary<string, object> data)
            : base(id, Values.Copy(data))
        {
        }
    }

    public sealed class DictionaryObject
    {
        private readonly Dictionary<string, object> values;

        internal DictionaryObject(Dictionary<string, object> values)
        {
            this.values = values;
        }

        public Dictionary<string, object> ToDictionary() => Values.Copy(this.values);
    }

    /// <summary>
    /// An array value; nested objects and arrays come out as DictionaryObject and ArrayObject.
    /// </summary>
    public sealed class ArrayObject : IEnumerable<object>
    {
        private readonly List<object> items;

        internal ArrayObject(List<object> items)
        {
            this.items = items;
        }

        public int Count => this.items.Count;

        public DictionaryObject GetDictionary(int index) => Values.Wrap(this.items[index]) as DictionaryObject;

        public IEnumerator<object> GetEnumerator() => this.items.Select(Values.Wrap).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }

    /// <summary>
    /// Document values are kept plain: Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long,
    /// double, bool or null. Dates are kept as the ISO strings JSON writes for them.
    /// </summary>
    internal static class Values
    {
        internal static object Parse(string json)
        {
            using var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
            return Plain(JToken.ReadFrom(reader));
        }

        internal static Dictionary<string, object> Copy(object data) => (Dictionary<string, object>)Parse(JsonConvert.SerializeObject(data));

        internal static object Wrap(object value) => value switch
        {
            Dictionary<string, object> dictionary => new DictionaryObject(dictionary),
            List<object> list => new ArrayObject(list),
            _ => value,
        };

        /// <summary>
        /// Walks a dotted path such as "Entity.Id" through nested objects; null where a step is missing.
        /// </summary>
        internal static object At(object value, string path)
        {
            foreach (var key in path.Split('.'))
            {
                value = value is Dictionary<string, object> dictionary && dictionary.TryGetValue(key, out var next) ? next : null;
            }

            return value;
        }

        internal static int Compare(object a, object b)
        {
            if (a == null || b == null)
            {
                return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            }

            if (a is long or double && b is long or double)
            {
                return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
            }

            if (a.GetType() != b.GetType())
            {
                return string.CompareOrdinal(a.GetType().Name, b.GetType().Name);
            }

            return a is string text ? string.CompareOrdinal(text, (string)b)
                : a is bool flag ? flag.CompareTo((bool)b)
                : string.CompareOrdinal(JsonConvert.SerializeObject(a), JsonConvert.SerializeObject(b));
        }

        private static object Plain(JToken token) => token switch
        {
            JObject obj => obj.Properties().ToDictionary(property => property.Name, property => Plain(property.Value)),
            JArray array => array.Select(Plain).ToList(),
            JValue value => value.Value,
            _ => null,
        };
    }
}
