/*
 * Code-behind for the tab view. It registers one DataTemplate per view-model type so WPF can draw
 * each tab's view, and it starts a drag when a tab is moved with the left button held.
 */
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace DalbeZo.Views.MainWPF.TabbedView;

/// <summary>
/// Interaction logic for TabbedView_View.xaml
/// </summary>
public partial class TabbedView_View : UserControl
{
    /// <summary>
    /// Types whose template is already in Resources; checking it avoids adding the same key twice,
    /// which Resources.Add would reject.
    /// </summary>
    List<Type> ViewModelTypesRegistered = new();

    public TabbedView_View()
    {
        InitializeComponent();
    }

    public void AddDataTemplate(Type viewModelType, Type viewType)
    {
        if (ViewModelTypesRegistered.Contains(viewModelType))
        {
            return;
        }

        var tabItemTemplate = CRDataTemplate_Helper.CreateTemplate(viewModelType, viewType);

        // A DataTemplateKey makes the template apply implicitly to every item of that view-model
        // type within this control.
        var key = tabItemTemplate.DataTemplateKey;
        Resources.Add(key, tabItemTemplate);
        ViewModelTypesRegistered.Add(viewModelType);
    }

    private void TabItem_PreviewMouseMove(object sender, MouseEventArgs e)
    {
        var tabItem = e.Source as TabItem;
        if (tabItem == null)
            return;

        // Moves that begin on a Button, such as a tab's close button, are excluded, so pressing it
        // does not start a drag.
        if (Mouse.PrimaryDevice.LeftButton == MouseButtonState.Pressed && e.OriginalSource is not Button)
        {
            DragDrop.DoDragDrop(tabItem, tabItem, DragDropEffects.Scroll | DragDropEffects.Move | DragDropEffects.Copy);
        }
    }

    private void TabItem_Drop(object sender, DragEventArgs e)
    {

    }

    private void TabCloseButtonPreviewMouseMove(object sender, MouseEventArgs e)
    {

    }
}
