/*
 * Names a brand, a database type and a data sheet version as three plain strings.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class DownloadBrandModel
    {
        public string BrandName { set; get; }
        public string DbTypeName { set; get; }
        public string DataSheetVersion { set; get; }
    }
}
