// Stand-in for the Syncfusion.XlsIO package (not served here): the spreadsheet engine, handing on to ClosedXML.
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// Opens workbooks through ClosedXML; disposing the engine disposes every workbook it opened.
    /// </summary>
    public class ExcelEngine : IDisposable
    {
        private readonly Application application = new Application();

        public IApplication Excel => this.application;

        public void Dispose()
        {
            this.application.Dispose();
        }
    }

    public interface IApplication
    {
        IWorkbooks Workbooks { get; }
    }

    public interface IWorkbooks
    {
        /// <summary>
        /// Reads an xlsx workbook from the stream.
        /// </summary>
        IWorkbook Open(Stream stream);

        /// <summary>
        /// Reads an xlsx workbook from the stream; ClosedXML finds the format itself, so the open type and version are not used.
        /// </summary>
        IWorkbook Open(Stream stream, ExcelOpenType openType, ExcelVersion version);
    }

    public enum ExcelOpenType
    {
        Automatic
    }

    public enum ExcelVersion
    {
        Excel2013
    }

    internal sealed class Application : IApplication, IWorkbooks, IDisposable
    {
        private readonly List<XLWorkbook> opened = new List<XLWorkbook>();

        public IWorkbooks Workbooks => this;

        public IWorkbook Open(Stream stream)
        {
            var workbook = new XLWorkbook(stream);
            this.opened.Add(workbook);
            return new Workbook(workbook);
        }

        public IWorkbook Open(Stream stream, ExcelOpenType openType, ExcelVersion version)
        {
            return this.Open(stream);
        }

        public void Dispose()
        {
            this.opened.ForEach(workbook => workbook.Dispose());
            this.opened.Clear();
        }
    }
}
