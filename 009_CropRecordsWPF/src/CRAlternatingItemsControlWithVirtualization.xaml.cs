/*
 * A user control with the same dependency-property surface as CRAlternatingItemsControl minus the
 * overlay brush: an items source, item and empty-state templates, two row brushes and two
 * horizontal alignments, all set or bound from markup. Each property is a static registration plus
 * a CLR wrapper over GetValue and SetValue; the constructor only loads the compiled markup, and
 * ic1 is exposed through a plain getter.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CropRecordsWPF
{
    /// <summary>
    /// Interaction logic for CRAlternatingItemsControlWithVirtualization.xaml
    /// </summary>
    public partial class CRAlternatingItemsControlWithVirtualization : UserControl
    {
        /// <summary>
        /// No metadata is passed, so the default is null and a change triggers no callback here.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource),
            typeof(IEnumerable),
            typeof(CRAlternatingItemsControlWithVirtualization)
        );

        /// <summary>
        /// Bindings and styles write through SetValue directly, bypassing this wrapper, so
        /// validation or side effects belong in property metadata, not in the setter.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Plain getter over ic1, typed ItemsControl; it is not a dependency property, so it cannot
        /// be a binding target and raises no change notification.
        /// </summary>
        public ItemsControl ItemsControl => ic1;

        /// <summary>
        /// Both template properties default to null until one is assigned.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(
            nameof(ItemTemplate),
            typeof(DataTemplate),
            typeof(CRAlternatingItemsControlWithVirtualization),
            new UIPropertyMetadata(null)
        );

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public static readonly DependencyProperty NoItemsTemplateProperty =
            DependencyProperty.Register(
                nameof(NoItemsTemplate),
                typeof(DataTemplate),
                typeof(CRAlternatingItemsControlWithVirtualization),
                new UIPropertyMetadata(null)
            );

        public DataTemplate NoItemsTemplate
        {
            get { return (DataTemplate)GetValue(NoItemsTemplateProperty); }
            set { SetValue(NoItemsTemplateProperty, value); }
        }

        /// <summary>
        /// The default brush object is one instance shared by every control that keeps the default,
        /// so assign a new brush instead of altering that one.
        /// </summary>
        public static readonly DependencyProperty BackgroundColorProperty =
            DependencyProperty.Register(
                nameof(BackgroundColor),
                typeof(SolidColorBrush),
                typeof(CRAlternatingItemsControlWithVirtualization),
                new PropertyMetadata(new SolidColorBrush(Colors.White))
            );

        public static readonly DependencyProperty AlternateBackgroundColorProperty =
            DependencyProperty.Register(
                nameof(AlternateBackgroundColor),
                typeof(SolidColorBrush),
                typeof(CRAlternatingItemsControlWithVirtualization),
                new PropertyMetadata(new SolidColorBrush(Colors.WhiteSmoke))
            );

        public SolidColorBrush BackgroundColor
        {
            get { return (SolidColorBrush)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        public SolidColorBrush AlternateBackgroundColor
        {
            get { return (SolidColorBrush)GetValue(AlternateBackgroundColorProperty); }
            set { SetValue(AlternateBackgroundColorProperty, value); }
        }

        /// <summary>
        /// Defaults to Stretch, while the items-control alignment below defaults to Left; neither
        /// is read by code in this class.
        /// </summary>
        public static readonly DependencyProperty ItemRowStackPanelHorizontalAlignmentProperty =
            DependencyProperty.Register(
                nameof(ItemRowStackPanelHorizontalAlignment),
                typeof(HorizontalAlignment),
                typeof(CRAlternatingItemsControlWithVirtualization),
                new PropertyMetadata(HorizontalAlignment.Stretch)
            );

        public static readonly DependencyProperty ItemsControlHorizontalAlignmentProperty =
            DependencyProperty.Register(
                nameof(ItemsControlHorizontalAlignment),
                typeof(HorizontalAlignment),
                typeof(CRAlternatingItemsControlWithVirtualization),
                new PropertyMetadata(HorizontalAlignment.Left)
            );

        public HorizontalAlignment ItemRowStackPanelHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(ItemRowStackPanelHorizontalAlignmentProperty); }
            // The expanded setter still does only SetValue, so it behaves the same as the one-line
            // setters above.
            set
            {
                SetValue(ItemRowStackPanelHorizontalAlignmentProperty, value);
            }
        }

        public HorizontalAlignment ItemsControlHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(ItemsControlHorizontalAlignmentProperty); }
            set
            {
                SetValue(ItemsControlHorizontalAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Only loads the compiled markup for this partial class; no defaults are assigned in code.
        /// </summary>
        public CRAlternatingItemsControlWithVirtualization()
        {
            InitializeComponent();
        }
    }
}
