/*
 * Code-behind for the company Geoprospectors settings control; the constructor only loads the XAML
 * layout, and no other logic is defined here.
 */
using System.Net.NetworkInformation;
using System.Reactive.Linq;
using System.Windows.Controls;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Net.Http;
using CropRecordsPCL;

namespace DalbeZo.Views.Geoprospectors
{
    /// <summary>
    /// Interaction logic for CompanyGeoprospectorsSettingsView.xaml
    /// </summary>
    public partial class CompanyGeoprospectorsSettingsView : UserControl
    {
        public CompanyGeoprospectorsSettingsView()
        {
            InitializeComponent();
        }

    }
}
