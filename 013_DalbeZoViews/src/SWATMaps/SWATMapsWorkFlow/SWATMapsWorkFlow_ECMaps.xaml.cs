/*
 * Code-behind for the EC maps view. Its constructor builds the content declared in XAML, and the
 * button and slider handlers that the markup wires up change no state in this class.
 */
using DalbeZo;
using CropRecordsWPF;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// Interaction logic for SWATMapsWorkFlow_ECMaps.xaml
    /// </summary>
    public partial class SWATMapsWorkFlow_ECMaps
    {
        public SWATMapsWorkFlow_ECMaps()
        {
            InitializeComponent();
        }

        public void RandomizeOnClick(object sender, RoutedEventArgs e)
        {
        }
        public void UpdateGraphButton(object sender, RoutedEventArgs e)
        {
        }
        private void CommitButton_Click(object sender, RoutedEventArgs e)
        {
        }
        private void sliderTo_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Convert.ToInt32(e.NewValue);
        }

        private void sliderFrom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Convert.ToInt32(e.NewValue);
        }
    }
}
