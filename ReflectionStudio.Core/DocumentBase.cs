/*
 * Base for WPF user-control documents, with a title, a public date picker field, and a virtual
 * SetUp that receives a parameter dictionary but does nothing here.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace ReflectionStudio.Components.UserControls
{
    public class DocumentBase : UserControl
    {
        public string Title { get; set; }
        public DatePicker dateChooser;

        public virtual void SetUp(Dictionary<string, object> dicParamater)
        {
        }
    }
}
