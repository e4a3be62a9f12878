// Replacement for the Intex report service (IntexReptServBLClient) and the Intex Oracle database
// behind it, which cannot be had here. It runs a command on an in-memory SQLite database seeded
// from intex.sql and returns the rows in a DataSet, as the service does. It takes Oracle's dialect
// as far as this document's queries use it: the INTEX. prefix, :NAME parameters, TO_NUMBER, TRUNC
// and NUMBER (every numeric column comes back as Decimal). The (+) outer-join marker is dropped,
// so such joins run as inner joins here.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

namespace WPFExcelReport
{
    public class IntexReptServBLClient
    {
        private SqliteConnection sqlDB;

        static IntexReptServBLClient()
        {
            SqliteFunction.RegisterFunction(typeof(ToNumber));
            SqliteFunction.RegisterFunction(typeof(Trunc));
        }

        public IntexReptServBLClient()
        {
            sqlDB = new SqliteConnection("Data Source=:memory:");
            sqlDB.Open();
            SqliteCommand cmdSeed = sqlDB.CreateCommand();
            cmdSeed.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "intex.sql"));
            cmdSeed.ExecuteNonQuery();
        }

        public DataSet GetDataSet(string strSQL, Dictionary<string, object> dicParameters)
        {
            SqliteCommand cmdRead = sqlDB.CreateCommand();
            cmdRead.CommandText = strSQL.Replace("INTEX.", "").Replace("(+)", "");
            foreach (KeyValuePair<string, object> kvParameter in dicParameters)
            {
                cmdRead.Parameters.AddWithValue(":" + kvParameter.Key, kvParameter.Value);
            }

            DataTable tbResult = new DataTable();
            List<object[]> listRows = new List<object[]>();
            using (SqliteDataReader reader = cmdRead.ExecuteReader())
            {
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    listRows.Add(values);
                }
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    bool isNumber = listRows.Any(r => r[i] is long || r[i] is double)
                        && listRows.All(r => r[i] is long || r[i] is double || r[i] is DBNull);
                    tbResult.Columns.Add(reader.GetName(i), isNumber ? typeof(decimal) : typeof(string));
                }
            }
            foreach (object[] values in listRows)
            {
                tbResult.Rows.Add(values);
            }

            DataSet dsResult = new DataSet();
            dsResult.Tables.Add(tbResult);
            return dsResult;
        }

        [SqliteFunction(Name = "TO_NUMBER", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class ToNumber : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                double dblValue = double.Parse(args[0].ToString(), CultureInfo.InvariantCulture);
                return dblValue == Math.Floor(dblValue) ? (object)(long)dblValue : dblValue;
            }
        }

        [SqliteFunction(Name = "TRUNC", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Trunc : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return Math.Truncate(Convert.ToDouble(args[0]));
            }
        }
    }
}
