/*
 * Code-behind for a user control that only runs InitializeComponent when it is constructed, so the
 * control's content comes from its XAML.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;

using CropRecordsClientDB;

using CropRecordsPCL.Models;

using CropRecordsWPF;
using FileInfo = System.IO.FileInfo;


namespace DalbeZo.Views.FieldView.FieldFiles
{
    public partial class FieldFiles_Directory_View : UserControl
    {
        public FieldFiles_Directory_View()
        {
            this.InitializeComponent();
        }
    }
}
