/*
 * Provides a color picker: a swatch control that exposes a hex background color, a display name
 * and a command, and a view model that keeps a hex color string and its red, green and blue bytes
 * in step. Setting SelectedColor pushes any changed channel values out to Red, Green and Blue.
 * Setting a channel rebuilds the hex string from the three bytes. ColorPickedCommand lets a
 * swatch's command parameter set SelectedColor.
 */
using System.Windows;
using System.Windows.Controls;
using Color = System.Windows.Media.Color;

namespace DalbeZo.Views.ColorPicker;

/// <summary>
/// Interaction logic for CRColorPicker.xaml
/// </summary>
public partial class CRColorPicker : UserControl {

   
    public CRColorPicker() {
        InitializeComponent();
    }
}

/// <summary>
/// Interaction logic for CRColorPicker_Color.xaml
/// </summary>
public partial class CRColorPicker_Color : UserControl {
    /// <summary>
    /// Swatches default to "#FFFFFF" and an empty name; the properties are registered under the
    /// names BackgroundColor, Command and ColorName, which the wrapper properties below read and
    /// write.
    /// </summary>
    public static DependencyProperty backgroundColorProperty = DependencyProperty.Register("BackgroundColor", typeof(string), typeof(CRColorPicker_Color), new FrameworkPropertyMetadata("#FFFFFF"));
    public static DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(CropRecordsWPF.RelayCommand<string>), typeof(CRColorPicker_Color));
    public static DependencyProperty colorNameProperty = DependencyProperty.Register("ColorName", typeof(string), typeof(CRColorPicker_Color), new FrameworkPropertyMetadata(""));
    
   
    public CRColorPicker_Color() {
        InitializeComponent();
    }

    public string BackgroundColor
    {
        get { return (string)GetValue(backgroundColorProperty); }
        set { SetValue(backgroundColorProperty, value); }
    }

    public CropRecordsWPF.RelayCommand<string> Command
    {
        get { return (CropRecordsWPF.RelayCommand<string>)GetValue(CommandProperty); }
        set { SetValue(CommandProperty, value); }
    }

    public string ColorName
    {
        get { return (string)GetValue(colorNameProperty); }
        set { SetValue(colorNameProperty, value); }
    }
}

public class CRColorPicker_ViewModel : ViewModelBase {
    public CRColorPicker_ViewModel()
    {
    }

    /// <summary>
    /// Starts as white, matching the 255 defaults of the three channel fields, so both
    /// representations agree before anything is set.
    /// </summary>
    string selectedColor = "#FFFFFF";

    public string SelectedColor
    {
        get
        {
            return selectedColor;
        }
        set
        {
            selectedColor = value;
            RaisePropertyChanged("SelectedColor");
            RaisePropertyChanged("CurrentSelectedColor");

            // The channel fields are written directly rather than through their setters, so this
            // conversion does not call back into SelectedColorFromRGB.
            SelectedColorToRGB();
        }
    }

    /// <summary>
    /// Only channels that actually differ are updated and raise notifications.
    /// </summary>
    void SelectedColorToRGB()
    {
        Color color = CurrentSelectedColor;
        if (_red != color.R)
        {
            _red = color.R;
            RaisePropertyChanged("Red");
        }

        if (_green != color.G)
        {
            _green = color.G;
            RaisePropertyChanged("Green");
        }

        if (_blue != color.B)
        {
            _blue = color.B;
            RaisePropertyChanged("Blue");
        }
    }

    /// <summary>
    /// Keeps the alpha of CurrentSelectedColor and replaces its channels. Color.ToString gives
    /// #AARRGGBB, and removing "#FF" drops an opaque alpha, so R=255, G=0, B=128 gives "#FFFF0080"
    /// and then "#FF0080". The field is written instead of the property, so SelectedColorToRGB is
    /// not re-entered.
    /// </summary>
    void SelectedColorFromRGB()
    {
        Color color = CurrentSelectedColor;
        if (_red != color.R || _green != color.G || _blue != color.B)
        {
            color.R = _red;
            color.G = _green;
            color.B = _blue;
            selectedColor = color.ToString().Replace("#FF", "#");

            RaisePropertyChanged("SelectedColor");
            RaisePropertyChanged("CurrentSelectedColor");
        }
    }


    byte _red = 255;
    public byte Red
    {
        get
        {
            return _red;
        }
        set
        {
            _red = value;
            SelectedColorFromRGB();
        }
    }

    byte _green = 255;
    public byte Green
    {
        get
        {
            return _green;
        }
        set
        {
            _green = value;
            SelectedColorFromRGB();
        }
    }

    byte _blue = 255;
    public byte Blue
    {
        get
        {
            return _blue;
        }
        set
        {
            _blue = value;
            SelectedColorFromRGB();
        }
    }

    /// <summary>
    /// Parsed from the hex string through CRWPFColors.WPFColor on every read; nothing is cached.
    /// </summary>
    public Color CurrentSelectedColor
    {
        get
        {
            return CropRecordsWPF.CRWPFColors.WPFColor(selectedColor);
        }
    }

    public System.Windows.Media.Brush RedColorBrush
    {
        get
        {
            return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
        }
    }

    public CropRecordsWPF.RelayCommand<string> colorPickedCommand;
    public CropRecordsWPF.RelayCommand<string> ColorPickedCommand {
        get {
            return colorPickedCommand ?? (colorPickedCommand = new CropRecordsWPF.RelayCommand<string>((x) => ColorPickedAction(x)));
        }
    }
    /// <summary>
    /// Declared async without any await, so it completes synchronously.
    /// </summary>
    public async Task ColorPickedAction(string color) {
        SelectedColor = color;
    }

}
