/*
 * Code-behind for one Geoprospectors login row; it only loads its XAML layout, while the login
 * details and connection flags it shows are held by GeoprospectorsLogin_Row_ViewModel.
 */
using System.Net.NetworkInformation;
using System.Reactive.Linq;
using System.Windows.Controls;
using CropRecordsPCL.ServerConnection.Geoprospectors.GeoprospectorsUser;
using CropRecordsPCL;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using CropRecordsClientDB;
using System.Net.Http;
using System.Net.Http.Headers;

namespace DalbeZo.Views.Geoprospectors
{
    /// <summary>
    /// Interaction logic for GeoprospectorsLogin_Row.xaml
    /// </summary>
    public partial class GeoprospectorsLogin_Row : UserControl
    {
        public GeoprospectorsLogin_Row()
        {
            InitializeComponent();

        }
    }
}
