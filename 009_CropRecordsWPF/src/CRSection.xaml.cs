/*
 * Defines a section control whose header is given as a DataTemplate and whose body is given as an
 * element, both dependency properties defaulting to null. CRSectionedScrollViewer walks its
 * children for CRSection instances and expects each one's Content to be a Grid whose first child
 * is a StackPanel. When that panel is named FloatingHeader, the scroll viewer shifts it by
 * changing its top margin.
 */
using System.Windows;
using System.Windows.Controls;

namespace CropRecordsWPF
{
    /// <summary>
    /// Interaction logic for CRSection.xaml
    /// </summary>
    public partial class CRSection : UserControl

    {
        /// <summary>
        /// A DataTemplate rather than an element: the header is supplied as a template from which
        /// elements are built, while the body below is a ready element instance.
        /// </summary>
        public static readonly DependencyProperty SectionHeaderProperty = DependencyProperty.Register("SectionHeader",
                                                                                                      typeof(
                                                                                                          DataTemplate),
                                                                                                      typeof(CRSection),
                                                                                                      new UIPropertyMetadata(null));

        /// <summary>
        /// Holds a single element instance, and a WPF element can have only one visual parent, so
        /// one instance cannot serve as the body of two sections at once.
        /// </summary>
        public static readonly DependencyProperty SectionBodyProperty = DependencyProperty.Register("SectionBody",
                                                                                                    typeof(
                                                                                                        FrameworkElement),
                                                                                                    typeof(CRSection),
                                                                                                    new UIPropertyMetadata
                                                                                                        (null));

        public CRSection()
        {
            this.InitializeComponent();
        }

        public DataTemplate SectionHeader
        {
            get { return (DataTemplate)this.GetValue(SectionHeaderProperty); }
            set { this.SetValue(SectionHeaderProperty, value); }
        }

        public FrameworkElement SectionBody
        {
            get { return (FrameworkElement)this.GetValue(SectionBodyProperty); }
            set { this.SetValue(SectionBodyProperty, value); }
        }
    }
}
