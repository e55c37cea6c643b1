/*
 * WPF user control shell whose constructor loads its markup-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Mapping
{
    public partial class MappingLogisticsViewField : UserControl
    {
        public MappingLogisticsViewField()
        {
            this.InitializeComponent();
        }
    }
}
