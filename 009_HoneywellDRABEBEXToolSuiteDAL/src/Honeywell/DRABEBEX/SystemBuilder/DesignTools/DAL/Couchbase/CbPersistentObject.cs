/*
 * Envelope for storing an entity as JSON. Newtonsoft writes a schema version string, the document
 * type, the entity id and the entity itself under fixed property names.
 */
using System;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Honeywell.DRABEBEX.ToolSuite.DAL;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase
{
    public class CbPersistentObject<T> : ICbPersistentObject<T> where T : PersistentObject, new()
    {
        [JsonProperty(PropertyName = "SchemaVersion")]
        protected virtual string SchemaVersionString { get; set; } = "1.0";

        [JsonIgnore]
        public Version SchemaVersion => new Version(this.SchemaVersionString);


        [JsonProperty(PropertyName = "DocType")]
        public virtual string DocType { get; set; }

        [JsonProperty(PropertyName = "EntityId")]
        public virtual string EntityId { get; set; }

        [JsonProperty(PropertyName = "Entity")]
        public T Entity { get; set; }
    }
}
