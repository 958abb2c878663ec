/*
 * Adds a brand name to the fields inherited from UpdateInfo.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class BrandUpdateInfo : UpdateInfo
    {
        public string BrandName { set; get; }
    }
}
