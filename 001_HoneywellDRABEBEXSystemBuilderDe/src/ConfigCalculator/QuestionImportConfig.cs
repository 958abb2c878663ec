/*
 * Describes one imported configurator question with its label, allowed values, control type,
 * visibility, selected value and step. Questions form a tree, because ChildQuestions nests further
 * questions of the same type, while Parent and ParentValue hold parent references as strings.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.ConfigCalculator
{
    [ExcludeFromCodeCoverage]
    public class QuestionImportConfig
    {
        #region Properties
        public string Label { get; set; }
        public List<string> Values { get; set; }
        public string ControlType { get; set; }
        public bool IsVisible { get; set; }
        public string SelectedValue { get; set; }
        public int Step { get; set; }
        public List<string> Parent { get; set; }
        public bool HasChild { get; set; }
        public string ParentValue { get; set; }
        public List<QuestionImportConfig> ChildQuestions { get; set; }
        #endregion
    }
}
