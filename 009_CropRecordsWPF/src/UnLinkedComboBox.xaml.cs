/*
 * Code-behind for a user control with a text value and a drop-down popup. One button click handler
 * opens DropDownPopup and the item click handler closes it. The rest registers the bindable
 * dependency properties: Text, DropDownWidth, TextBoxIsReadOnly, ItemsSource, ItemTemplate and
 * ItemSelectedCommand. Text and DropDownWidth bind two-way by default, so edits flow back to their
 * sources without setting Mode.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CommunityToolkit.Mvvm.Input;

namespace CropRecordsWPF;

/// <summary>
/// Interaction logic for UnLinkedComboBox.xaml
/// </summary>
public partial class UnLinkedComboBox : UserControl
{
    public UnLinkedComboBox()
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
      typeof(UnLinkedComboBox),
      new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
  );

    /// <summary>
    /// This wrapper only forwards to GetValue and SetValue. WPF bindings set the dependency
    /// property directly and skip this setter, so logic added here would not run for bound updates.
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
    /// The default must be boxed as a double, which the (double)120 cast ensures. A plain int 120
    /// would make registration throw, because the default's type must match the property type.
    /// </summary>
    public static readonly DependencyProperty DropDownWidthProperty = DependencyProperty.Register(
        "DropDownWidth",
        typeof(double),
        typeof(UnLinkedComboBox),
        new FrameworkPropertyMetadata((double)120, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
    );

    /// <summary>
    /// The default is 120 when nothing sets or binds it.
    /// </summary>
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
    /// The default is false, and it has no two-way flag, unlike Text.
    /// </summary>
    public static readonly DependencyProperty TextBoxIsReadOnlyProperty = DependencyProperty.Register(
      "TextBoxIsReadOnly",
      typeof(bool),
      typeof(UnLinkedComboBox),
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
    /// No metadata is given, so the default is null and the getter returns null until a source is
    /// set.
    /// </summary>
    public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
        "ItemsSource",
        typeof(IEnumerable),
        typeof(UnLinkedComboBox));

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
    /// It is registered under "ItemSelectedCommand" to match the CLR wrapper below, which bindings
    /// use, even though the field is named CommandProperty.
    /// </summary>
    public static readonly DependencyProperty CommandProperty =
      DependencyProperty.Register(
      "ItemSelectedCommand",
      typeof(IRelayCommand<ViewModelBaseWPF>),
      typeof(UnLinkedComboBox),
      new UIPropertyMetadata(null));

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
    /// Only sets IsOpen to true. In this class only ButtonSelectItem_Click sets it back to false.
    /// </summary>
    private void ButtonShowDropDown_Click(object sender, RoutedEventArgs e)
    {
        DropDownPopup.IsOpen = true;
    }

    /// <summary>
    /// Only closes the popup. It neither invokes ItemSelectedCommand nor changes Text.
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
      typeof(UnLinkedComboBox),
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
