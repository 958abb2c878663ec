/*
 * Holds a list of panel type strings; code coverage tools skip this class.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    [ExcludeFromCodeCoverage]
    public class PanelInformationForEstimation
    {
        public List<string> PanelType { get; set; }        
    }
}
