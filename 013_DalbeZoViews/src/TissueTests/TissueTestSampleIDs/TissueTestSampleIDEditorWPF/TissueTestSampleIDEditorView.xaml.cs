/*
 * Code-behind for a user control that builds its XAML layout and, on Dispose, passes disposal on
 * to its DataContext.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System;

namespace DalbeZo.Views.TissueTests.TissueTestSampleIDs.TissueTestSampleIDEditorWPF;

/// <summary>
/// TissueTestSampleIDEditorView
/// </summary>
public partial class TissueTestSampleIDEditorView : UserControl, IDisposable
{
    public TissueTestSampleIDEditorView()
    {
        InitializeComponent();
    }

    public void Dispose()
    {
        if (DataContext is not null && DataContext is IDisposable)
            { (DataContext as IDisposable).Dispose(); }

        // Cleared in every case so the control's bindings stop referencing the old view model.
        DataContext = null;
    }
}
