/*
 * Code-behind for the image viewer control, which ImageViewer_ViewModel names as its view; it only
 * loads the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.ImageViewer.ImageViewerAddEditView;

public partial class ImageViewer_View : UserControl
{
    public ImageViewer_View()
    {
        InitializeComponent();
    }
}
