namespace DRABEBEX.Tests.Support
{
    using ClosedXML.Excel;

    public static partial class Workbooks
    {
        /// <summary>
        /// Voltage-drop device settings: the calculator type in B1, "Device Settings" in A2 (B2 blank),
        /// headers in row 3, one row per device setting below.
        /// </summary>
        public static XLWorkbook VoltageDropDeviceSettings()
        {
            var sheet = DeviceSettingsSheet("Voltage Drop", "Device Type/Model", "Candela", "Volume", "Pattern", "Tone", "CurrentDraw", "IsLed1Cap", "IsXenon");
            Row(sheet, 4, 1, "Horn Strobe", 15, "High", "Temporal", "Horn", 0.066, "N", "Y");
            Row(sheet, 5, 1, "Horn Strobe", 75, "Low", "Temporal", "Horn", 0.139, "N", "Y");
            Row(sheet, 6, 1, "Speaker Strobe", 30, "", "3/4", "", 0.094, "Y", "N");
            return (XLWorkbook)sheet.Workbook;
        }

        /// <summary>
        /// dB-loss device settings in the same layout: device type, watts and dB rating.
        /// </summary>
        public static XLWorkbook DBLossDeviceSettings()
        {
            var sheet = DeviceSettingsSheet("dB Loss", "Device Type", "Watts", "Device dB Rating (in dB)");
            Row(sheet, 4, 1, "Speaker", 0.25, 79);
            Row(sheet, 5, 1, "Speaker", 1, 85);
            Row(sheet, 6, 1, "Horn Speaker", 2, 94);
            return (XLWorkbook)sheet.Workbook;
        }

        private static IXLWorksheet DeviceSettingsSheet(string calculator, params object[] headers)
        {
            var sheet = new XLWorkbook().AddWorksheet("Device Settings");
            Row(sheet, 1, 1, "Calculator Mode", calculator);
            sheet.Cell("A2").Value = "Device Settings";
            Row(sheet, 3, 1, headers);
            return sheet;
        }
    }
}
