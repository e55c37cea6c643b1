/*
 * Code-behind for one row of the tissue test field area list; the constructor only builds the XAML
 * layout and holds no other logic.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System.Windows.Controls;


namespace DalbeZo.Views.EditDropDowns.TissueTestFieldAreas
{
    /// <summary>
    /// Interaction logic for TissueTestFieldAreasView_Row.xaml
    /// </summary>
    public partial class TissueTestFieldAreasView_Row : UserControl
    {
        #region Constructor/Destructor

        public TissueTestFieldAreasView_Row()
        {
            InitializeComponent();
        }

        #endregion // Constructor/Destructor
    }
}
