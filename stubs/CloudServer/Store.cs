// Stand-in for outside servers (not served here): the blob store of the data-sheet cloud. Uploaded
// files are kept under DataFolder/blobs with rising version numbers, listed from DataFolder/index.json.
using System.IO.Compression;
using System.Text.Json;
using Microsoft.AspNetCore.Http;

namespace CloudServer
{
    /// <summary>One uploaded file: Kind "db" (brand workbook) or "ds" (device-setting workbook).</summary>
    public class Entry
    {
        public string Kind { get; set; }
        public string BrandName { get; set; }
        public string DbTypeName { get; set; }
        public string ToolVersion { get; set; }
        public int Version { get; set; }
        public DateTime DateUpdated { get; set; }
        public string BlobFileName { get; set; }
        public string Blob { get; set; }
    }

    /// <summary>One v3/DownloadFiles body item (DownloadBrandModel or DowngradeRequestEntity).</summary>
    public record DownloadItem(string BrandName, string DbTypeName, int DataSheetVersion);

    public class Store
    {
        private readonly string folder;
        private readonly string index;
        private readonly List<Entry> entries;
        private readonly object gate = new object();

        public Store(string folder)
        {
            this.folder = folder;
            this.index = Path.Combine(folder, "index.json");
            Directory.CreateDirectory(Path.Combine(folder, "blobs"));
            this.entries = File.Exists(this.index) ? JsonSerializer.Deserialize<List<Entry>>(File.ReadAllText(this.index)) : new List<Entry>();
        }

        public static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        /// <summary>Keeps the file as the next version of (brand, type) for "db" or (type, toolVersion) for "ds".</summary>
        public Entry Add(string kind, string brand, string type, string toolVersion, IFormFile file)
        {
            lock (this.gate)
            {
                int last = this.entries.Where(e => e.Kind == kind && Same(e.BrandName, brand) && Same(e.DbTypeName, type) && (kind == "db" || e.ToolVersion == toolVersion))
                    .Select(e => e.Version).DefaultIfEmpty(0).Max();
                string name = Path.GetFileName(file.FileName);
                var entry = new Entry
                {
                    Kind = kind, BrandName = brand, DbTypeName = type, ToolVersion = toolVersion, Version = last + 1,
                    DateUpdated = DateTime.UtcNow, BlobFileName = name, Blob = (this.entries.Count + 1) + Path.GetExtension(name)
                };
                using (var stream = File.Create(Path.Combine(this.folder, "blobs", entry.Blob)))
                {
                    file.CopyTo(stream);
                }
                this.entries.Add(entry);
                File.WriteAllText(this.index, JsonSerializer.Serialize(this.entries));
                return entry;
            }
        }

        public List<Entry> Find(Func<Entry, bool> match)
        {
            lock (this.gate)
            {
                return this.entries.Where(match).OrderByDescending(e => e.DateUpdated).ToList();
            }
        }

        /// <summary>The highest version of each (brand, type, toolVersion) matched.</summary>
        public List<Entry> Latest(Func<Entry, bool> match) =>
            Find(match).GroupBy(e => (e.Kind, e.BrandName?.ToUpperInvariant(), e.DbTypeName.ToUpperInvariant(), e.ToolVersion))
                .Select(g => g.MaxBy(e => e.Version)).ToList();

        /// <summary>Zips the blobs flat (the callers extract and read every top-level file).</summary>
        public byte[] Zip(IEnumerable<(Entry Entry, string Name)> files)
        {
            using var memory = new MemoryStream();
            using (var zip = new ZipArchive(memory, ZipArchiveMode.Create))
            {
                foreach (var (entry, name) in files)
                {
                    zip.CreateEntryFromFile(Path.Combine(this.folder, "blobs", entry.Blob), name);
                }
            }
            return memory.ToArray();
        }

        /// <summary>Appends a posted body to the JSON array in DataFolder/{name}.json.</summary>
        public int Record(string name, JsonElement body)
        {
            lock (this.gate)
            {
                string path = Path.Combine(this.folder, name + ".json");
                var posts = File.Exists(path) ? JsonSerializer.Deserialize<List<JsonElement>>(File.ReadAllText(path)) : new List<JsonElement>();
                posts.Add(body);
                File.WriteAllText(path, JsonSerializer.Serialize(posts));
                return posts.Count;
            }
        }
    }
}
