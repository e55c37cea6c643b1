/*
 * Code-behind for one farm list row's WPF view; the constructor only loads the layout defined in
 * XAML.
 */
using System.Windows;

namespace DalbeZo.Views.FarmList
{
    using System.CodeDom.Compiler;
    using System.Windows.Controls;
    using CropRecordsClientDB;
    using CropRecordsPCL.Helper;
    using CropRecordsWPF;

    public partial class FarmList_Row_View
    {

        public FarmList_Row_View()
        {
            this.InitializeComponent();
        }
    }
}
