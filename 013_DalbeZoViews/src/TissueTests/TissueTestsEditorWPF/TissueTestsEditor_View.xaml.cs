using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.TissueTests.TissueTestsEditorWPF;

/// <summary>
/// Interaction logic for TissueTestsEditor_View.xaml
/// </summary>
public partial class TissueTestsEditor_View : UserControl
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="TissueTestsEditor_View"/> class.
    /// </summary>
    public TissueTestsEditor_View()
    {
        // Loads the controls declared in the XAML; the bindings there resolve against the view
        // model set as DataContext.
        InitializeComponent();
    }

    #endregion

}
