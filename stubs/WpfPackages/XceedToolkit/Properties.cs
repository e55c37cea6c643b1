// Stand-in for Extended.Wpf.Toolkit (Xceed): maps its XAML namespace URI to the stand-in controls.
using System.Windows.Markup;

[assembly: XmlnsPrefix("http://schemas.xceed.com/wpf/xaml/toolkit", "xctk")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
