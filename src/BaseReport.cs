/*
 * Base for writing a report into Excel. The columns list names which DataTable columns go to the
 * sheet and in what order, dsSource holds the data, and exAgent does the writing. WriteExcelReport
 * saves the workbook, then shows or prints the saved file depending on PrintType.
 */
using System.Collections.Generic;
using System.Data;
using ExcelX.ExcelLib;

namespace WPFExcelReport
{
    public class BaseReport
    {
        public List<string> columns = new List<string>();
        public DataSet dsSource;
        public string PrintType;
        public ExcelAgent exAgent;

        public BaseReport()
        {
        }

        /// <summary>
        /// The dictionary is ignored, so callers must assign dsSource, PrintType and exAgent
        /// themselves.
        /// </summary>
        public BaseReport(Dictionary<string, object> dicParamater)
        {
        }

        /// <summary>
        /// Writes one sheet row per data row, starting at iStartRow, with one cell per listed
        /// column starting at iStartCol. Both are 1-based, as SetCellValue expects, so a start of
        /// (2, 1) with three columns fills A2:C2 for the first row. The columns parameter hides the
        /// field of the same name.
        /// </summary>
        public void FillInData(List<string> columns, DataTable tbData, int iStartRow, int iStartCol)
        {
            int iRow = iStartRow;
            foreach (DataRow dwData in tbData.Rows)
            {
                for (int i = 0; i < columns.Count; i++)
                {
                    exAgent.SetCellValue(iRow, iStartCol + i, dwData[columns[i]]);
                }
                iRow++;
            }
        }

        /// <summary>
        /// fileType is not used here, and any PrintType other than the two checked only saves the
        /// file.
        /// </summary>
        public virtual void WriteExcelReport(string fileType)
        {
            exAgent.Save();
            if (PrintType == "OpenExcel")
            {
                exAgent._app.Show(exAgent.strReportFile);
            }
            if (PrintType == "DirectPrint")
            {
                exAgent._app.PrintOut(exAgent.strReportFile);
            }
        }
    }
}
