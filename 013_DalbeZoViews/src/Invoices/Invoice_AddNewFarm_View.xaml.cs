/*
 * Hosts the XAML-defined user control; the constructor only runs InitializeComponent so the
 * markup's elements exist once construction finishes.
 */
using NLog;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.Invoices
{
    /// <summary>
    /// Interaction logic for Invoice_AddNewFarm_View.xaml
    /// </summary>
    public partial class Invoice_AddNewFarm_View : UserControl
    {
        public Invoice_AddNewFarm_View()
        {
            InitializeComponent();
        }
    }
}
