/*
 * Represents a configurator question with its label, values, control type, visibility, parent
 * label and value, order, section and string bounds, while ChildQuestions nests further questions.
 * Its fields mirror Parameter, adding isVisible and Order and leaving out IsPrimary.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Configurator
{
    public class InputQuestion
    {
        public string Label { get; set; }
        public List<string> Values { get; set; }
        public string ControlType { get; set; }
        public bool isVisible { get; set; }
        public string ParentLabel { get; set; }
        public string ParentValue { get; set; }
        public int Order { get; set; }
        public string Section { get; set; }
        public int SectionOrdering { get; set; }
        public string MaxValue { get; set; }
        public string MinValue { get; set; }
        public bool HasChild { get; set; }
        public string SelectedValue { get; set; }

        public List<InputQuestion> ChildQuestions { get; set; }
    }
}
