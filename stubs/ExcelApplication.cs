// Stand-in for the Excel program, in which a report is shown and from which it is printed, and
// which cannot run here: it keeps the workbooks that it is asked to show or to print, and says so.
using System;
using System.Collections.Generic;

namespace ExcelX.ExcelLib
{
    public class ExcelApplication
    {
        public bool Visible;
        public List<string> Shown = new List<string>();
        public List<string> Printed = new List<string>();

        public void Show(string strFile)
        {
            Visible = true;
            Shown.Add(strFile);
            Console.WriteLine("Excel shows " + strFile);
        }

        public void PrintOut(string strFile)
        {
            Printed.Add(strFile);
            Console.WriteLine("Excel prints " + strFile);
        }
    }
}
