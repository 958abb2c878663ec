namespace DRABEBEX.Tests.Support
{
    using ClosedXML.Excel;

    public static partial class Workbooks
    {
        /// <summary>
        /// A configurator workbook, one sheet per panel: B3 panel variant, B4 loop capacity, the
        /// parts table from row 5. Parts match on the "Loops" and annunciator columns (NA matches
        /// anything); a Default YES part is always in; CustomRule YES parts get their quantity from
        /// the brand's rule engine.
        /// </summary>
        public static XLWorkbook Configurator(string brand, params string[] panels)
        {
            var workbook = new XLWorkbook();
            foreach (string panel in panels)
            {
                var sheet = workbook.AddWorksheet(panel);
                Row(sheet, 1, 1, "Calculator Mode", "Configurator");
                Row(sheet, 2, 1, "Brand", brand);
                Row(sheet, 3, 1, "Panel Variant", panel);
                Row(sheet, 4, 1, "Loop Capacity", 159);
                Row(sheet, 5, 1, "Part No", "Description", "Quantity", "Default", "CustomRule", "DependentParts", "Current Drawn", "Data Sheet", "Install Sheet", "Loops", "80 Character Annunciator Quantity");
                Row(sheet, 6, 1, panel, " main panel ", "1", "YES", "NO", "NA", "0.2", "ds-main", "is-main", "NA", "NA");
                Row(sheet, 7, 1, "LEM-100", "loop expander", "1", "NO", "NO", "NA", "0.1", "ds-lem", "is-lem", "2", "NA");
                Row(sheet, 8, 1, "ANN-80", "80 character annunciator", "0", "NO", "YES", "NA", "0.05", "ds-ann", "is-ann", "NA", "NA");
                Row(sheet, 9, 1, "ANN-RLY", "relay annunciator", "0", "NO", "YES", "NA", "0.05", "ds-rly", "is-rly", "NA", "NA");
            }

            return workbook;
        }
    }
}
