/*
 * Code-behind that only loads the XAML-defined inspector view.
 */
using Microsoft.Win32;
using System.Windows;
using CropRecordsClientDB;

namespace DalbeZo.Views.About;

public partial class JwtTokenInspectorView
{
    public JwtTokenInspectorView()
    {
        InitializeComponent();
    }
}
