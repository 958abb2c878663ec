/*
 * Plain data holder pairing a document type name with its identifier.
 */
namespace Honeywell.DRABEBEX.ToolSuite.DAL;

public class Ancestor : IAncestor
{
    public string DocType { get; set; }

    public string Id { get; set; }
}
