/*
 * Holds the release notes text for its view. The text stays at a placeholder until SetApp loads it
 * from the assembly resources.
 */
namespace DalbeZo.Views.ReleaseNotes
{

    public class ReleaseNotes_View_ViewModel : ViewModelBase
    {
        string _releaseNotes = "default notes";
        public string ReleaseNotes
        {
            get { return this._releaseNotes; }
            set
            {
                this._releaseNotes = value;
                this.RaisePropertyChanged("ReleaseNotes");
            }
        }

        public ReleaseNotes_View_ViewModel()
        {
            this.HeaderText = string.Format("Release Notes");
        }

        public void SetApp(CropRecordsApp app)
        {
            this.App = app;
            this.ReleaseNotes = this.GetReleaseNotesText();
        }

        /// <summary>
        /// Reads the ReleaseNotes resource; if reading throws, the exception is swallowed and an
        /// empty string is returned, so the view shows blank notes instead of the placeholder.
        /// </summary>
        string GetReleaseNotesText()
        {
            string releaseNotesText = "";
            try
            {
                releaseNotesText = Properties.Resources.ReleaseNotes;
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return releaseNotesText;
        }
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
