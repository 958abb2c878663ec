/*
 * Pairs one project's details with its tools grouped by category. Each group carries the category,
 * an image source, a display name, an enable flag and its list of tools.
 */
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.ToolSuite.Core.ViewModels
{
    public class ToolProjectViewModel
    {
        public ProjectViewModel ProjectDetails { get; set; }
        public List<ToolViewModel> ToolsDetails { get; set; }
    }
    public class ToolViewModel
    {
        public Category category { get; set; }
        public string imgSrc { get; set; }
        public string categoryName { get; set; }
        public bool enableCategory { get; set; }
        public List<Tool> Tools { get; set; }
    }
}
