/*
 * Code-behind for the crop report field editor popup: it initializes its XAML and registers
 * PlacementTarget, a UIElement dependency property, so the hosting view can bind an element to it.
 */
using DalbeZo.WPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.CropReportWPF
{
    /// <summary>
    /// Interaction logic for CropReport_View_FieldEditorPopup.xaml
    /// </summary>
    public partial class CropReport_View_FieldEditorPopup : UserControl
    {
        public UIElement PlacementTarget
        {
            get { return (UIElement)GetValue(PlacementTargetProperty); }
            set { SetValue(PlacementTargetProperty, value); }
        }

        public static readonly DependencyProperty PlacementTargetProperty =
          DependencyProperty.Register("PlacementTarget", typeof(UIElement), typeof(CropReport_View_FieldEditorPopup));

        public CropReport_View_FieldEditorPopup()
        {
            InitializeComponent();
        }
    }
}
