namespace DRABEBEX.Tests.Support
{
    using ClosedXML.Excel;

    public static partial class Workbooks
    {
        /// <summary>
        /// An SBUS workbook, one sheet per panel variant: C1 SBUS count, C2 buffer percentage,
        /// C3 max panels; the device table from row 4 (capacities in percent of the bus).
        /// </summary>
        public static XLWorkbook Sbus(string brand)
        {
            var workbook = new XLWorkbook();
            foreach (var (panel, buffer) in new[] { ("SBUS Panel A", 20), ("SBUS Panel B", 0) })
            {
                var sheet = workbook.AddWorksheet(panel);
                Row(sheet, 1, 1, "Calculator Mode", "SBUS", 2);
                Row(sheet, 2, 1, "Brand", brand, buffer);
                Row(sheet, 3, 1, "Panel Variant", panel, 4);
                Row(sheet, 4, 1, "Device", "Description", "First Device Capacity", "Second Device Capacity", "Third Device Capacity", "Max Quantity", "IsDeviceModule");
                Row(sheet, 5, 1, "ANN-80", "annunciator", 10, 5, 0, 8, false);
                Row(sheet, 6, 1, "RLY-8", "relay module", 8, 4, 2, 16, true);
            }

            return workbook;
        }
    }
}
