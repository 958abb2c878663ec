/*
 * Read-only document type and id identifying one ancestor document.
 */
namespace Honeywell.DRABEBEX.ToolSuite.DAL
{
    public interface IAncestor
    {
        string DocType { get; }

        string Id { get; }
    }
}
