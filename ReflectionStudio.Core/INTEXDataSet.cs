/*
 * A DataSet that is created with one empty table named ABPOS, which is also reachable through a
 * field.
 */
using System.Data;

namespace ReflectionStudio.Core.Database
{
    public class INTEXDataSet : DataSet
    {
        public DataTable ABPOS;

        public INTEXDataSet()
        {
            ABPOS = Tables.Add("ABPOS");
        }
    }
}
