using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using Xunit;

namespace WPFExcelReport.Tests
{
    public class AB55GZ12Tests
    {
        private Dictionary<string, object> dicParamater = new Dictionary<string, object>
        {
            { "OracleDB", new OracleConnection() },
            { "proxy", new IntexReptServBLClient() },
            { "Company", "ZENVAREL" },
            { "ExcelFile", @"ZENVAREL\ZENVARELPlanningReport.xls" }
        };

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
            DataTable tbResult = Query("20261201", "20261231");

            Assert.Equal(2, tbResult.Rows.Count);
            DataRow dwFirst = tbResult.Rows[0];
            Assert.Equal("W1-123-1", dwFirst["WEAVINGORDER"]);
            Assert.Equal("张三织造", dwFirst["LSNAME1"]);
            Assert.Equal("涤纶长丝", dwFirst["DES"]);
            Assert.Equal("红色", dwFirst["COLOR"]);
            Assert.Equal("ART1-F1-A", dwFirst["ARTICLE"]);
            Assert.Equal("V1-200-1;V1-201-1;", dwFirst["WARPINGORDER"]);
            Assert.Equal(4.5m, dwFirst["WARPQTY"]);
            Assert.Equal(2000m, dwFirst["QTY"]);
            Assert.Equal(1.8m, dwFirst["REQUIREMENT"]);
            DataRow dwSecond = tbResult.Rows[1];
            Assert.Equal("W1-124-2", dwSecond["WEAVINGORDER"]);
            Assert.Equal("", dwSecond["WARPINGORDER"]);
            Assert.Equal(0m, dwSecond["REQUIREMENT"]);
        }

        [Fact]
        public void QueryOfARangeWithoutOrdersIsEmpty()
        {
            Assert.Equal(0, Query("20250101", "20250131").Rows.Count);
        }
    }
}
