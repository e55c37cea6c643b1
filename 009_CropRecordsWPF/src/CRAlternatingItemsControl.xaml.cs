/*
 * A user control that publishes its settings as dependency properties so markup can set or bind
 * them: the data to show, templates for items and for the empty case, brushes for normal and
 * alternate rows, an overlay brush and two horizontal alignments. Each property pairs a static
 * registration with a CLR wrapper over GetValue and SetValue, and the constructor only loads the
 * compiled markup. ic1 is reached through a plain read-only property, not a dependency property.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CropRecordsWPF
{
    /// <summary>
    /// Interaction logic for CRAlternatingItemsControl.xaml
    /// </summary>
    public partial class CRAlternatingItemsControl : UserControl
    {
        /// <summary>
        /// Registered without metadata, so the default is null, no change callback runs and any
        /// IEnumerable is accepted.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource),
            typeof(IEnumerable),
            typeof(CRAlternatingItemsControl)
        );

        /// <summary>
        /// Bindings and styles call SetValue on the registered property directly and skip this
        /// wrapper, so logic added to a setter here would not run for values coming from markup.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Exposes ic1 as an ItemsControl for callers that need it directly; as a plain getter it
        /// cannot be a binding target and raises no change notification.
        /// </summary>
        public ItemsControl ItemsControl => ic1;

        /// <summary>
        /// Both template properties default to null until a template is assigned.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(
            nameof(ItemTemplate),
            typeof(DataTemplate),
            typeof(CRAlternatingItemsControl),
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
                typeof(CRAlternatingItemsControl),
                new UIPropertyMetadata(null)
            );

        public DataTemplate NoItemsTemplate
        {
            get { return (DataTemplate)GetValue(NoItemsTemplateProperty); }
            set { SetValue(NoItemsTemplateProperty, value); }
        }

        /// <summary>
        /// The default brush in the metadata is one instance shared by every control that keeps the
        /// default, so assign a new brush rather than changing the color of that shared one.
        /// </summary>
        public static readonly DependencyProperty BackgroundColorProperty =
            DependencyProperty.Register(
                nameof(BackgroundColor),
                typeof(SolidColorBrush),
                typeof(CRAlternatingItemsControl),
                new PropertyMetadata(new SolidColorBrush(Colors.White))
            );

        public static readonly DependencyProperty AlternateBackgroundColorProperty =
            DependencyProperty.Register(
                nameof(AlternateBackgroundColor),
                typeof(SolidColorBrush),
                typeof(CRAlternatingItemsControl),
                new PropertyMetadata(new SolidColorBrush(Colors.WhiteSmoke))
            );

        /// <summary>
        /// Typed as Brush rather than SolidColorBrush, so gradient or image brushes are accepted as
        /// well; the default is null, meaning no overlay brush is set.
        /// </summary>
        public static readonly DependencyProperty AlternateOverlayBrushProperty =
            DependencyProperty.Register(
                nameof(AlternateOverlayBrush),
                typeof(Brush),
                typeof(CRAlternatingItemsControl),
                new PropertyMetadata(null)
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

        public Brush AlternateOverlayBrush
        {
            get { return (Brush)GetValue(AlternateOverlayBrushProperty); }
            set { SetValue(AlternateOverlayBrushProperty, value); }
        }

        /// <summary>
        /// Defaults to Stretch, while the items-control alignment below defaults to Left; neither
        /// value is read by code in this class.
        /// </summary>
        public static readonly DependencyProperty ItemRowStackPanelHorizontalAlignmentProperty =
            DependencyProperty.Register(
                nameof(ItemRowStackPanelHorizontalAlignment),
                typeof(HorizontalAlignment),
                typeof(CRAlternatingItemsControl),
                new PropertyMetadata(HorizontalAlignment.Stretch)
            );

        public static readonly DependencyProperty ItemsControlHorizontalAlignmentProperty =
            DependencyProperty.Register(
                nameof(ItemsControlHorizontalAlignment),
                typeof(HorizontalAlignment),
                typeof(CRAlternatingItemsControl),
                new PropertyMetadata(HorizontalAlignment.Left)
            );

        public HorizontalAlignment ItemRowStackPanelHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(ItemRowStackPanelHorizontalAlignmentProperty); }
            set { SetValue(ItemRowStackPanelHorizontalAlignmentProperty, value); }
        }

        public HorizontalAlignment ItemsControlHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(ItemsControlHorizontalAlignmentProperty); }
            set { SetValue(ItemsControlHorizontalAlignmentProperty, value); }
        }

        /// <summary>
        /// Only loads the compiled markup for this partial class; every default comes from the
        /// registrations above, none is assigned here.
        /// </summary>
        public CRAlternatingItemsControl()
        {
            InitializeComponent();
        }
    }
}
