/*
 * Envelope that stores a PersistentObject under the JSON key Entity, beside metadata keys for
 * schema version, document type, entity id, tool name and project id.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase
{
    public class CbPersistentObject<T> : ICbPersistentObject<T> 
        where T : PersistentObject, new()
    {
        /// <summary>
        /// Parsed from the string on each access, so a malformed stored version throws here.
        /// </summary>
        [JsonIgnore]
        public System.Version SchemaVersion => new(SchemaVersionString);

        /// <summary>
        /// Protected yet still serialized through its JsonProperty attribute; new envelopes default
        /// to 1.0.
        /// </summary>
        [JsonProperty(PropertyName = "SchemaVersion")]
        protected virtual string SchemaVersionString { get; set; } = "1.0";

        [JsonProperty(PropertyName = "DocType")]
        public virtual string DocType { get; set; }

        [JsonProperty(PropertyName = "Entity.Id")]
        public virtual string EntityId { get; set; }

        [JsonProperty(PropertyName = "ToolName")]
        public virtual string ToolName { get; set; }

        [JsonProperty(PropertyName = "ProjectId")]
        public virtual string ProjectId { get; set; }

        [JsonProperty(PropertyName = "Entity")]
        public T Entity { get; set; }
    }
}
