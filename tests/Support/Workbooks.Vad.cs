namespace DRABEBEX.Tests.Support
{
    using ClosedXML.Excel;

    public static partial class Workbooks
    {
        /// <summary>
        /// A VAD selection workbook: white addressable devices, a wall strobe, a ceiling strobe for
        /// 0-10 ft (overridable to 12 ft) and a ceiling strobe for 10-20 ft; a red one that no
        /// white request picks.
        /// </summary>
        public static XLWorkbook Vad(string brand)
        {
            var workbook = new XLWorkbook();
            var sheet = workbook.AddWorksheet("VAD");
            Row(sheet, 1, 1, "Calculator Mode", "VAD");
            Row(sheet, 2, 1, "Brand", brand);
            Row(sheet, 4, 1, "ID", "DeviceName", "Description", "Type", "MountingType", "FlashColor", "MinHeight", "MaxHeight", "Coverage", "OverridenMaxHeight", "SKU");
            Row(sheet, 5, 1, "W1", "Wall Strobe", "wall strobe", "Addressable", "Wall", "White", 0, 0, 5, -1, "SKU-W1");
            Row(sheet, 6, 1, "C1", "Low Ceiling Strobe", "low ceiling", "Addressable", "Ceiling", "White", 0, 10, 4, 12, "SKU-C1");
            Row(sheet, 7, 1, "C2", "High Ceiling Strobe", "high ceiling", "Addressable", "Ceiling", "White", 10, 20, 8, -1, "SKU-C2");
            Row(sheet, 8, 1, "R1", "Red Ceiling Strobe", "red ceiling", "Addressable", "Ceiling", "Red", 0, 20, 4, -1, "SKU-R1");
            return workbook;
        }
    }
}
