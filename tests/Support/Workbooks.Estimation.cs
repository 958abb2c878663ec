namespace DRABEBEX.Tests.Support
{
    using ClosedXML.Excel;

    public static partial class Workbooks
    {
        /// <summary>
        /// An estimation master-data workbook: one panel sheet (10 loops, 8 voice controllers, 4 loop
        /// cards, 159 points a loop) with a sensor, a module, a horn strobe, a speaker and an annunciator.
        /// </summary>
        public static XLWorkbook Estimation(string brand)
        {
            var workbook = new XLWorkbook();
            var sheet = workbook.AddWorksheet("Estimation");
            Row(sheet, 1, 1, "Calculator Mode", "Estimation", 10);
            Row(sheet, 2, 1, "Brand", brand, 8);
            Row(sheet, 3, 1, "Loop Capacity", 159, 4);
            Row(sheet, 4, 1, "Hardware Type", "No of Address Point Used", "Device Type", "Device Category", "Normal Current (mA)", "Alarm Current (mA)", "NAC Calculation", "Speaker Calculation", "Quantity", "Total Quantity", "Total Current");
            Row(sheet, 5, 1, "Detector", 1, "Smoke Detector", "Sensors", 0.3, 0.5, "N", "N", 0, 0, 0);
            Row(sheet, 6, 1, "Module", 1, "Monitor Module", "Modules", 0.4, 0.6, "N", "N", 0, 0, 0);
            Row(sheet, 7, 1, "Notification", 0, "Horn Strobe", "Horn Strobe", 0, 60, "Y", "N", 0, 0, 0);
            Row(sheet, 8, 1, "Notification", 0, "Ceiling Speaker", "Speaker", 0, 0, "N", "Y", 0, 0, 0);
            Row(sheet, 9, 1, "Annunciator", 0, "LCD Annunciator", "Annunciators", 50, 80, "N", "N", 0, 0, 0);
            return workbook;
        }
    }
}
