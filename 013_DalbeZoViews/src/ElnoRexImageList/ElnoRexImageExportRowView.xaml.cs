/*
 * Code-behind for the export row view; it loads its markup, then applies the current application
 * theme to the view.
 */
using DalbeZo.Services;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRexImageList
{
    public partial class ElnoRexImageExportRowView {
        public ElnoRexImageExportRowView() {
            InitializeComponent();
            ApplicationThemeManager.Apply(this);
        }
    }
}
