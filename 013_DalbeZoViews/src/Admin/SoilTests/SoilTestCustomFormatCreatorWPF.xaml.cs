/*
 * Hosts the soil test custom format creator, with its view model as the data context.
 */
using DalbeZo.Views.Admin.SoilTests.CustomFormatCreator;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Admin.SoilTests
{
    /// <summary>
    /// Interaction logic for SoilTestCustomFormatCreatorWPF.xaml
    /// </summary>
    public partial class SoilTestCustomFormatCreatorWPF : UserControl
    {
        public SoilTestCustomFormatCreatorWPF()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Chains to the parameterless constructor, so the XAML content exists before DataContext
        /// is set.
        /// </summary>
        public SoilTestCustomFormatCreatorWPF(SoilTestCustomFormatCreator_ViewModel viewModel)
            : this()
        {
            this.DataContext = viewModel;
        }

    }
}
