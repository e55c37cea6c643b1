/*
 * A WPF user control that, when disposed, disposes its DataContext if that object is IDisposable,
 * then clears the DataContext.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SoilTests.SoilTestSampleIDs.SoilTestSampleIDEditorWPF;

public partial class SoilTestSampleIDEditor_SampleName_View : UserControl, IDisposable
{
    public SoilTestSampleIDEditor_SampleName_View()
    {
        InitializeComponent();
    }

    public void Dispose()
    {
        if (DataContext is not null && DataContext is IDisposable)
            (DataContext as IDisposable).Dispose();
        DataContext = null;
    }
}
