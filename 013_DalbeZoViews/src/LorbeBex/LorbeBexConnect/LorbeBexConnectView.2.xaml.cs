using System.Windows;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
    public partial class LorbeBexConnectView : ViewWithViewModel
    {
        /// <summary>
        /// Code-behind only; the view model is paired through LorbeBexConnectViewModel.WPFViewType,
        /// which returns this type.
        /// </summary>
        public LorbeBexConnectView()
        {
            InitializeComponent();
        }

    }
}
