using System.Windows.Media;

namespace CropRecordsWPF;

/// <summary>
/// The program keeps colours as text ("#RRGGBB"); WPF draws with Color.
/// </summary>
public static class CRWPFColors
{
    public static Color WPFColor(string color)
    {
        return (Color)ColorConverter.ConvertFromString(color);
    }
}
