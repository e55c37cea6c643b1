/*
 * WPF user control whose code-behind only builds the layout declared in its paired XAML and adds
 * no logic of its own.
 */
using CropRecordsClientDB_Standard;
using CropRecordsCore;
using System.Windows;
using System.Windows.Controls;


namespace DalbeZo.Views.FarmView.FarmSharing
{
    /// <summary>
    /// Interaction logic for FarmSharing_ShareFarm_WPF.xaml
    /// </summary>
    public partial class FarmSharing_ShareFarm_WPF : UserControl
    {
        public FarmSharing_ShareFarm_WPF()
        {
            // Named XAML elements stay null until this call builds the control tree.
            InitializeComponent();
        }
    }
}
