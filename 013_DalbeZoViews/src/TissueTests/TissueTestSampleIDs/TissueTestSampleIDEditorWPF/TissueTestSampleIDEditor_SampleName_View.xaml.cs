/*
 * Code-behind for the sample name control: it builds its XAML layout, and Dispose hands disposal
 * to a disposable DataContext before clearing it.
 */
using System;
using System.Windows.Controls;

namespace DalbeZo.Views.TissueTests.TissueTestSampleIDs.TissueTestSampleIDEditorWPF;

/// <summary>
/// TissueTestSampleIDEditor_SampleName
/// </summary>
public partial class TissueTestSampleIDEditor_SampleName_View : UserControl, IDisposable
{
    public TissueTestSampleIDEditor_SampleName_View()
    {
        InitializeComponent();
    }

    public void Dispose()
    {
        if (DataContext is not null && DataContext is IDisposable)
            { (DataContext as IDisposable).Dispose(); }

        DataContext = null;
    }
}
