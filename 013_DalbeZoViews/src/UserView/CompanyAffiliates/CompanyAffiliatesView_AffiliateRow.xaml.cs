/*
 * Code-behind for one affiliate row; its constructor only loads the markup through
 * InitializeComponent.
 */
namespace DalbeZo.Views.UserView.CompanyAffiliates
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class CompanyAffiliatesView_AffiliateRow : System.Windows.Controls.UserControl
    {
        public CompanyAffiliatesView_AffiliateRow() : base()
        {
            InitializeComponent();

        }
    }
}
