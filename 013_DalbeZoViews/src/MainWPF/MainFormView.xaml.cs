using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.MainWPF
{
    /// <summary>
    /// Interaction logic for MainFormView.xaml
    /// </summary>
    public partial class MainFormView : UserControl
    {
        /// <summary>
        /// Only loads the XAML. The DataContext is inherited or set by whoever hosts it.
        /// </summary>
        public MainFormView()
        {
            InitializeComponent();
        }


    }
}
