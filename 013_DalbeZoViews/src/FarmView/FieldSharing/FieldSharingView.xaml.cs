/*
 * Code-behind for the field sharing window's user control; the constructor only loads the
 * control's XAML-defined content.
 */
using DalbeZo.Views.FarmView.Fields;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FieldSharing
{
    
    public partial class FieldSharingView : UserControl
    {
        public FieldSharingView()
        {
            InitializeComponent();
        }
    }
}
