// Stands in for the tree grid's cell of the AdvancedDataGridView control (TreeGridColumn's cell
// template): a plain text cell, without the tree's lines and expand buttons.
using System.Windows.Forms;

namespace AdvancedDataGridView
{
    public class TreeGridCell : DataGridViewTextBoxCell
    {
    }
}
