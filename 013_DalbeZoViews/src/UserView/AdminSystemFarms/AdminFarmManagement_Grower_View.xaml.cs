/*
 * Code-behind for the grower view; its constructor only loads the component tree defined in the
 * matching XAML file.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CropRecordsPCL.ServerConnection;
using CropRecordsClientDB;
using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using System.Drawing.Imaging;
using SkiaSharp;

namespace DalbeZo.Views.UserView.AdminSystemFarms;

/// <summary>
///   Interaction logic for AdminFarmManagement_Grower_View.xaml
/// </summary>
public partial class AdminFarmManagement_Grower_View
{
    public AdminFarmManagement_Grower_View()
    {
        this.InitializeComponent();
    }
}
