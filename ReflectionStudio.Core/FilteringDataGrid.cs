/*
 * A DataGrid subclass that adds no members, so it acts as a plain DataGrid.
 */
using System.Windows.Controls;

namespace Labs.Filtering
{
    public class FilteringDataGrid : DataGrid
    {
    }
}
