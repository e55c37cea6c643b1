/*
 * Code-behind for the tissue test field area list view; its constructor only builds the
 * XAML-defined interface.
 */
using CropRecordsWPF;
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.TissueTestFieldAreas
{
    public partial class TissueTestFieldAreasView : UserControl
    {
        #region Constructor/Destructor

        public TissueTestFieldAreasView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
