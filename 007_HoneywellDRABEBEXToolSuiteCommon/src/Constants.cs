/*
 * Holds shared string values: image paths for the three tool categories and several key names.
 */
namespace Honeywell.DRABEBEX.ToolSuite.CommonUtility
{
    public static class Constants
    {
        public static readonly string designToolImgUrl = "assets/images/systembuildertool.png";
        /// <summary>
        /// The estimation and configuration categories both point to the same image file.
        /// </summary>
        public static readonly string estimationToolImgUrl = "assets/images/settings.png";
        public static readonly string configurationToolImgUrl = "assets/images/settings.png";
        /// <summary>
        /// These fields are static readonly rather than const, so their values are read at run time
        /// and cannot be used in switch cases or attribute arguments.
        /// </summary>
        public static readonly string ProjectId = "ProjectId";
        public static readonly string ExportInputConfig ="ExportInputConfig";
        public static readonly string CalculationId = "CalculationId";
        /// <summary>
        /// The stored value is longer than the field name, so any lookup uses the full string
        /// "dBLossOverallCalculationConfig".
        /// </summary>
        public static readonly string dblossConfig = "dBLossOverallCalculationConfig";
        public static readonly string vdconfig = "VoltageDropOverallCalculationConfig";
        public static readonly string ExportImportProjectInfo = "ExportImportProjectInfo";

    }
}
