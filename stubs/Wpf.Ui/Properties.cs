// Stand-in for WPF-UI (lepoco, package Wpf.Ui): maps its XAML namespace URI to the stand-in controls.
using System.Windows.Markup;

[assembly: XmlnsPrefix("http://schemas.lepo.co/wpfui/2022/xaml", "ui")]
[assembly: XmlnsDefinition("http://schemas.lepo.co/wpfui/2022/xaml", "Wpf.Ui.Controls")]
