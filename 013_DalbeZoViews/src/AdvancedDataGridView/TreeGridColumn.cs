/*
 * Defines a text-box grid column whose cells come from a TreeGridCell template and which holds a
 * default node image that survives cloning.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AdvancedDataGridView
{
    public class TreeGridColumn : DataGridViewTextBoxColumn
    {
        internal Image _defaultNodeImage;


        public TreeGridColumn()
        {
            this.CellTemplate = new TreeGridCell();
        }

        public override object Clone()
        {
            TreeGridColumn clone = (TreeGridColumn)base.Clone();

            // Base cloning does not carry this derived field, so the image reference is copied
            // here.
            clone._defaultNodeImage = _defaultNodeImage;

            return clone;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Image DefaultNodeImage
        {
            get
            {
                return _defaultNodeImage;
            }
            set
            {
                _defaultNodeImage = value;
            }
        }
    }
}
