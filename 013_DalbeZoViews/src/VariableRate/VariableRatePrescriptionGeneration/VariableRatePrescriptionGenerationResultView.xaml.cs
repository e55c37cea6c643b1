/*
 * Code-behind for the generation result view. It disposes its view model when the view is
 * disposed, and opens a button's context menu below it on a normal click.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsWPF;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration
{
    /// <summary>
    /// Interaction logic for VariableRatePrescriptionGenerationResultView.xaml
    /// </summary>
    public partial class VariableRatePrescriptionGenerationResultView : UserControl, IDisposable
    {
        public VariableRatePrescriptionGenerationResultView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the DataContext only when it implements IDisposable, then always sets
        /// DataContext to null, so the bindings let go of the view model.
        /// </summary>
        public void Dispose()
        {
            if (DataContext != null)
            {
                if (DataContext is IDisposable)
                {
                    (DataContext as IDisposable).Dispose();
                }
            }

            DataContext = null;
        }

        /// <summary>
        /// Expects the sender to be a Button with a ContextMenu. The menu is enabled, anchored to
        /// the button and opened below it, so a left click shows what would normally need a right
        /// click.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            (sender as Button).ContextMenu.IsEnabled = true;
            (sender as Button).ContextMenu.PlacementTarget = (sender as Button);
            (sender as Button).ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            (sender as Button).ContextMenu.IsOpen = true;
        }
    }
}
