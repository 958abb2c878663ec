/*
 * Maps the configurator's panel parameter JSON: a list read from "Panel Variants", where each
 * entry has a variant name, a loop-support value stored as a string, and its parameters. Each
 * Parameter describes one input control with its values, section and ordering, and optional
 * ChildParameters that nest recursively, tied to a parent by ParentLabel and ParentValue.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Configurator
{
    [ExcludeFromCodeCoverage]
    public class InputParameters
    {
        [JsonProperty("Panel Variants")]
        public List<InputParams> Inputs { get; set; }
    }

    [ExcludeFromCodeCoverage]
    public class InputParams
    {
        [JsonProperty("Panel Variant Name")]
        public string panel { get; set; }
        [JsonProperty("Loop SUpported")]
        public string loopSupported { get; set; }
        [JsonProperty("Panel Parameters")]
        public List<Parameter> parameters { get; set; }
    }


    public class Parameter
    {
        [JsonProperty("Label")]
        public string Label { get; set; }
        [JsonProperty("IsPrimary")]
        public bool IsPrimary { get; set; }
        [JsonProperty("ParentLabel")]
        public string ParentLabel { get; set; }
        [JsonProperty("ParentValue")]
        public string ParentValue { get; set; }
        [JsonProperty("Values")]
        public List<string> Values { get; set; }
        [JsonProperty("ControlType")]
        public string ControlType { get; set; }
        [JsonProperty("Section")]
        public string Section { get; set; }
        [JsonProperty("SectionOrdering")]
        public int SectionOrdering { get; set; }
        /// <summary>
        /// The bounds are strings, so any numeric comparison needs them parsed first, and an empty
        /// or non-numeric value must be handled at that point.
        /// </summary>
        [JsonProperty("MaxValue")]
        public string MaxValue { get; set; }
        [JsonProperty("MinValue")]
        public string MinValue { get; set; }
        [JsonProperty("HasChild")]
        public bool HasChild { get; set; }
        [JsonProperty("ChildParameters")]
        public List<Parameter> ChildParameters { get; set; }
        [JsonProperty("SelectedValue")]
        public string SelectedValue { get; set; }
    }
}
