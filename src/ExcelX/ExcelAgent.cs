/*
 * Builds .xls reports with NPOI. Open loads a template workbook, CreateNewSheet keeps one sheet as
 * the report and sets the output path, SetCellValue fills cells, and Save writes the file. Calls
 * must come in that order, since each step relies on state set by the one before.
 */
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ExcelX.ExcelLib
{
    public class ExcelAgent
    {
        public ExcelApplication _app = new ExcelApplication();
        /// <summary>
        /// CreateNewSheet cuts this many characters off the end of the template path; it starts
        /// empty.
        /// </summary>
        public string strExcelFile = "";
        public string strReportFile;
        private string strTemplatePath;
        private HSSFWorkbook wbReport;
        private ISheet sheet;

        public void Open(string strPath)
        {
            strTemplatePath = strPath;
            using (FileStream fs = File.OpenRead(strPath))
            {
                wbReport = new HSSFWorkbook(fs);
            }
        }

        public void CreateNewSheet(string strFileName, string strTemplate, string strSheetName, string strArg1, string strArg2)
        {
            // Replaces the template's file part with strFileName, so "C:\t\a.xls" with
            // strExcelFile "a.xls" and strFileName "b.xls" gives "C:\t\b.xls". With strExcelFile
            // empty, strFileName is simply appended.
            strReportFile = strTemplatePath.Substring(0, strTemplatePath.Length - strExcelFile.Length) + strFileName;
            sheet = wbReport.CloneSheet(wbReport.GetSheetIndex(strTemplate));
            // The clone is added last, so removing index 0 repeatedly leaves only the clone, at
            // index 0.
            while (wbReport.NumberOfSheets > 1)
            {
                wbReport.RemoveSheetAt(0);
            }
            wbReport.SetSheetName(0, strSheetName);
        }

        /// <summary>
        /// Takes a 1-based row and column and creates them if missing. Values of the four listed
        /// numeric types are stored as doubles and anything else as text, so a null value throws.
        /// </summary>
        public void SetCellValue(int iRow, int iCol, object value)
        {
            IRow row = sheet.GetRow(iRow - 1) ?? sheet.CreateRow(iRow - 1);
            ICell cell = row.GetCell(iCol - 1) ?? row.CreateCell(iCol - 1);
            if (value is decimal || value is double || value is int || value is long)
            {
                cell.SetCellValue(System.Convert.ToDouble(value));
            }
            else
            {
                cell.SetCellValue(value.ToString());
            }
        }

        public void Save()
        {
            // The output folder is created first, and File.Create overwrites an existing report.
            Directory.CreateDirectory(Path.GetDirectoryName(strReportFile));
            using (FileStream fs = File.Create(strReportFile))
            {
                wbReport.Write(fs);
            }
        }
    }
}
