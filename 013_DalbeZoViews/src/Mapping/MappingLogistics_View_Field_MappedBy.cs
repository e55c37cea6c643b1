/*
 * WPF user control shell whose constructor loads its markup-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Mapping
{
    public partial class MappingLogistics_View_Field_MappedBy : UserControl
    {
        public MappingLogistics_View_Field_MappedBy()
        {
            this.InitializeComponent();
        }
    }
}
