/*
 * Holds an integration type string for display; SetApp writes the field without a change
 * notification, while the IntegrationType setter raises one.
 */
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DalbeZo.Views.UserView.AdminSystemFarms;

/// <summary>
///   Interaction logic for AdminFarmManagement_Grower_Integration_View.xaml
/// </summary>
public partial class AdminFarmManagement_Grower_Integration_View
{
    public AdminFarmManagement_Grower_Integration_View()
    {
        this.InitializeComponent();
    }
}

public class AdminFarmManagement_Grower_Integration_ViewModel : ViewModelBase
{
    public void SetApp(string integrationType)
    {
        this.integrationType = integrationType;
    }

    public string IntegrationType
    {
        get
        {
            return this.integrationType;
        }
        set
        {
            this.integrationType = value;
            this.RaisePropertyChanged("IntegrationType");
        }
    }

    /// <summary>
    /// Starts empty, so the binding never sees null before SetApp runs.
    /// </summary>
    private string integrationType = string.Empty;
}
