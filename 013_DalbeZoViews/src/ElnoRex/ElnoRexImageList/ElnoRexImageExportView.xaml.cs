using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRex.ElnoRexImageList {
    public partial class ElnoRexImageExportView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        public ElnoRexImageExportView()
         {
            this.InitializeComponent();
            ApplicationThemeManager.Apply(this);
         }
    }
}
