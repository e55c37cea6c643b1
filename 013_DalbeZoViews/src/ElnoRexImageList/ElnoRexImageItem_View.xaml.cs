/*
 * Code-behind for the image item view; it only loads its markup.
 */
namespace DalbeZo.Views.ElnoRexImageList;

public partial class ElnoRexImageItem_View {
    public ElnoRexImageItem_View() {
        InitializeComponent();
    }
}
