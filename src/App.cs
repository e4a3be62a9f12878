/*
 * Starts the desktop app. It builds one parameter dictionary holding a database connection, a
 * report-service client, the company name and a relative template path, passes it to an AB55GZ12
 * document's SetUp, and shows that document in a window.
 */
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Windows;
using ReflectionStudio.Core.Events;

namespace WPFExcelReport
{
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            App app = new App();
            // The tests build this dictionary with the same four keys.
            Dictionary<string, object> dicParamater = new Dictionary<string, object>();
            dicParamater["OracleDB"] = new OracleConnection();
            dicParamater["proxy"] = new IntexReptServBLClient();
            dicParamater["Company"] = "ZENVAREL";
            dicParamater["ExcelFile"] = @"ZENVAREL\ZENVARELPlanningReport.xls";

            AB55GZ12 document = new AB55GZ12();
            document.SetUp(dicParamater);
            Window window = new Window { Title = document.Title, Content = document };
            // Each status message is appended to the document title in the window caption, for
            // example "Title - Loading". Subscribing before Run lets status from the start show in
            // the caption.
            EventDispatcher.Instance.OnStatusChange += (strMessage, type) => window.Title = document.Title + " - " + strMessage;
            app.Run(window);
        }
    }
}
