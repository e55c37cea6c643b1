using System.Windows.Controls;

namespace DalbeZo.Views.LorbeBex.LorbeBexAreaMapped
{
    public partial class LorbeBexAreaMapped : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LorbeBexAreaMapped"/> class.
        /// </summary>
        public LorbeBexAreaMapped()
        {
            // Code-behind for the area-mapped screen. Only loads the XAML.
            this.InitializeComponent();
        }
    }
}
