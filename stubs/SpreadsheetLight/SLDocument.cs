// Stand-in for the SpreadsheetLight spreadsheet library, which no package registry here serves:
// the calls the cross-section export makes, handed on to ClosedXML, which writes the .xlsx file.
using ClosedXML.Excel;

namespace Amba.SpreadsheetLight
{
    /// <summary>
    /// A workbook of one worksheet, written cell by cell.
    /// </summary>
    public class SLDocument
    {
        private readonly XLWorkbook workbook = new XLWorkbook();
        private readonly IXLWorksheet sheet;

        public SLDocument()
        {
            sheet = workbook.Worksheets.Add("Sheet1");
        }

        public void SetCellValue(int row, int column, string value) => sheet.Cell(row, column).Value = value;

        public void SetCellValue(int row, int column, double value) => sheet.Cell(row, column).Value = value;

        public void SetCellValue(int row, int column, int value) => sheet.Cell(row, column).Value = value;

        public void SaveAs(string path) => workbook.SaveAs(path);
    }
}
