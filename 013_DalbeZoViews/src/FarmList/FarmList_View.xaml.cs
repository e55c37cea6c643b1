/*
 * Code-behind for the farm list view; it only loads its XAML layout.
 */
using System.Windows;

namespace DalbeZo.Views.FarmList
{
    using System.CodeDom.Compiler;
    using System.Windows.Controls;

    public partial class FarmList_View
    {

        public FarmList_View()
        {
            this.InitializeComponent();
        }
    }
}
