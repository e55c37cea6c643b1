/*
 * A modal WinForms dialog that lets the user pick one weed observation from a crop planting's
 * field as the source to copy. SetCropPlanting must be called before the dialog is shown. It
 * stores the app, planting and user, wires the date list's selection event, preselects the field's
 * first observation and shows it in the read-only WPF view. Each later pick replaces
 * SelectedWeedObservation and refreshes that view. The footer buttons only set DialogResult, so
 * the caller reads SelectedWeedObservation after an OK result.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using DalbeZo.Views.Notes;

namespace DalbeZo.Views.Observations.WeedObservationEditorWPF
{
    public partial class SelectWeedObservationToCopyAsNew_Dialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Hidden from designer serialization so the form designer never writes this runtime-only
        /// value into InitializeComponent.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WeedObservation SelectedWeedObservation {get; set;}

        private CropRecordsApp _App;
        private CropPlanting _CropPlanting;
        private CropRecordsPCL.Models.IClientDeviceUser _clientDeviceUser;

        public SelectWeedObservationToCopyAsNew_Dialog()
        {
            // Centres the dialog over the form that shows it.
            StartPosition = FormStartPosition.CenterParent;
            InitializeComponent();
        }

        public void SetCropPlanting(CropRecordsApp app, CropPlanting cropPlanting, CropRecordsPCL.Models.IClientDeviceUser clientDeviceUser)
        {
            _App = app;
            _CropPlanting = cropPlanting;
            _clientDeviceUser = clientDeviceUser;

            weedObservation_SelectByDate_List1.SetCropPlanting(app, cropPlanting, null);
            // Removing before adding keeps a single subscription when SetCropPlanting runs more
            // than once, so one pick does not refresh the view twice.
            weedObservation_SelectByDate_List1.onWeedObservationSelected -= weedObservation_SelectByDate_List1_onWeedObservationSelected;
            weedObservation_SelectByDate_List1.onWeedObservationSelected += weedObservation_SelectByDate_List1_onWeedObservationSelected;
            List<WeedObservation> weedObservations = FieldManager.WeedObservations(cropPlanting.Field);
            // With no observations for the field, SelectedWeedObservation keeps its previous value
            // (null on first use), and that value is passed to the view.
            if (weedObservations.Count > 0)
            {
                SelectedWeedObservation = weedObservations[0];
            }
            weedObservationViewOnly1.SetWeedObservation(app, SelectedWeedObservation, clientDeviceUser);
        }

        private void weedObservation_SelectByDate_List1_onWeedObservationSelected(WeedObservation weedObservation)
        {
            this.SelectedWeedObservation = weedObservation;
            weedObservationViewOnly1.SetWeedObservation(_App, SelectedWeedObservation, _clientDeviceUser);
        }

        private void buttonCopy_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it and makes ShowDialog
            // return this value.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
