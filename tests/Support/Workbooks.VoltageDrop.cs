/*
 * Builds in memory a voltage-drop workbook with the same layout as the dB-loss one. Its header row
 * has eight source columns, then seven LED and seven xenon columns, one per candela heading,
 * followed by one power-source row of 22 values.
 */
namespace DRABEBEX.Tests.Support
{
    using ClosedXML.Excel;

    public static partial class Workbooks
    {
        /// <summary>
        /// A voltage-drop master-data workbook: the "Power Supply" sheet with one 24 V power source
        /// and its LED and xenon strobe tables.
        /// </summary>
        public static XLWorkbook VoltageDrop(string brand)
        {
            var workbook = new XLWorkbook();
            var sheet = workbook.AddWorksheet("Power Supply");
            Row(sheet, 1, 1, "Calculator Mode", "Voltage Drop");
            Row(sheet, 2, 1, "Brand", brand);
            Row(sheet, 3, 1, "Power Supply");
            Row(sheet, 4, 1, "Power Source Name", "Power Source Model", "No of circuits", "Wire Class", "Nominal Voltage", "Power Source Max Current(Amp)", "Circuit Current(Amps)", "Minimum Device Voltage(Volts)",
                "LED1Cap 15", "LED1Cap 30", "LED1Cap 75", "LED1Cap 95", "LED1Cap 110", "LED1Cap 135", "LED1Cap 185",
                "Xenon 15", "Xenon 30", "Xenon 75", "Xenon 95", "Xenon 110", "Xenon 135", "Xenon 185");
            // Two circuits of 3 A come to 6 A, within the source's 10 A. Both strobe tables fall
            // as the candela heading rises, from 40 down to 8 and from 30 down to 6.
            Row(sheet, 5, 1, "NAC-10", "NAC-10 CLASS B", 2, "B", 24, 10, 3, 16, 40, 30, 20, 15, 12, 10, 8, 30, 25, 15, 12, 10, 8, 6);
            return workbook;
        }
    }
}
