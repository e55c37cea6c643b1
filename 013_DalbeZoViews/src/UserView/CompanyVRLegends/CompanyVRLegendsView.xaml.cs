/*
 * Code-behind for two WPF user controls, a row control and the legends view, whose constructors
 * only load their XAML markup through InitializeComponent.
 */
using SkiaSharp;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.CompanyVRLegends
{
    public partial class CompanyVRLegendsView_Row : UserControl
    {

        public CompanyVRLegendsView_Row()
        {
            InitializeComponent();
        }

    }

    /// <summary>
    /// Interaction logic for CompanyVRLegendsView.xaml
    /// </summary>
    public partial class CompanyVRLegendsView : UserControl
    {
        public CompanyVRLegendsView()
        {
            InitializeComponent();
        }
    }
}
