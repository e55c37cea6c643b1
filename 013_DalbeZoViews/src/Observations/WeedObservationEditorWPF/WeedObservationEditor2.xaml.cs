/*
 * A WPF user control that edits a weed observation through bindings to a view model.
 * SetWeedObservation builds a new view model on each call and loads the observation into it. Only
 * then does it assign the view model as DataContext, so bindings start from loaded data.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

using CropRecordsWPF;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard;
using DalbeZo.Views.Notes;


namespace DalbeZo.Views.Observations.WeedObservationEditorWPF
{
    /// <summary>
    /// Interaction logic for WeedObservationEditor2.xaml
    /// </summary>
    public partial class WeedObservationEditor2 : System.Windows.Controls.UserControl
    {
        private WeedObservationEditor2_ViewModel _ViewModel;

        public WeedObservationEditor2()
        {
            InitializeComponent();
        }

        public void SetWeedObservation(CropRecordsApp app, WeedObservation weedObservation)
        {
            _ViewModel = new WeedObservationEditor2_ViewModel();
            _ViewModel.LoadWeedObservation(app, weedObservation);
            DataContext = _ViewModel;
        }
    }
}
