/*
 * xUnit tests of the AB55GZ12 query and report, run against IntexReptServBLClient, which answers
 * from an in-memory SQLite database seeded from intex.sql. Query passes a one-row UI table of
 * start and end dates to BuildGAAUF and returns its AB55GZ12 table. Report writes the December
 * 2026 rows with a given PrintType and returns the report, so tests can inspect the saved file and
 * the ExcelApplication's Shown and Printed lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace WPFExcelReport.Tests
{
    public class AB55GZ12Tests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own client and a
        /// freshly seeded database.
        /// </summary>
        private Dictionary<string, object> dicParamater = new Dictionary<string, object>
        {
            { "OracleDB", new OracleConnection() },
            { "proxy", new IntexReptServBLClient() },
            { "Company", "ZENVAREL" },
            { "ExcelFile", @"ZENVAREL\ZENVARELPlanningReport.xls" }
        };

        /// <summary>
        /// Dates are yyyyMMdd strings such as "20261201". The row is made with NewRow but never
        /// added to tableUI, and BuildGAAUF receives it detached.
        /// </summary>
        private DataTable Query(string strBDATE, string strEDATE)
        {
            AB55GZ12Data m_Data = new AB55GZ12Data();
            m_Data.OracleDB = (OracleConnection)dicParamater["OracleDB"];
            m_Data.proxy = (IntexReptServBLClient)dicParamater["proxy"];
            DataTable tableUI = new DataTable("UIData");
            tableUI.Columns.Add("WBSRTDATE", typeof(string));
            tableUI.Columns.Add("WBENTDATE", typeof(string));
            DataRow dwUI = tableUI.NewRow();
            dwUI["WBSRTDATE"] = strBDATE;
            dwUI["WBENTDATE"] = strEDATE;
            return m_Data.BuildGAAUF(dwUI).Tables["AB55GZ12"];
        }

        [Fact]
        public void QueryReadsOpenWeavingOrdersWithTheirWeftYarns()
        {
            // The test expects three rows for December 2026, in this order. The first order's two
            // warping orders are joined into one string, each followed by a semicolon.
            DataTable tbResult = Query("20261201", "20261231");

            Assert.Equal(3, tbResult.Rows.Count);
            DataRow dwFirst = tbResult.Rows[0];
            Assert.Equal("W1-123-1", dwFirst["WEAVINGORDER"]);
            Assert.Equal("张三织造", dwFirst["LSNAME1"]);
            Assert.Equal("涤纶长丝", dwFirst["DES"]);
            Assert.Equal("红色", dwFirst["COLOR"]);
            Assert.Equal("ART1-F1-A", dwFirst["ARTICLE"]);
            Assert.Equal("V1-200-1;V1-201-1;", dwFirst["WARPINGORDER"]);
            // Numeric columns come back as decimal, so the expected values carry the m suffix.
            Assert.Equal(4.5m, dwFirst["WARPQTY"]);
            Assert.Equal(2000m, dwFirst["QTY"]);
            Assert.Equal(1.8m, dwFirst["REQUIREMENT"]);
            DataRow dwSecond = tbResult.Rows[1];
            Assert.Equal("W1-124-2", dwSecond["WEAVINGORDER"]);
            // An order with no warping orders gets an empty string and a zero requirement rather
            // than null.
            Assert.Equal("", dwSecond["WARPINGORDER"]);
            Assert.Equal(0m, dwSecond["REQUIREMENT"]);
            Assert.Equal("W1-125-1", tbResult.Rows[2]["WEAVINGORDER"]);
        }

        [Fact]
        public void QueryOfARangeWithoutOrdersIsEmpty()
        {
            // A range with no orders yields an empty table, not a missing one.
            Assert.Equal(0, Query("20250101", "20250131").Rows.Count);
        }

        /// <summary>
        /// dsSource gets a merged copy of the query table under the name AB55GZ12, and exAgent
        /// comes from a new AB55GZ12Data built from the same dictionary.
        /// </summary>
        private AB55GZ12Report Report(string PrintType)
        {
            AB55GZ12Report m_rpt = new AB55GZ12Report(dicParamater);
            m_rpt.dsSource = new DataSet();
            m_rpt.dsSource.Merge(Query("20261201", "20261231"));
            m_rpt.PrintType = PrintType;
            m_rpt.exAgent = new AB55GZ12Data(dicParamater).exAgent;
            m_rpt.WriteExcelReport("EXCEL");
            return m_rpt;
        }

        [Fact]
        public void ReportWritesTheRowsIntoACopyOfTheTemplate()
        {
            AB55GZ12Report m_rpt = Report("JustExcel");

            // Month and day are appended unpadded, so year 2026, month 3 and day 5 give "202635".
            string strYMD = DateTime.Now.Year.ToString() + DateTime.Now.Month + DateTime.Now.Day;
            string strFile = @"C:\intex.w\Report\Planning\织造\配纬统计" + strYMD + ".xls";
            Assert.Equal(strFile, m_rpt.exAgent.strReportFile);
            ISheet sheet;
            using (FileStream fs = File.OpenRead(strFile))
            {
                sheet = new HSSFWorkbook(fs).GetSheetAt(0);
            }
            // The header row at index 0 must stay in place, so data starts at sheet row 1.
            Assert.Equal("织造单号", sheet.GetRow(0).GetCell(0).StringCellValue);
            Assert.Equal("剩余量", sheet.GetRow(0).GetCell(11).StringCellValue);
            DataTable tbSource = m_rpt.dsSource.Tables["AB55GZ12"];
            Assert.Equal(3, tbSource.Rows.Count);
            for (int i = 0; i < tbSource.Rows.Count; i++)
            {
                IRow row = sheet.GetRow(i + 1);
                for (int j = 0; j < m_rpt.columns.Count; j++)
                {
                    object value = tbSource.Rows[i][m_rpt.columns[j]];
                    ICell cell = row.GetCell(j);
                    // Decimals are compared through the cell's double, so 4.5m and 4.5 both print
                    // "4.5" and 2000m and 2000 both print "2000". Other values are compared with
                    // the cell's text.
                    Assert.Equal(value.ToString(), value is decimal ? cell.NumericCellValue.ToString() : cell.StringCellValue);
                }
            }
            // No row may follow the last data row.
            Assert.Null(sheet.GetRow(tbSource.Rows.Count + 1));
            // With "JustExcel", neither branch in WriteExcelReport runs, so the file is saved but
            // not shown or printed.
            Assert.Empty(m_rpt.exAgent._app.Shown);
            Assert.Empty(m_rpt.exAgent._app.Printed);
        }

        [Fact]
        public void PreviewShowsTheSavedReport()
        {
            AB55GZ12Report m_rpt = Report("OpenExcel");
            // Exactly one show, of the saved report file, and no print.
            Assert.Equal(new[] { m_rpt.exAgent.strReportFile }, m_rpt.exAgent._app.Shown);
            Assert.Empty(m_rpt.exAgent._app.Printed);
        }

        [Fact]
        public void PrintPrintsTheSavedReport()
        {
            AB55GZ12Report m_rpt = Report("DirectPrint");
            // Exactly one print, of the saved report file, and no show.
            Assert.Equal(new[] { m_rpt.exAgent.strReportFile }, m_rpt.exAgent._app.Printed);
            Assert.Empty(m_rpt.exAgent._app.Shown);
        }
    }
}
