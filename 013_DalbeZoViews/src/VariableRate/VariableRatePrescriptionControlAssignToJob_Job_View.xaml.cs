/*
 * Code-behind for the user control that shows one job row. Its only logic is loading the control's
 * XAML.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using OxyPlot;
using SkiaSharp;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate
{
    using System.Windows.Controls;

    public partial class VariableRatePrescriptionControlAssignToJob_Job_View : UserControl
    {
        public VariableRatePrescriptionControlAssignToJob_Job_View()
        {
            InitializeComponent();
        }
    }
}
