namespace DRABEBEX.Tests.Support
{
    using ClosedXML.Excel;

    public static partial class Workbooks
    {
        /// <summary>
        /// A battery master-data workbook: one sheet per panel variant ("Panel 2L" with two NACs,
        /// "Panel 8L" with sounder circuits and battery data sharing, "Inspire 10" with a PMB-AUX
        /// panel module and auxiliary devices), each with panel modules, loop cards, loop devices
        /// and a simple-calculation row.
        /// </summary>
        public static XLWorkbook Battery(string brand)
        {
            var workbook = new XLWorkbook();
            BatterySheet(workbook, brand, "Panel 2L", loops: 2, nacs: 2, sounder: "N", dataSharing: "N");
            BatterySheet(workbook, brand, "Panel 8L", loops: 8, nacs: 4, sounder: "Y", dataSharing: "Y");
            var inspire = BatterySheet(workbook, brand, "Inspire 10", loops: 10, nacs: 0, sounder: "N", dataSharing: "N");
            Row(inspire, 12, 1, "Panel Module", "Power", "PMB-AUX", 45, 95, "N");
            Row(inspire, 13, 1, "Auxiliary Device", "Aux", "Door Holder", 0, 30, "N");
            Row(inspire, 14, 1, "Auxiliary Device", "Aux", "Relay Output", 5, 25, "N");
            return workbook;
        }

        private static IXLWorksheet BatterySheet(XLWorkbook workbook, string brand, string panel, int loops, int nacs, string sounder, string dataSharing)
        {
            var sheet = workbook.AddWorksheet(panel);
            // Row 1: mode, type, default battery size, NAC circuits, data sharing, sounder circuit, slots, max module current.
            Row(sheet, 1, 1, "Calculator Mode", "Battery", "", 12, nacs, dataSharing, sounder, 4, 3000);
            // Row 2: brand, derating factor, spare capacity, battery sharing, default alarm current, alarm load limit.
            Row(sheet, 2, 1, "Brand", brand, 1.25, 20, 2, 5, 32);
            // Row 3: panel variant, loops, devices, detectors, max SLC alarm and standby current.
            Row(sheet, 3, 1, "Panel Variant", panel, loops, 159 * loops, 159 * loops, 500, 400);
            Row(sheet, 4, 1, "Hardware Type", "Device Type", "Display Name", "Normal Current (mA)", "Alarm Current (mA)", "DBLoss Data Sharing", "Protocol", "DeviceFamily", "TypeCode", "MaxQuantity");
            Row(sheet, 5, 1, "Panel Module", "Main Board", panel + " Main Board", 180, 350, "N", "", "", "", 1);
            Row(sheet, 6, 1, "Panel Module", "Loop Card", "Loop Card", 30, 60, "N", "", "", "", loops);
            Row(sheet, 7, 1, "Loop Device - Detector", "Detector", "Smoke Detector", 0.3, 0.5, "N", "OPAL", "Notifier", "SMK");
            Row(sheet, 8, 1, "Loop Device - Module", "Module", "Input Module", 0.4, 0.6, "N", "OPAL", "Notifier", "MON");
            Row(sheet, 9, 1, "Loop Device - Intelligent Base", "Base", "Relay Base", 0.2, 0.8, "N", "CLIP", "HBS", "RB");
            Row(sheet, 10, 1, "Loop Device- Sounder/Intelligent Base", "Sounder", "Sounder Base", 0.5, 5, "N", "CLIP", "HBS", "SB");
            Row(sheet, 11, 1, "Simple Calculation", "Simple", "Simple Calculation", 10, 20, "N");
            return sheet;
        }
    }
}
