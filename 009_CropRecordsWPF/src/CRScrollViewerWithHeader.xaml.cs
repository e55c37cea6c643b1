/*
 * Defines a user control that carries two caller-supplied elements, a header and an inner body, as
 * dependency properties, both null by default. The constructor only loads the paired XAML markup
 * through InitializeComponent, and no code here reads either value. Because both are dependency
 * properties, bindings, styles and XAML setters work on them as on built-in WPF properties.
 */
using System.Windows;
using System.Windows.Controls;

namespace CropRecordsWPF
{
    /// <summary>
    /// Interaction logic for CRScrollViewerWithHeader.xaml
    /// </summary>
    public partial class CRScrollViewerWithHeader : UserControl
    {
        /// <summary>
        /// Typed as FrameworkElement, so any element can be supplied but a plain data object
        /// cannot. UIPropertyMetadata with null makes the default an empty slot.
        /// </summary>
        public static readonly DependencyProperty HeaderContentProperty = DependencyProperty.Register("HeaderContent",
                                                                                                      typeof(
                                                                                                          FrameworkElement),
                                                                                                      typeof(
                                                                                                          CRScrollViewerWithHeader),
                                                                                                      new UIPropertyMetadata
                                                                                                          (null));

        public static readonly DependencyProperty InnerContentProperty = DependencyProperty.Register("InnerContent",
                                                                                                     typeof(
                                                                                                         FrameworkElement),
                                                                                                     typeof(
                                                                                                         CRScrollViewerWithHeader),
                                                                                                     new UIPropertyMetadata
                                                                                                         (null));


        public CRScrollViewerWithHeader()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// This is only a CLR wrapper. WPF bindings and the XAML loader call SetValue directly on
        /// the dependency property, so any logic added to these accessors would be skipped for
        /// them.
        /// </summary>
        public FrameworkElement HeaderContent
        {
            get { return (FrameworkElement)this.GetValue(HeaderContentProperty); }
            set { this.SetValue(HeaderContentProperty, value); }
        }

        public FrameworkElement InnerContent
        {
            get { return (FrameworkElement)this.GetValue(InnerContentProperty); }
            set { this.SetValue(InnerContentProperty, value); }
        }
    }
}
