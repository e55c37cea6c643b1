/*
 * Hosts the XAML for an import detail view; the code-behind only loads its markup.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.CompanyAandL
{
    public partial class CompanyAandLImportDetailView : System.Windows.Controls.UserControl
    {
        public CompanyAandLImportDetailView()
        {
            InitializeComponent();
        }
    }    
}
