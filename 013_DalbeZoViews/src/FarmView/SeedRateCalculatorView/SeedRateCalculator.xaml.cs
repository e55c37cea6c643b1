/*
 * Holds the window for the seed rate calculator; the constructor only builds the controls declared
 * in its XAML.
 */
using CropRecordsClientDB;
using System.Windows;

namespace DalbeZo.Views.FarmView.SeedRateCalculatorView
{
    /// <summary>
    /// Interaction logic for SeedRateCalculator.xaml
    /// </summary>
    public partial class SeedRateCalculator 
    {
        public SeedRateCalculator()
        {
            InitializeComponent();
        }
    }
}
