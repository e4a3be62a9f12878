/*
 * Shared helpers for report data classes. Public fields hold the database connection, the
 * report-service proxy, the Excel agent, a result set and a command, and callers assign them
 * before use. Connect2Proxy turns an OracleCommand into a service call. SetDefault and
 * ImportDataTable tidy result tables and gather them into one DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using ExcelX.ExcelLib;

namespace WPFExcelReport
{
    public class BaseFunction
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        public ExcelAgent exAgent;
        public DataSet dsResult;
        public OracleCommand orlReadCommand;
        public string ABPOS;

        public BaseFunction()
        {
        }

        /// <summary>
        /// Only the Excel agent is created here. The dictionary is not read, so OracleDB and proxy
        /// stay null until a caller assigns them.
        /// </summary>
        public BaseFunction(Dictionary<string, object> DicGlobalPara)
        {
            exAgent = new ExcelAgent();
        }

        /// <summary>
        /// Returns the last iLength characters, so Right("W1-123", 3) gives "123", and a string no
        /// longer than iLength comes back whole. A null string throws.
        /// </summary>
        public string Right(string strValue, int iLength)
        {
            return strValue.Length > iLength ? strValue.Substring(strValue.Length - iLength) : strValue;
        }

        /// <summary>
        /// Copies each parameter's name and value into a dictionary and sends the command text with
        /// it to the proxy. Only the command text and parameters are used, and proxy must already
        /// be set or the call throws.
        /// </summary>
        public DataSet Connect2Proxy(OracleCommand orlCommand)
        {
            Dictionary<string, object> dicParameters = new Dictionary<string, object>();
            foreach (OracleParameter orlParameter in orlCommand.Parameters)
            {
                dicParameters[orlParameter.ParameterName] = orlParameter.Value;
            }
            return proxy.GetDataSet(orlCommand.CommandText, dicParameters);
        }

        /// <summary>
        /// Replaces nulls in place. String columns get "", other non-DateTime columns get 0, and
        /// DateTime columns stay null.
        /// </summary>
        public void SetDefault(DataTable tbData)
        {
            foreach (DataRow dwData in tbData.Rows)
            {
                foreach (DataColumn dcData in tbData.Columns)
                {
                    if (dwData.IsNull(dcData) && dcData.DataType != typeof(DateTime))
                    {
                        dwData[dcData] = dcData.DataType == typeof(string) ? (object)"" : 0;
                    }
                }
            }
        }

        /// <summary>
        /// If a table of the same name exists, its rows are merged in. Otherwise a copy is added,
        /// because a DataTable can belong to only one DataSet, so tbSource stays in its own.
        /// </summary>
        public DataSet ImportDataTable(DataSet dsTarget, DataTable tbSource)
        {
            if (dsTarget.Tables.Contains(tbSource.TableName))
            {
                dsTarget.Tables[tbSource.TableName].Merge(tbSource);
            }
            else
            {
                dsTarget.Tables.Add(tbSource.Copy());
            }
            return dsTarget;
        }
    }
}
