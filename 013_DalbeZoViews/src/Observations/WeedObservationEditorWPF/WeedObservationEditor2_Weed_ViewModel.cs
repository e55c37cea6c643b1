/*
 * Holds one weed detail of a weed observation as bindable strings and offers commands to edit or
 * delete it. The constructor and UpdateData copy the name, severity, stage and distribution from
 * the WeedObservationDetail entity into properties. Reload refreshes the entity first and then
 * repeats that copy. EditWeed opens a separate editor window on the same entity object, sized from
 * the parent view model's window, and DeleteWeed hands deletion to the entity.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.Observations.WeedObservationEditorWPF
{
    public class WeedObservationEditor2_Weed_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Set only by UpdateData. The public ID has no setter, so it follows the last entity
        /// passed in.
        /// </summary>
        Guid _weedObservationDetailId = Guid.Empty;
        public Guid WeedObservationDetailID
        {
            get { return _weedObservationDetailId; }
        }

        string _weedName = "";
        public string WeedName
        {
            get { return _weedName; }
            set
            {
                SetProperty(ref _weedName, value, () => WeedName);
            }
        }

        string _severity = "";
        public string Severity
        {
            get { return _severity; }
            set
            {
                SetProperty(ref _severity, value, () => Severity);
            }
        }

        string _weedStage = "";
        public string WeedStage
        {
            get { return _weedStage; }
            set
            {
                SetProperty(ref _weedStage, value, () => WeedStage);
            }
        }

        string _weedDistribution = "";
        public string WeedDistribution
        {
            get { return _weedDistribution; }
            set
            {
                SetProperty(ref _weedDistribution, value, () => WeedDistribution);
            }
        }

        /// <summary>
        /// Kept so that Reload and both commands act on the object whose fields were copied into
        /// the strings below.
        /// </summary>
        public WeedObservationDetail WeedObservationDetail { get; set; }

        /// <summary>
        /// Used only by EditWeed, to read the size of its ParentWindow.
        /// </summary>
        ViewModelBase parentViewModel;

        public WeedObservationEditor2_Weed_ViewModel(CropRecordsApp app, WeedObservationDetail weedObservationDetail, ViewModelBase parentViewModel)
        {
            App = app;

            this.parentViewModel = parentViewModel;

            UpdateData(weedObservationDetail);
        }

        public void UpdateData(WeedObservationDetail weedObservationDetail)
        {
            _weedObservationDetailId = weedObservationDetail.WeedObservationDetailID;
            // The entity is stored before the four properties are filled, because they are read
            // back from it.
            WeedObservationDetail = weedObservationDetail;
            WeedName = WeedObservationDetail.WeedName;
            Severity = WeedObservationDetail.Severity;
            WeedStage = WeedObservationDetail.WeedStage;
            WeedDistribution = WeedObservationDetail.Distribution;
        }

        public void Reload()
        {
            // Reloading the entity alone would leave the bound strings stale, so UpdateData
            // re-copies them from it.
            WeedObservationDetail.Reload();
            UpdateData(WeedObservationDetail);
        }

        #region Edit Weed Command

        ICommand _editWeedCommand;

        public ICommand EditWeedCommand
        {
            get
            {
                // The command is created on first read and reused afterwards.
                return this._editWeedCommand ?? (this._editWeedCommand = new DelegateCommand(EditWeed));
            }
        }

        void EditWeed()
        {
            // These 800 by 800 defaults apply when the parent has no window.
            int preferredWidth = 800;
            int preferredHeight = 800;

            if (this.parentViewModel.ParentWindow != null)
            {
                // The editor is kept 40 pixels smaller than the parent window and is capped at
                // 1200 wide and 800 high. For example, a 1000 by 700 parent gives 960 by 660, and
                // a 1500 by 900 parent gives 1460 by 860, which is cut to 1200 by 800.
                // Convert.ToInt32 rounds the double size to a whole number first.
                preferredWidth = Convert.ToInt32(this.parentViewModel.ParentWindow.Width) - 40;
                if (preferredWidth > 1200)
                    preferredWidth = 1200;

                preferredHeight = Convert.ToInt32(this.parentViewModel.ParentWindow.Height) - 40;
                if (preferredHeight > 800)
                    preferredHeight = 800;
            }

            WeedObservation_WeedEditor_ViewModel weedEditorViewModel = new WeedObservation_WeedEditor_ViewModel();
            // The editor view model is given the same WeedObservationDetail instance that this row
            // holds.
            weedEditorViewModel.SetWeedObservationDetail(this.WeedObservationDetail);

            App.DisplayWPFWindow(null, true, "Edit Weed", ResizeMode.CanResizeWithGrip, new WeedObservation_WeedEditor_Control(), weedEditorViewModel, preferredWidth, preferredHeight);
        }
        #endregion

        #region Delete Weed Command

        ICommand _deleteWeedCommand;

        public ICommand DeleteWeedCommand
        {
            get
            {
                return this._deleteWeedCommand ?? (this._deleteWeedCommand = new DelegateCommand(DeleteWeed));
            }
        }

        void DeleteWeed()
        {
            // Deletion is delegated to the entity; the strings held by this view model are left as
            // they were.
            WeedObservationDetail.Delete();
        }
        #endregion
    }
}
