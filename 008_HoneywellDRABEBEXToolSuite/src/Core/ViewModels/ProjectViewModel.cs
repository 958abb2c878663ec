/*
 * Flat project record linking a project to its branch, customer, site and building by id and name,
 * plus an IsSynced flag. Project and branch ids are strings, the others ints. XmlRoot makes
 * XmlSerializer write the record as a ProjectInfo element.
 */
using System.Xml.Serialization;

namespace Honeywell.DRABEBEX.ToolSuite.Core.ViewModels
{
    [XmlRoot("ProjectInfo")]
    public class ProjectViewModel
    {
        public string ProjectId { get; set; }
        public string ProjectName { get; set; }
        public string Description { get; set; }
        public string BranchId { get; set; }
        public string BranchName { get; set; }
        public int CustomerId { get; set; }
        public string CustomerName { get; set; }
        public int SiteId { get; set; }
        public string SiteName { get; set; }
        public string SiteAddress { get; set; }
        public int BuildingId { get; set; }
        public string BuildingName { get; set; }
        public string BuildingAddress { get; set; }
        public bool IsSynced { get; set; }
    }
}
