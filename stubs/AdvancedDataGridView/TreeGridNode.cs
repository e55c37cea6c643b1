// Stands in for the tree grid's node (one row) of the AdvancedDataGridView control, named by its
// expand and collapse event arguments.
using System.Windows.Forms;

namespace AdvancedDataGridView
{
    public class TreeGridNode : DataGridViewRow
    {
    }
}
