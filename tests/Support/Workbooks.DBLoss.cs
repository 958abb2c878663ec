/*
 * Builds in memory the dB-loss workbook that the brand loader uploads. It holds mode and brand in
 * the first two rows, then a section title, a header row and two amplifier rows.
 */
namespace DRABEBEX.Tests.Support
{
    using ClosedXML.Excel;

    public static partial class Workbooks
    {
        /// <summary>A dB-loss master-data workbook: the "Amplifiers" sheet with two amplifiers.</summary>
        public static XLWorkbook DBLoss(string brand)
        {
            var workbook = new XLWorkbook();
            var sheet = workbook.AddWorksheet("Amplifiers");
            Row(sheet, 1, 1, "Calculator Mode", "dB Loss");
            Row(sheet, 2, 1, "Brand", brand);
            Row(sheet, 3, 1, "Amplifiers");
            Row(sheet, 4, 1, "Amplifier Name", "Amplifier Model", "No of circuits", "Wire Class", "System Voltage", "System Wattage(in Watts)", "Circuit wattage(in Watts)", "Maximum dB Loss(in dB)");
            // In both rows system wattage is circuits times circuit wattage: 2 × 25 = 50 and 4 ×
            // 25 = 100.
            Row(sheet, 5, 1, "AMP-50", "AMP-50 CLASS B", 2, "B", 25, 50, 25, 3);
            Row(sheet, 6, 1, "AMP-100", "AMP-100 CLASS A", 4, "A", 70.7, 100, 25, 1.5);
            return workbook;
        }
    }
}
