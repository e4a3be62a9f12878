/*
 * Queries weaving order positions in a date range, together with the yarn records linked to them,
 * and exports the result to Excel. The window keeps the date range in a one-row UI table. A query
 * passes that row to AB55GZ12Data, which reads the matching rows through Connect2Proxy and adds
 * each row's warping orders, warp quantity and supplier name from two more lookups. It then
 * rescales the yarn requirement and returns a DataSet, which the window merges into the shared
 * INTEXDataSet resource and binds to the grid. The report buttons pass that same dataset to
 * AB55GZ12Report, so SetUp, Window_Loaded and a query must all run before a report has rows to
 * write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using ReflectionStudio.Components.UserControls;
using ReflectionStudio.Core;
using ReflectionStudio.Core.Database;
using ReflectionStudio.Core.Events;
using ReflectionStudio.Core.Helpers;
using ExcelX.ExcelLib;

namespace WPFExcelReport
{
    public partial class AB55GZ12 : DocumentBase
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        private Dictionary<string, object> dicParamater;

        /// <summary>
        /// Looked up again on every access; TryFindResource returns null when no resource with that
        /// key exists, and the query and report code both use this dataset.
        /// </summary>
        public INTEXDataSet setUI
        {
            get {return ((INTEXDataSet)this.TryFindResource("iNTEXDataSet")); }
        }

        AB55GZ12Data m_Data;
        AB55GZ12Data m_DataX;
        public DataSet setResult;
        private DataRow dwUI;

        AB55GZ12Report m_rpt;

        /// <summary>
        /// Copied into m_Data before each query; btnRegenerateLastInv_Click sets it only for the
        /// span of one query.
        /// </summary>
        private bool flagRegenerateLastMonthData;
        private ExcelAgent m_exAgent;
        private DataTable tableUI;
        private string LASTINVDATE;
        int ThreadCount = 0;
        /// <summary>
        /// finishedcount is reset at the start of each query, and totalrecord is set to the ABPOS
        /// row count after the merge.
        /// </summary>
        int finishedcount = 0;
        int totalrecord = 0;

        public OracleCommand orlReadCommand = new OracleCommand();
        private DataSet setANINFOR = new DataSet();

        public AB55GZ12()
        {
            InitializeComponent();
            this.Name = "配纬统计";
            this.Title = "配纬统计";
        }
        /// <summary>
        /// The dictionary must hold "OracleDB" and "proxy" of the cast types. A missing key or a
        /// wrong type throws, is only logged, and leaves m_Data null, so a later query fails inside
        /// its own catch block.
        /// </summary>
        public override void SetUp(Dictionary<string, object> dicParamater)
        {
            try
            {
                base.SetUp(dicParamater);
                InitializeComponent();

                this.dicParamater = dicParamater;

                OracleDB = (OracleConnection)dicParamater["OracleDB"];
                proxy = (IntexReptServBLClient)dicParamater["proxy"];
                m_Data = new AB55GZ12Data();
                m_Data.OracleDB = OracleDB;
                m_Data.proxy = this.proxy;


                // Only one row of this table, dwUI, is ever used; Window_Loaded creates it, so
                // this table must exist before that event runs.
                tableUI = new DataTable("UIData");

                tableUI.Columns.Add("WBSRTDATE", typeof(string));
                tableUI.Columns.Add("WBENTDATE", typeof(string));

                // The default range runs from the first day of the current month to its last day,
                // and DaysInMonth supplies 28 to 31.
                txtBYEAR.Text = DateTime.Now.Year.ToString();
                txtBMONTH.Text = m_Data.Right("00" + DateTime.Now.Month.ToString(), 2);
                txtBDAY.Text = "01";

                txtEMONTH.Text = m_Data.Right("00" + DateTime.Now.Month.ToString(), 2);
                txtEYEAR.Text = DateTime.Now.Year.ToString();
                txtEDAY.Text = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month).ToString();

                this.flagRegenerateLastMonthData = false;

            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }


        /// <summary>
        /// Clears the shared dataset, writes the typed-in range into dwUI, runs the whole read
        /// under a busy indicator, and binds the grid to the AB55GZ12 table of the result.
        /// </summary>
        private void btnQuery_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                finishedcount = 0;

                // Merge adds rows, so without this clear the rows from one query would pile up
                // with those of the next.
                setUI.Clear();
                setUI.AcceptChanges();

                string strBYEAR = txtBYEAR.Text;
                string strBMONTH = m_Data.Right("00" + txtBMONTH.Text, 2);
                string strBDAY = m_Data.Right("00" + txtBDAY.Text, 2);

                string strEYEAR = txtEYEAR.Text;
                string strEMONTH = m_Data.Right("00" + txtEMONTH.Text, 2);
                string strEDAY = m_Data.Right("00" + txtEDAY.Text, 2);

                // Year, month and day are joined with no separators. The SQL compares this string
                // with ABPSTARTDAT using inclusive bounds, so it must match that column's stored
                // format.
                string strBDATE = strBYEAR + m_Data.Right("00" + strBMONTH, 2) + m_Data.Right("00" + strBDAY, 2);
                string strEDATE = strEYEAR + m_Data.Right("00" + strEMONTH, 2) + m_Data.Right("00" + strEDAY, 2);

                // dwUI is null until Window_Loaded has run, and in that case this throws and is
                // only logged.
                dwUI["WBSRTDATE"] = strBDATE;
                dwUI["WBENTDATE"] = strEDATE;

                m_Data.flagRegenerateLastMonthData = this.flagRegenerateLastMonthData;

                using (new LongOperation(this, "读取符合条件的记录"))
                {
                setResult = m_Data.BuildGAAUF(dwUI);
                setUI.Merge(setResult);
                // setUI.ABPOS is not filled by this screen's query, which returns only an AB55GZ12
                // table, so this count reflects only what the shared dataset already holds under
                // that name.
                totalrecord = setUI.ABPOS.Rows.Count;

                MasterDg.DataContext = setUI.Tables["AB55GZ12"];
               }
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                dateChooser = (DatePicker)this.FindName("DateChooser");

                // This row must exist before btnQuery_Click writes the date range into it.
                dwUI = tableUI.NewRow();

                if (setUI != null)
                {
                }
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        public void ItemsControls_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {

                ItemsControl itemsControl = sender as ItemsControl;
                var view = System.Windows.Data.CollectionViewSource.GetDefaultView(itemsControl.ItemsSource);

                System.Data.DataRowView drSelected = null;

                if (e.AddedItems.Count > 0)
                {
                    // Only the first added item is taken. If it is not a DataRowView, the cast
                    // yields null, and a sender that is not an ItemsControl throws and is logged.
                    drSelected = e.AddedItems[0] as System.Data.DataRowView;
                }
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void Date_GotFocus(object sender, RoutedEventArgs e)
        {

        }

        private void btnReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string strPrintType = "JustExcel";

                GenerateReport(strPrintType);
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// This handler and btnPrintPreview_Click call GenerateReport without a try/catch, so their
        /// exceptions reach the caller, while btnReport_Click logs them.
        /// </summary>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            string strPrintType = "DirectPrint";

            GenerateReport(strPrintType);
        }

        private void btnPrintPreview_Click(object sender, RoutedEventArgs e)
        {
            string strPrintType = "OpenExcel";

            GenerateReport(strPrintType);
        }

        /// <summary>
        /// PrintType is one of "JustExcel", "DirectPrint" or "OpenExcel", depending on the button,
        /// and is handed to the report unchanged so the base report can decide what to do after
        /// writing.
        /// </summary>
        public void GenerateReport(string PrintType)
        {
            Process[] myproc = Process.GetProcessesByName("EXCEL");

            using (new LongOperation(this, "读取符合条件的记录"))
            {
                // A fresh AB55GZ12Data is built here only for the ExcelAgent its base class
                // creates from dicParamater. The Excel application is hidden, and the same agent
                // is given to the report.
                m_DataX = new AB55GZ12Data(dicParamater);
                m_DataX.exAgent._app.Visible = false;
                m_DataX.OracleDB = OracleDB;
                m_DataX.proxy = proxy;

                m_rpt = new AB55GZ12Report(dicParamater);
                // The report reads the shared dataset directly, so it writes whatever the last
                // query left there, or nothing if no query has run.
                m_rpt.dsSource = setUI;
                m_rpt.PrintType = PrintType;
                m_rpt.exAgent = m_DataX.exAgent;

                m_rpt.WriteExcelReport("EXCEL");
            }
        }

        private void txt_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;
        }
        /// <summary>
        /// btnQuery_Click catches its own exceptions, so the flag is always set back to false after
        /// this one synchronous query.
        /// </summary>
        private void btnRegenerateLastInv_Click(object sender, RoutedEventArgs e)
        {
            this.flagRegenerateLastMonthData = true;
            this.btnQuery_Click(null,null);
            this.flagRegenerateLastMonthData = false;
        }
        private void SUMDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

    }


    /// <summary>
    /// Reads and enriches the rows for the window; each public method returns a DataSet and logs
    /// exceptions instead of throwing.
    /// </summary>
    public class AB55GZ12Data : BaseFunction
    {
        public bool flagRegenerateLastMonthData;
        private ArrayList ListTris = new ArrayList();
        private  string TrisInclude = "";
        private  List<WGSummary> ListWGSummary;
        private DataTable tbAB55GZ12OUTPUT;

        public int ThreadCount;
        public AB55GZ12Data()
        {
        }

        public AB55GZ12Data(Dictionary<string, object> DicGlobalPara)
            : base(DicGlobalPara)
        {
        }

        /// <summary>
        /// Runs the main query, converts the text columns, enriches each row with GetABAUFM and
        /// GetABFOLGE, and rescales REQUIREMENT. The merge into dsAll is the last step in the try
        /// block, so any exception returns an empty DataSet.
        /// </summary>
        public DataSet GetRawData(DataRow dwUI)
        {
            DataSet dsAll = new DataSet();
            DataSet dsTemp = new DataSet();
            DataTable tableTemp = null;

            string chinese;

            string strSTART = dwUI["WBSRTDATE"].ToString().Trim();
            string strEND = dwUI["WBENTDATE"].ToString().Trim();

            try
            {
                OracleCommand cmdRead = OracleDB.CreateCommand();

                // GSCOLOR is outer-joined through the (+) markers, so rows with no colour record
                // are kept with a null COLOR. Ordering by the first four columns, where the first
                // is always empty, in effect sorts by the order key.
                cmdRead.CommandText =
                    "SELECT Distinct ''AS LSNAME1,ABPAUFKRS " +
                    ",ABPAUFLFD,ABPAUFPOS, " +
                    " ABPAUFKRS ||'-'||TO_NUMBER(ABPAUFLFD)||'-'||TO_NUMBER(ABPAUFPOS) AS WEAVINGORDER, " +
                    " ABPSTARTDAT, " +
                    " TRIM(ABPART)||'-'||TRIM(ABPFARBE)||'-'||TRIM(ABPVAR) AS ARTICLE, " +
                    " ABPSOLLMENGE1/100 AS GREIGEQTY,TRUNC(ABPSOLLMENGE1/100/WAKEAFAKTR*1000)AS QTY,0 AS WARPQTY, " +
                    " TRIM(GAART)||'/'||TRIM(GAVAR)||'/'||TRIM(GAFARBE) AS YARN, " +
                    " TRIM(GSGARNBEZ) AS DES,'' WARPINGORDER,GAKG5/100 AS DNQTY, " +
                    " GSCBEZ AS COLOR,GAKG1/100 AS REQUIREMENT,GAKG3/100 AS ALLOCATION,(GAKG5-GAKG6)/100 AS REMAIN " +
                    " FROM INTEX.ABPOS,INTEX.WASTKE,INTEX.LIEFDAT,INTEX.GAAUF,INTEX.GSDAT,INTEX.GSCOLOR  " +
                    "WHERE " +
                    " ABPMANDANT = WAKMANDANT " +
                    " AND ABPART = WAKART " +
                    " AND TRIM(ABPVAR) = TRIM(WAKVAR) " +
                    " AND ABPFARBE = WAKWCOL " +
                    "  " +
                    " AND ABPMANDANT = GAMANDANT " +
                    " AND ABPAUFKRS = GAAUFKRS " +
                    " AND ABPAUFLFD = GAAUFLFD " +
                    " AND ABPAUFPOS = GAAUFPOS " +
                    "  " +
                    " AND GAMANDANT = GSMANDANT " +
                    " AND GAART = GSART " +
                    " AND GAVAR = GSVAR " +
                    "  " +
                    " AND GAMANDANT = GSCMANDANT(+) " +
                    " AND GAART = GSCART(+) " +
                    " AND GAVAR = GSCVAR(+) " +
                    " AND GAFARBE = GSCFARBE(+) " +
                    "  " +
                    " AND  GASA in ('732','733') AND GADISPOKZ = 'B' " +
                    "  AND ABPAUFKRS LIKE 'W%' " +
                    "  AND ABPERLKZ=' ' " +
                    "  AND ABPSTARTDAT >=:STARTDAT AND ABPSTARTDAT<=:ENDDAT" +
                    "  ORDER BY 1,2,3,4";

                // Both bounds are bound as strings, so the range test is a string comparison
                // against ABPSTARTDAT.
                cmdRead.Parameters.Add("STARTDAT", OracleType.NVarChar).Value = strSTART;
                cmdRead.Parameters.Add("ENDDAT", OracleType.NVarChar).Value = strEND;

                dsTemp = Connect2Proxy(cmdRead);
                if (dsTemp.Tables.Count > 0)
                {
                    tableTemp = dsTemp.Tables[0];
                    tableTemp.TableName = "AB55GZ12";

                    SetDefault(tableTemp);

                    foreach (DataRow row in dsTemp.Tables["AB55GZ12"].Rows)
                    {
                        // Turns each character back into a single byte with ISO-8859-1 and decodes
                        // the bytes as GB2312, so that text delivered one byte per character comes
                        // out as Chinese; a DBNull value becomes an empty string first.
                        byte[] temp = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(row["DES"].ToString().Trim());
                        chinese = System.Text.Encoding.GetEncoding("gb2312").GetString(temp);
                        row["DES"] = chinese;

                        temp = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(row["COLOR"].ToString().Trim());
                        chinese = System.Text.Encoding.GetEncoding("gb2312").GetString(temp);
                        row["COLOR"] = chinese;
                    }

                }

                DataSet dsTemp1 = null;

                // The rows are enriched in a separate DataSet and then copied back, replacing the
                // contents of dsTemp's AB55GZ12 table.
                foreach (DataTable tbParent in dsTemp.Tables)
                {
                    dsTemp1 = new DataSet();
                    dsTemp1 = ImportDataTable(dsTemp1, tbParent);

                    DataTable dtAB55GZ12 = dsTemp1.Tables["AB55GZ12"];

                    foreach (DataRow dr in dtAB55GZ12.Rows)
                    {
                        // Both calls change dr in place; dsTemp1 is reassigned each time because
                        // GetABFOLGE may return a different DataSet, while dtAB55GZ12 keeps
                        // pointing at the same table.
                        dsTemp1 = GetABAUFM(dsTemp1, dr);
                        
                        dsTemp1 = GetABFOLGE(dsTemp1, dr);

                    }



                    // The requirement is scaled by the share of warp quantity in QTY; for example,
                    // WARPQTY 200, QTY 400 and REQUIREMENT 50 give 25. A row with no warping
                    // orders gets WARPQTY 0 and therefore a requirement of 0.
                    foreach (DataRow row in dsTemp1.Tables["AB55GZ12"].Rows)
                    {
                        double dblWARPQTY = Convert.ToDouble(row["WARPQTY"].ToString());
                        double dblQTY = Convert.ToDouble(row["QTY"].ToString());

                        double dblREQUIREMENT = Convert.ToDouble(row["REQUIREMENT"].ToString());

                        dblREQUIREMENT = dblWARPQTY / dblQTY * dblREQUIREMENT;

                        row["REQUIREMENT"] = Math.Round(dblREQUIREMENT, 2);
                    }

                    if(dsTemp.Tables.Contains("AB55GZ12"))
                    {
                        // The table is cleared so that the import leaves only the enriched rows,
                        // not the raw rows plus the enriched copies.
                        dsTemp.Tables["AB55GZ12"].Clear();

                    }
                    dsTemp = ImportDataTable(dsTemp, dsTemp1.Tables["AB55GZ12"]);
                }

                dsTemp.AcceptChanges();

                dsAll.Merge(dsTemp);

            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
            return dsAll;
        }

        /// <summary>
        /// Finds the warping orders linked to one weaving order through the ABAVK keys and writes
        /// their list and total quantity into dwABPOS. dsTarget is returned as it was given.
        /// </summary>
        public DataSet GetABAUFM(DataSet dsTarget, DataRow dwABPOS)
        {
            try
            {
                orlReadCommand = OracleDB.CreateCommand();

                orlReadCommand.CommandText =
                    "SELECT distinct ABAAUFKRS||'-'||TO_NUMBER(ABAAUFLFD)||'-'||TO_NUMBER(ABAAUFPOS) AS WARPINGORDER, " +
                    "ABASANZSTK*ABASSTKLG/1000 as WARPQTY " +
                    " FROM ABAUFM,ABPOS " +
                    "WHERE " +
                    " ABAAUFKRS = ABPAUFKRS " +
                    " AND ABAAUFLFD = ABPAUFLFD " +
                    " AND ABAAUFPOS = ABPAUFPOS " +
                    " AND ABAAPOS >'0001' " +
                    " AND ABPAUFART = 'VW' " +
                    "" +
                    " AND  ABAVKAUFKRS = :ABAVKAUFKRS AND ABAVKAUFLFD=:ABAVKAUFLFD " +
                    "AND ABAVKAUFPOS=:ABAVKAUFPOS";

                orlReadCommand.Parameters.Add("ABAVKAUFKRS", OracleType.NVarChar).Value = dwABPOS["ABPAUFKRS"].ToString();
                orlReadCommand.Parameters.Add("ABAVKAUFLFD", OracleType.NVarChar).Value = dwABPOS["ABPAUFLFD"].ToString();
                orlReadCommand.Parameters.Add("ABAVKAUFPOS", OracleType.NVarChar).Value = dwABPOS["ABPAUFPOS"].ToString();

                dsResult = Connect2Proxy(orlReadCommand);

                if (dsResult.Tables.Count > 0)
                {
                    DataTable tbTemp = dsResult.Tables[0];
                    tbTemp.TableName = "ABAUFM";

                    string strWARPINGORDER = "";
                    double dblWARPQTY = 0;

                    // Each order is followed by a semicolon, and the quantities are added up; for
                    // example, rows A-1-1 with 120.5 and A-1-2 with 80 give "A-1-1;A-1-2;" and
                    // 200.5.
                    foreach (DataRow dr in dsResult.Tables["ABAUFM"].Rows)
                    {
                        strWARPINGORDER = strWARPINGORDER + dr["WARPINGORDER"].ToString()+";";
                        dblWARPQTY += Convert.ToDouble(dr["WARPQTY"].ToString());
                    }

                    // This is also written when the query returns zero rows, so the row then holds
                    // an empty list and 0.
                    dwABPOS["WARPINGORDER"] = strWARPINGORDER;
                    dwABPOS["WARPQTY"] = dblWARPQTY;
                }
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }

            return dsTarget;
        }

        /// <summary>
        /// Looks up the supplier names for one order and copies them into dwABPOS's LSNAME1. It
        /// then replaces dsTarget's ABFOLGE table with this order's rows, so after the loop in
        /// GetRawData that table holds only the last order's suppliers.
        /// </summary>
        public DataSet GetABFOLGE(DataSet dsTarget, DataRow dwABPOS)
        {
            string strTableName = "ABFOLGE";

            try
            {
                orlReadCommand = OracleDB.CreateCommand();

                orlReadCommand.CommandText =
                    "SELECT DISTINCT B.LSNAME1 FROM ABFOLGE A,LIEFDAT B " +
                    "WHERE A.ABFMANDANT = B.LSMANDANT AND A.ABFLIEFNR = B.LSLIEFNR " +
                    " AND ABFMANUELKZ = 'N' AND ABFMANDANT = '00' " +
                    " AND ABFAUFKRS = :ABFAUFKRS  " +
                    " AND ABFAUFLFD = :ABFAUFLFD " +
                    " AND ABFAUFPOS = :ABFAUFPOS ";



                orlReadCommand.Parameters.Add("ABFAUFKRS", OracleType.NVarChar).Value = dwABPOS["ABPAUFKRS"].ToString().Trim();
                orlReadCommand.Parameters.Add("ABFAUFLFD", OracleType.NVarChar).Value = dwABPOS["ABPAUFLFD"].ToString().Trim();
                orlReadCommand.Parameters.Add("ABFAUFPOS", OracleType.NVarChar).Value = dwABPOS["ABPAUFPOS"].ToString().Trim();

                dsResult = Connect2Proxy(orlReadCommand);
                if (dsResult.Tables.Count > 0)
                {
                    dsResult.Tables[0].TableName = strTableName;

                    string chinese = "" ;

                    foreach (DataRow dr in dsResult.Tables["ABFOLGE"].Rows)
                    {
                        byte[] temp = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dr["LSNAME1"].ToString().Trim());
                        chinese = System.Text.Encoding.GetEncoding("gb2312").GetString(temp);
                        dr["LSNAME1"] = chinese;
                        // Each result row overwrites the value, so when several suppliers match,
                        // the last row read is the one kept.
                        dwABPOS["LSNAME1"] = dr["LSNAME1"];
                    }

                }

                if (dsResult != null)
                {
                    foreach (DataTable tbTarget in dsResult.Tables)
                    {
                        // The table is cleared before the import so that the rows from earlier
                        // orders do not remain.
                        if (dsTarget.Tables.Contains(strTableName))
                        {
                            dsTarget.Tables[strTableName].Clear();
                        }
                        dsTarget = ImportDataTable(dsTarget, tbTarget);
                    }


                }
                dsTarget.AcceptChanges();
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }

            return dsTarget;
        }

        /// <summary>
        /// Wraps GetRawData between start and done status events. GetRawData logs its own
        /// exceptions, so the done status is raised even when the read fails.
        /// </summary>
        public DataSet BuildGAAUF(DataRow dwUI)
        {
            string strStatus = "查询完成";
            DataSet dsAll = new DataSet();
            DataSet dsTemp = new DataSet();

            try
            {
                EventDispatcher.Instance.RaiseStatus("查询开始", StatusEventType.Start);

                dsTemp = GetRawData(dwUI);
                dsAll.Merge(dsTemp);

                EventDispatcher.Instance.RaiseStatus(strStatus, StatusEventType.Done);

            }
            catch (Exception ex)
            {
                Tracer.Error(ABPOS + ex.StackTrace, ex);
            }
            return dsAll;
        }


        

    }


    /// <summary>
    /// Writes the AB55GZ12 table into a new sheet made from a template in a fixed workbook, then
    /// hands off to the base report for the PrintType step.
    /// </summary>
    public class AB55GZ12Report : BaseReport
    {
        public AB55GZ12Report()
        {
            AssignColumns();
        }

        public AB55GZ12Report(Dictionary<string, object> dicParamater)
            : base(dicParamater)
        {
            // The dictionary indexer throws if "Company" or "ExcelFile" is missing;
            // WriteExcelReport later replaces the file name read here.
            strCompany = dicParamater["Company"].ToString().Trim();
            strExcelFile = dicParamater["ExcelFile"].ToString().Trim();

            AssignColumns();
        }

        /// <summary>
        /// The column names are passed to FillInData in this order, so their order sets the layout
        /// of the sheet.
        /// </summary>
        private void AssignColumns()
        {
            this.columns.Clear();

            this.columns.Add("WEAVINGORDER");
            this.columns.Add("LSNAME1");
            this.columns.Add("ABPSTARTDAT");
            this.columns.Add("ARTICLE");
            this.columns.Add("WARPQTY");
            this.columns.Add("YARN");
            this.columns.Add("COLOR");
            this.columns.Add("WARPINGORDER");
            this.columns.Add("REQUIREMENT");
            this.columns.Add("ALLOCATION");
            this.columns.Add("DNQTY");
            this.columns.Add("REMAIN");
        }

        private string strCompany = "ZENVAREL";
        private string strExcelFile = "";

        public override void WriteExcelReport(string fileType)
        {
            Queue myQ = new Queue();

            string strSheetName = "";
            string strGroupName = "";
            string strTemplate = "HLTAB55GZ12";

            // This fixed workbook path is always used, whatever the constructor read from the
            // parameters.
            strExcelFile = @"ZENVAREL\ZENVARELPlanningReport.xls";

            string strExcelFilePath = @"C:\intex.w\Report\" + strExcelFile;

            exAgent.Open(strExcelFilePath);
            exAgent.strExcelFile = strExcelFile;

            // Month and day are not zero-padded, so the sheet name carries a date stamp of varying
            // length.
            string strYMD = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString();

            strSheetName = @"Planning\织造\配纬统计" + strYMD + ".xls";
            // The group name is the short time with its colons removed; its format depends on the
            // current culture.
            strGroupName = System.DateTime.Now.ToShortTimeString().Replace(":", "");

            exAgent.CreateNewSheet(strSheetName, strTemplate, strGroupName, "", "");

            //Fill Order Information
            FillInData(this.columns, dsSource.Tables["AB55GZ12"], 2, 1);

            // The base report runs last, after the sheet has been filled, and receives fileType,
            // which is "EXCEL" when called from the window.
            base.WriteExcelReport(fileType);

        }


    }
}
