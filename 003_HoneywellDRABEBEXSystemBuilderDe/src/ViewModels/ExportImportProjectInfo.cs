/*
 * XML-serializable envelope that carries a project and calculation identifier, a refresh flag and
 * an export input of caller-chosen type T.
 */
using System;
using System.Xml.Serialization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels
{
    [Serializable]
    [XmlRoot("ExportImportProjectInfo")]
    public class ExportImportProjectInfo<T>
    {
        public string ProjectId { get; set; }
        public string CalculationId { get; set; }
        public T ExportInputConfig { get; set; }
        public bool Refresh { get; set; }
    }
}
