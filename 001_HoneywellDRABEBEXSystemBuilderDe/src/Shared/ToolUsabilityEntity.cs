using System;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared
{
    /// <summary>
    /// Model class to store tool info.
    /// </summary>
    public class ToolUsabilityEntity
    {
        /// <summary>
        /// Name of the project which tool is used for
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Branch Name
        /// </summary>
        public string Branch { get; set; }

        /// <summary>
        /// Customer name
        /// </summary>
        public string Customer { get; set; }

        /// <summary>
        /// Site name
        /// </summary>
        public string Site { get; set; }

        /// <summary>
        /// Building 
        /// </summary>
        public string Building { get; set; }

        /// <summary>
        /// Brand Name
        /// </summary>
        public string Brand { get; set; }	

        /// <summary>
        /// Tool name (EX:Calculate VAD)
        /// </summary>
        public string ToolName { get; set; }

        /// <summary>
        /// Feature name (EX: Xls Export)
        /// </summary>
        public string FeatureName { get; set; }

        /// <summary>
        /// Tool Log date
        /// </summary>
        public DateTime dateUpdated { get; set; }

        /// <summary>
        /// Tool usage mode
        /// </summary>
        public string Mode { get; set; }

        /// <summary>
        /// To return true if this is an offline tool usage event to be logged explicitly for a milestone project opened inside tool
        /// </summary>
        public bool isMilestone { get; set; }
    }
}
