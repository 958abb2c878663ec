/*
 * Shared string keys for document fields, the database name and two error messages. The const
 * values are copied into calling assemblies at compile time, while the static readonly ones are
 * read at run time. EntityLastUpdate joins two keys into the nested path Entity.LastUpdate.
 */
namespace Honeywell.DRABEBEX.ToolSuite.DAL;

public static class Constants
{
    public const string DocType = "DocType";

    public const string SchemaVersion = "SchemaVersion";

    public const string Entity = "Entity";

    public const string EntityId = "EntityId";

    public static readonly string Ancestors = "Ancestors";

    public static readonly string DatabaseName = "DrabebexToolsuiteData";

    public static readonly string Id = "Id";

    public static readonly string LastUpdate = "LastUpdate";

    public static readonly string EntityLastUpdate = Entity + "." + LastUpdate;

    public static readonly string ArgumentIsNotAllowed = "Argument is not allowed!";

    public static readonly string CannotConvertTheObject = "Cannot convert the object.";
}
