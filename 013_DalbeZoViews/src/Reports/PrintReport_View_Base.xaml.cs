/*
 * Code-behind for a report screen shell with two content slots, PlaceHolderTop and
 * PlaceHolderBody. They are dependency properties, so a containing view can set or bind the
 * content for each, and the markup decides where each slot appears.
 */
using System.Windows.Controls;
using System.Windows;

namespace DalbeZo.Views.Reports
{
    public partial class PrintReport_View_Base : UserControl
    {
        /// <summary>
        /// Registered with a null default, so a slot shows nothing until content is supplied.
        /// </summary>
        public static readonly DependencyProperty PlaceHolderTopProperty = DependencyProperty.Register("PlaceHolderTop",
                                                                                        typeof(object),
                                                                                        typeof(PrintReport_View_Base),
                                                                                        new UIPropertyMetadata(null));

        public static readonly DependencyProperty PlaceHolderBodyProperty = DependencyProperty.Register("PlaceHolderBody",
                                                                                        typeof(object),
                                                                                        typeof(PrintReport_View_Base),
                                                                                        new UIPropertyMetadata(null));

        public PrintReport_View_Base()
        {
            InitializeComponent();
        }

        

        /// <summary>
        /// Plain accessor over the dependency property. WPF bindings and styles use the dependency
        /// property directly and bypass this wrapper.
        /// </summary>
        public object PlaceHolderTop
        {
            get { return GetValue(PlaceHolderTopProperty); }
            set { SetValue(PlaceHolderTopProperty, value); }
        }

        public object PlaceHolderBody
        {
            get { return GetValue(PlaceHolderBodyProperty); }
            set { SetValue(PlaceHolderBodyProperty, value); }
        }

        
    }
}
