/*
 * Code-behind for a view whose constructor only builds its XAML-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.ElnoRexAIModelUpload.ElnoRexAIModelUploadConnect
{
    public partial class ElnoRexAIModelUploadConnect_View
    {
        public ElnoRexAIModelUploadConnect_View()
        {
            InitializeComponent();
        }
    }
}
