/*
 * Code-behind for the bay map observation editor user control, which only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.BayMaps.BayMapObservationEditor {
    public partial class BayMapObservationEditorView : UserControl {
        public BayMapObservationEditorView() {
            InitializeComponent();
        }
    }
}
