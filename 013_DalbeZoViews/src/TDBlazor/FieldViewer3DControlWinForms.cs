using JalmeDor.Core.Blazor;
using JalmeDor.Core.Blazor.ViewModels;

namespace DalbeZo.Views.TDBlazor;

/// <summary>
/// The WinForms child of FieldViewer3DControlWPF that holds the 3D scene's viewer. It makes the
/// scene's view model with its viewer and hands it to ViewModelCommunicationService, where the WPF
/// control collects it.
/// </summary>
public class FieldViewer3DControlWinForms : System.Windows.Forms.UserControl
{
    public FieldViewer3DControlWinForms()
    {
        var viewModel = new FieldViewer3DViewModel
        {
            Viewer = new Blazor3D.Viewers.Viewer()
        };
        ViewModelCommunicationService.RegisterViewModel(viewModel);
    }
}
