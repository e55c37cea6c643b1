/*
 * Code-behind for a user control that has the same dependency properties and popup handlers as
 * UnLinkedComboBox, registered here with UnLinkedRichComboBox as the owner. A button click handler
 * opens DropDownPopup and the item click handler closes it. Text and DropDownWidth bind two-way by
 * default.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CommunityToolkit.Mvvm.Input;

namespace CropRecordsWPF;

/// <summary>
/// Interaction logic for UnLinkedRichComboBox.xaml
/// </summary>
public partial class UnLinkedRichComboBox : UserControl
{
    public UnLinkedRichComboBox()
    {
        InitializeComponent();
    }

    #region DependencyProperties
    /// <summary>
    /// The default is null, and BindsTwoWayByDefault pushes changes to Text back to a bound source.
    /// </summary>
    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
      "Text",
      typeof(string),
      typeof(UnLinkedRichComboBox),
      new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
  );

    /// <summary>
    /// This wrapper only forwards to GetValue and SetValue. Bindings set the dependency property
    /// directly, so code added to this setter would not run for bound updates.
    /// </summary>
    public string Text
    {
        get
        {
            return (string)GetValue(TextProperty);
        }
        set
        {
            SetValue(TextProperty, value);
        }
    }

    /// <summary>
    /// The (double)120 cast keeps the default's type equal to the property type, which registration
    /// requires. An int default would throw.
    /// </summary>
    public static readonly DependencyProperty DropDownWidthProperty = DependencyProperty.Register(
        "DropDownWidth",
        typeof(double),
        typeof(UnLinkedRichComboBox),
        new FrameworkPropertyMetadata((double)120, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
    );

    public double DropDownWidth
    {
        get
        {
            return (double)GetValue(DropDownWidthProperty);
        }
        set
        {
            SetValue(DropDownWidthProperty, value);
        }
    }

    /// <summary>
    /// The default is false, with no two-way flag.
    /// </summary>
    public static readonly DependencyProperty TextBoxIsReadOnlyProperty = DependencyProperty.Register(
      "TextBoxIsReadOnly",
      typeof(bool),
      typeof(UnLinkedRichComboBox),
      new FrameworkPropertyMetadata(false)
    );

    public bool TextBoxIsReadOnly
    {
        get
        {
            return (bool)GetValue(TextBoxIsReadOnlyProperty);
        }
        set
        {
            SetValue(TextBoxIsReadOnlyProperty, value);
        }
    }

    /// <summary>
    /// No metadata is given, so ItemsSource stays null until a source is assigned or bound.
    /// </summary>
    public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
        "ItemsSource",
        typeof(IEnumerable),
        typeof(UnLinkedRichComboBox));

    public IEnumerable ItemsSource
    {
        get
        {
            return (IEnumerable)GetValue(ItemsSourceProperty);
        }
        set
        {
            SetValue(ItemsSourceProperty, value);
        }
    }

    /// <summary>
    /// The registered name "ItemSelectedCommand" matches the CLR wrapper below, which bindings
    /// resolve by, rather than the field name.
    /// </summary>
    public static readonly DependencyProperty CommandProperty =
      DependencyProperty.Register(
      "ItemSelectedCommand",
      typeof(IRelayCommand<ViewModelBaseWPF>),
      typeof(UnLinkedRichComboBox),
      new UIPropertyMetadata(null));

    /// <summary>
    /// The command is typed on ViewModelBaseWPF, so a parameter passed to it is expected to be a
    /// ViewModelBaseWPF.
    /// </summary>
    public IRelayCommand<ViewModelBaseWPF> ItemSelectedCommand
    {
        get
        {
            return (IRelayCommand<ViewModelBaseWPF>)GetValue(CommandProperty);
        }
        set
        {
            SetValue(CommandProperty, value);
        }
    }

    /// <summary>
    /// Only opens the popup. ButtonSelectItem_Click is the only place in this class that closes it.
    /// </summary>
    private void ButtonShowDropDown_Click(object sender, RoutedEventArgs e)
    {
        DropDownPopup.IsOpen = true;
    }

    /// <summary>
    /// Closes the popup without invoking ItemSelectedCommand or touching Text.
    /// </summary>
    private void ButtonSelectItem_Click(object sender, RoutedEventArgs e)
    {
        DropDownPopup.IsOpen = false;
    }

    /// <summary>
    /// The default is null.
    /// </summary>
    public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(
      "ItemTemplate",
      typeof(DataTemplate),
      typeof(UnLinkedRichComboBox),
      new UIPropertyMetadata(null));

    public DataTemplate ItemTemplate
    {
        get
        {
            return (DataTemplate)GetValue(ItemTemplateProperty);
        }
        set
        {
            SetValue(ItemTemplateProperty, value);
        }
    }
}
#endregion DependencyProperties
