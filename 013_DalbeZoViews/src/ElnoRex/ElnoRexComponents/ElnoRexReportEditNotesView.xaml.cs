/*
 * Edits a single note shared across a set of crop plantings. Initialize stores the plantings and
 * builds a comma-joined list of their distinct crop groups. It then loads existing ElnoRex
 * crop-planting notes for them and fills in a blank note for any planting without one. Save copies
 * the selected note's text onto every loaded note, saves each one and raises SaveClicked.
 * CloseCommand only raises CloseClicked.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System.ComponentModel;
using System.Windows.Controls;


namespace DalbeZo.Views.ElnoRex.ElnoRexComponents
{
    /// <summary>
    /// Interaction logic for ElnoRexReportEditNotesView.xaml
    /// </summary>
    public partial class ElnoRexReportEditNotesView : UserControl
    {
        public ElnoRexReportEditNotesView()
        {
            InitializeComponent();
        }
    }

    [SRDITransient]
    public class ElnoRexReportEditNotesViewModel : ViewModelBase, INotifyPropertyChanged
    {
        /// <summary>
        /// LoadNotes appends to this list in place, so those additions raise no Notes change
        /// notification.
        /// </summary>
        private List<Note> _notes = [];

        public string CropGroup { get; set; } = string.Empty;

        public List<Note> Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                _notes = value;
                RaisePropertyChanged("Notes");
            }
        }

        private Note _selectedNote = default!;
        public Note SelectedNote
        {
            get
            {
                return _selectedNote;
            }
            set
            {
                _selectedNote = value;
                RaisePropertyChanged("SelectedNote");
            }
        }




        private List<CropPlanting> _cropPlantings = [];
        public List<CropPlanting> CropPlantings
        {
            get { return _cropPlantings; }
            set
            {
                _cropPlantings = value;
                RaisePropertyChanged("CropPlantings");
            }
        }

        /// <summary>
        /// A null or empty list leaves CropPlantings and CropGroup as they were, and LoadNotes then
        /// returns at once if no plantings are held. For example, groups "Corn", "Corn", "" and
        /// "Soy" give CropGroup "Corn, Soy".
        /// </summary>
        public void Initialize(DBInfo dbInfo, List<CropPlanting> cropPlantings)
        {
            if (cropPlantings is not null && cropPlantings.Count > 0)
            {
                CropPlantings = cropPlantings;
                List<string> cropGroupList = cropPlantings.
                    Select(x => x.CropGroup()).
                    Where(cg => !string.IsNullOrEmpty(cg)).
                    Distinct().
                    ToList();

                CropGroup = string.Join(", ", cropGroupList);
            }

            LoadNotes(dbInfo);
        }

        private void LoadNotes(DBInfo dbInfo)
        {
            // Returning here leaves Notes as it was and SelectedNote unset.
            if (_cropPlantings is null || !_cropPlantings.Any())
                return;

            List<Guid> cropPlantingIds =
                [.. _cropPlantings.Select(x => x.CropPlantingID)];

            var notes = Note_Manager.GetNotesForParentRowIds(dbInfo, cropPlantingIds, CropRecordsPCL.Models.NoteType.ElnoRexCropPlantingNote);

            // This gives one note per planting, in planting order. If several stored notes share a
            // parent id, only the first one found is used.
            foreach (var cropPlanting in _cropPlantings)
            {
                Note? note = notes.FirstOrDefault(x => x.ParentRowID == cropPlanting.CropPlantingID);
                if (note is null)
                    Notes.Add(new Note(dbInfo)
                    {
                        NoteText = string.Empty,
                        ParentRowID = cropPlanting.CropPlantingID,
                        NoteType = CropRecordsPCL.Models.NoteType.ElnoRexCropPlantingNote
                    });
                else
                    Notes.Add(note);
            }

            // At least one planting reached the loop, so Notes is not empty here and First cannot
            // throw.
            SelectedNote = Notes.First();
        }

        public delegate void SaveNoteHandler();
        public delegate void CloseHandler();
        public event SaveNoteHandler? SaveClicked;
        public event CloseHandler? CloseClicked;

        private void Save()
        {
            // With no notes loaded this returns before SaveClicked is raised.
            if (Notes.Count == 0)
                return;

            foreach(Note note in Notes)
            {
                // Every note takes the selected note's text, so one edit is written to all
                // plantings.
                note.NoteText = SelectedNote.NoteText;
                note.Save();
            }

            SaveClicked?.Invoke();
        }

        private void Close()
        {
            CloseClicked?.Invoke();
        }

        /// <summary>
        /// Each read of these properties builds a new command object.
        /// </summary>
        public CropRecordsWPF.DelegateCommand SaveCommand => new(Save);
        public CropRecordsWPF.DelegateCommand CloseCommand => new(Close);
    }
}
