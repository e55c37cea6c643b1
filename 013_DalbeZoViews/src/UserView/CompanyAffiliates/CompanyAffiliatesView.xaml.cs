/*
 * Code-behind for the company affiliates view; its constructor only loads the markup through
 * InitializeComponent.
 */
namespace DalbeZo.Views.UserView.CompanyAffiliates
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class CompanyAffiliatesView : System.Windows.Controls.UserControl
    {
        public CompanyAffiliatesView() : base()
        {
            InitializeComponent();

        }
    }
}
