/*
 * Read-only view models for the parts of a weed observation shown on screen: crop and stage, crop
 * health, disease, insect, and notes with their attached files. Each detail model holds the ID of
 * its database record. Reload builds that record again from App.NavigationState.dbinfo and the
 * stored ID, then passes it to the matching Set method, which copies the display strings and the
 * ID back. Because Reload reads whatever ID is stored, the ID has to be set, by a Set call or the
 * property, and App has to be given in the constructor before Reload runs. Each display setter
 * raises a change notice so bound views update.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.IO;
using WeedObservation = CropRecordsClientDB.WeedObservation;
using WeedObservationDetail = CropRecordsClientDB.WeedObservationDetail;

namespace DalbeZo.Views.Observations.WeedObservationEditorWPF
{
    /// <summary>
    /// Shows a planted crop and variety with an optional weed observation crop stage; both IDs
    /// start empty.
    /// </summary>
    public class WeedObservationViewOnly_CropAndStage_ViewModel : ViewModelBase
    {
        string _CropName = "";
        public string CropName
        {
            get { return _CropName; }
            set
            {
                _CropName = value;
                OnPropertyChanged("CropName");
            }
        }

        string _CropStage = "";
        public string CropStage
        {
            get { return _CropStage; }
            set
            {
                _CropStage = value;
                OnPropertyChanged("CropStage");
            }
        }

        /// <summary>
        /// Both IDs are set by SetCropPlantingVarietyAndCropStage and read by Reload to rebuild the
        /// records.
        /// </summary>
        public Guid CropPlantingVarietyID { get; set; }
        public Guid WeedObservationCropStageID { get; set; }

        public WeedObservationViewOnly_CropAndStage_ViewModel(CropRecordsApp app)
        {
            this.App = app;
            this.CropPlantingVarietyID = Guid.Empty;
            this.WeedObservationCropStageID = Guid.Empty;
        }

        public void Reload()
        {
            CropPlantingVariety cropPlantingVariety = new CropPlantingVariety(App.NavigationState.dbinfo, this.CropPlantingVarietyID);

            // The crop variety is always looked up. The stage lookup is skipped when its ID is
            // empty, and null is passed on instead.
            WeedObservationCropStage weedObservationCropStage = null;
            if (WeedObservationCropStageID != Guid.Empty)
                weedObservationCropStage = new WeedObservationCropStage(App.NavigationState.dbinfo, this.WeedObservationCropStageID);

            SetCropPlantingVarietyAndCropStage(cropPlantingVariety, weedObservationCropStage);



        }


        /// <summary>
        /// The stage may be null, but the crop variety may not, because its members are read
        /// straight away.
        /// </summary>
        public void SetCropPlantingVarietyAndCropStage(CropPlantingVariety cropPlantingVariety, WeedObservationCropStage? weedObservationCropStage)
        {


            this.CropName = cropPlantingVariety.CropAndVarietyPlantedString;
            this.CropPlantingVarietyID = cropPlantingVariety.CropPlantingVarietyID;



            // A null stage clears both the stage ID and its text, so a stage left from an earlier
            // call never stays on screen next to a new crop.
            if (weedObservationCropStage != null)
            {
                this.WeedObservationCropStageID = weedObservationCropStage.WeedObservationCropStageID;
                this.CropStage = weedObservationCropStage.CropStage;
            }
            else
            {
                this.WeedObservationCropStageID = Guid.Empty;
                this.CropStage = "";
            }
        }
    }

    /// <summary>
    /// Shows a crop health detail's name, severity and distribution. The disease and insect models
    /// below follow the same pattern with their own detail types.
    /// </summary>
    public class WeedObservationViewOnly_CropHealth_ViewModel : ViewModelBase
    {
        string _CropHealthName = "";
        public string CropHealthName
        {
            get { return _CropHealthName; }
            set
            {
                _CropHealthName = value; RaisePropertyChanged("CropHealthName");
            }
        }

        string _Severity = "";
        public string Severity
        {
            get { return _Severity; }
            set
            {
                _Severity = value; RaisePropertyChanged("Severity");
            }
        }

        string _Distribution = "";
        public string Distribution
        {
            get { return _Distribution; }
            set
            {
                _Distribution = value; RaisePropertyChanged("Distribution");
            }
        }

        public Guid CropHealthObservationDetailID { get; set; }

        public WeedObservationViewOnly_CropHealth_ViewModel(CropRecordsApp app)
        {
            this.App = app;
            this.CropHealthObservationDetailID = Guid.Empty;
        }

        public void Reload()
        {
            CropHealthObservationDetail cropHealthObservationDetail = new CropHealthObservationDetail(App.NavigationState.dbinfo, this.CropHealthObservationDetailID);
            // Reload goes through SetCropHealthObservationDetail, so the displayed fields and the
            // ID are set the same way as on a first load.
            SetCropHealthObservationDetail(cropHealthObservationDetail);
        }

        public void SetCropHealthObservationDetail(CropHealthObservationDetail cropHealthObservationDetail)
        {
            this.CropHealthName = cropHealthObservationDetail.CropHealthName;
            this.Severity = cropHealthObservationDetail.Severity;
            this.Distribution = cropHealthObservationDetail.Distribution;

            // The ID is copied from the same detail as the fields, so it always names the record
            // whose fields are displayed.
            this.CropHealthObservationDetailID = cropHealthObservationDetail.CropHealthObservationDetailID;
        }
    }

    public class WeedObservationViewOnly_Disease_ViewModel : ViewModelBase
    {
        string _DiseaseName = "";
        public string DiseaseName
        {
            get { return _DiseaseName; }
            set
            {
                _DiseaseName = value; RaisePropertyChanged("DiseaseName");
            }
        }

        string _Severity = "";
        public string Severity
        {
            get { return _Severity; }
            set
            {
                _Severity = value; RaisePropertyChanged("Severity");
            }
        }

        string _Distribution = "";
        public string Distribution
        {
            get { return _Distribution; }
            set
            {
                _Distribution = value; RaisePropertyChanged("Distribution");
            }
        }

        public Guid DiseaseObservationDetailID { get; set; }

        public WeedObservationViewOnly_Disease_ViewModel(CropRecordsApp app)
        {
            this.App = app;
            this.DiseaseObservationDetailID = Guid.Empty;
        }

        public void Reload()
        {
            // This is the same round trip as in the crop health model: build the detail from the
            // stored ID, then copy the fields and ID through the Set method.
            DiseaseObservationDetail diseaseObservationDetail = new DiseaseObservationDetail(App.NavigationState.dbinfo, this.DiseaseObservationDetailID);
            SetDiseaseObservationDetail(diseaseObservationDetail);
        }

        public void SetDiseaseObservationDetail(DiseaseObservationDetail diseaseObservationDetail)
        {
            this.DiseaseName = diseaseObservationDetail.DiseaseName;
            this.Severity = diseaseObservationDetail.Severity;
            this.Distribution = diseaseObservationDetail.Distribution;

            this.DiseaseObservationDetailID = diseaseObservationDetail.DiseaseObservationDetailID;
        }
    }

    public class WeedObservationViewOnly_Insect_ViewModel : ViewModelBase
    {
        string _InsectName = "";
        public string InsectName
        {
            get { return _InsectName; }
            set
            {
                _InsectName = value; RaisePropertyChanged("InsectName");
            }
        }

        string _Severity = "";
        public string Severity
        {
            get { return _Severity; }
            set
            {
                _Severity = value; RaisePropertyChanged("Severity");
            }
        }

        string _Distribution = "";
        public string Distribution
        {
            get { return _Distribution; }
            set
            {
                _Distribution = value; RaisePropertyChanged("Distribution");
            }
        }

        public Guid InsectObservationDetailID { get; set; }
        public WeedObservationViewOnly_Insect_ViewModel(CropRecordsApp app)
        {
            this.App = app;
            this.InsectObservationDetailID = Guid.Empty;
        }

        public void Reload()
        {
            // Insect details take the same path: the detail is rebuilt from
            // InsectObservationDetailID, then copied through SetInsectObservationDetail.
            InsectObservationDetail insectObservationDetail = new InsectObservationDetail(App.NavigationState.dbinfo, this.InsectObservationDetailID);
            SetInsectObservationDetail(insectObservationDetail);
        }

        public void SetInsectObservationDetail(InsectObservationDetail insectObservationDetail)
        {
            this.InsectName = insectObservationDetail.InsectName;
            this.Severity = insectObservationDetail.Severity;
            this.Distribution = insectObservationDetail.Distribution;

            this.InsectObservationDetailID = insectObservationDetail.InsectObservationDetailID;


        }
    }

    /// <summary>
    /// One attached file of a note, with its display name and path, both starting empty rather than
    /// null. Unlike the other models it has no App and raises no change notices, so changes to
    /// FileName or FilePath after binding are not pushed to the view.
    /// </summary>
    public class WeedObservationViewOnly_NoteFile_ViewModel
    {
        public string FileName { get; set; }
        public string FilePath { get; set; }

        #region View Note File Command

        ICommand _ViewNoteFileCommand;

        public ICommand ViewNoteFileCommand
        {
            get
            {
                // The command is made on first read and cached, so every binding gets the same
                // instance.
                return this._ViewNoteFileCommand ?? (this._ViewNoteFileCommand = new DelegateCommand(ViewNoteFile));
            }
        }

        void ViewNoteFile()
        {

        }

        #endregion


        public WeedObservationViewOnly_NoteFile_ViewModel()
        {
            this.FileName = "";
            this.FilePath = "";
        }
    }

    /// <summary>
    /// One note of the observation: its text, a short creation date, and a list of attachment
    /// models that starts empty.
    /// </summary>
    public class WeedObservationViewOnly_Note_ViewModel : ViewModelBase
    {
        public Guid NoteID { get; set; }

        string _NoteText = "";
        public string NoteText
        {
            get { return _NoteText; }
            set
            {
                _NoteText = value;
                RaisePropertyChanged("NoteText");
            }
        }

        string _NoteDate = "";
        public string NoteDate
        {
            get { return _NoteDate; }
            set
            {
                _NoteDate = value;
                RaisePropertyChanged("NoteDate");
            }
        }

        public BindingList<WeedObservationViewOnly_NoteFile_ViewModel> NoteAttachments { get; set; }


        public WeedObservationViewOnly_Note_ViewModel(CropRecordsApp app)
        {
            this.App = app;
            this.NoteText = "";
            this.NoteDate = "";
            this.NoteAttachments = new BindingList<WeedObservationViewOnly_NoteFile_ViewModel>();
        }

        public void Reload()
        {
            Note note = new Note(App.NavigationState.dbinfo, this.NoteID);
        }

        public void SetNote(Note note)
        {
            // SetNote copies the ID, text and date but leaves NoteAttachments untouched.
            this.NoteID = note.NoteID;

            this.NoteText = note.NoteText;

            DateTime d = note.DateCreated;
            // ToLocalTime treats an Unspecified-kind value as UTC and returns a Local-kind value
            // unchanged. Then "MMM d" gives the abbreviated month and the day, with no leading
            // zero and no year, in the current culture.
            d = d.ToLocalTime();
            this.NoteDate = d.ToString("MMM d");
        }
    }
}
