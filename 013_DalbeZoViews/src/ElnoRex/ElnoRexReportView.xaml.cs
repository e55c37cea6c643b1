using System.Text.Json;
using System.Windows.Controls;
using CropRecordsWPF.Helper;
using Microsoft.Extensions.DependencyInjection;

using Wpf.Ui.Controls;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRex;

/// <summary>
/// Interaction logic for ElnoRexReportView.xaml
/// </summary>
public partial class ElnoRexReportView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ElnoRexReportView"/> class.
    /// </summary>
    public ElnoRexReportView()
    {
        InitializeComponent();
        // Ensures the accent colour is set up before the theme is applied to this view.
        InterfaceColourHelper.EnsureAccentColorInitialized();
        ApplicationThemeManager.Apply(this);

    }
}
