/*
 * Code-behind for the add-fields popup control. Besides loading its markup, it exposes
 * PlacementTarget, a UIElement dependency property that the containing view can set or bind.
 */
namespace DalbeZo.Views.Reports
{
    using System.Windows;
    using System.Windows.Controls;


    public partial class PrintReport_View_FieldsPopup : UserControl
    {
        #region ----Constructors----
        public PrintReport_View_FieldsPopup()
        {
            this.InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Registered without metadata, so its default value is null.
        /// </summary>
        public static readonly DependencyProperty PlacementTargetProperty = DependencyProperty.Register(
        "PlacementTarget", typeof(UIElement), typeof(PrintReport_View_FieldsPopup));

        public UIElement PlacementTarget
        {
            get
            {
                return (UIElement)GetValue(PlacementTargetProperty);
            }
            set
            {
                SetValue(PlacementTargetProperty, value);
            }
        }

       

    }

}
