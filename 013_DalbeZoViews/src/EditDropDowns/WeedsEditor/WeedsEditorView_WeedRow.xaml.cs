/*
 * Pairs a weed row control with a view model wrapping one Weed record. WeedLoadData stores the
 * record and copies its ID and name without saving, and later name edits are saved only when they
 * differ. The owner hands in two commands: checking the row runs one so the owner can recompute
 * its menu state, and the row's own select button runs the other with the row as argument.
 * IsActiveRow drives the row's background brush.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.WeedsEditor
{
	/// <summary>
	/// Interaction logic for WeedsEditorView_WeedRow.xaml
	/// </summary>
	public partial class WeedsEditorView_WeedRow : UserControl
	{
		public WeedsEditorView_WeedRow()
		{
			InitializeComponent();
          
        }
	}

    public class WeedsEditorView_WeedRow_ViewModel : ViewModelBase
    {
        #region Public Members

        public Weed Weed { get { return weed; } }
        public System.Guid WeedID { get { return weedID; } }

        public string WeedName
        {
            get
            {
                return weedName;
            }
            set
            {
                weedName = value;
                OnPropertyChanged("WeedName");
                // Loading writes the field directly, so only a real edit reaches Save; retyping
                // the same name saves nothing.
                if (weed.WeedName != weedName)
                {
                    weed.WeedName = weedName;
                    weed.Save();
                }
            }
        }

        public bool IsActiveRow
        {
            get { return isActiveRow; }
            set
            {
                isActiveRow = value;
                OnPropertyChanged("IsActiveRow");
                // Highlighted rows get LightSkyBlue and others Transparent; the owner sets this
                // for the selected row and clears it on the rest.
                if (isActiveRow)
                {
                    ChangeBackGround = Brushes.LightSkyBlue;
                }
                else
                {
                    ChangeBackGround = Brushes.Transparent;
                }
            }
        }

        public Brush ChangeBackGround
        {
            get { return changeBackGround; }
            set
            {
                changeBackGround = value;
                OnPropertyChanged("ChangeBackGround");

            }
        }
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                // The field is stored before the command runs, so a check over the owner's rows
                // already counts this row; with no command assigned, nothing happens.
                OnRefreshButtonIsEnabledCommand?.Execute(this);
                OnPropertyChanged("IsChecked");
            }
        }
        #endregion


        #region Public Actions

        public void WeedLoadData(Weed weed)
        {
            this.weed = weed;
            weedID = this.weed.WeedID;
            weedName = this.weed.WeedName;

            // Only a change notice is raised; IsActiveRow and IsChecked are left as they were, so
            // a reload keeps the row's highlight and check.
            this.OnPropertyChanged(nameof(this.WeedName));
        }
        #endregion

        #region Public Variables

        public  RelayCommand<WeedsEditorView_WeedRow_ViewModel> OnRefreshButtonIsEnabledCommand { get { return onRefreshButtonIsEnabledCommand; } set { onRefreshButtonIsEnabledCommand = value; } }
        public RelayCommand<WeedsEditorView_WeedRow_ViewModel> OnSelectWeedButtonCommand { get { return onSelectWeedButtonCommand; } set { onSelectWeedButtonCommand = value; } }
        #endregion

        #region Private

        private Weed weed;
        private string weedName;
        private bool isActiveRow;
        private Brush changeBackGround;
        private bool isChecked;
        private RelayCommand<WeedsEditorView_WeedRow_ViewModel> onRefreshButtonIsEnabledCommand;
        private RelayCommand<WeedsEditorView_WeedRow_ViewModel> onSelectWeedButtonCommand;
        private System.Guid weedID = System.Guid.Empty;

        private System.Windows.Input.ICommand selectWeedButtonCommand;
        #endregion

        #region Properties
        /// <summary>
        /// Created once on first read. It forwards to OnSelectWeedButtonCommand with this row, and
        /// does nothing if no command was wired.
        /// </summary>
        public System.Windows.Input.ICommand SelectWeedButtonCommand
        {
            get
            {
                if (selectWeedButtonCommand == null)
                {
                    selectWeedButtonCommand = new DelegateCommand(SelectWeedButtonAction);
                }
                return selectWeedButtonCommand;
            }
        }

        private void SelectWeedButtonAction()
        {
            OnSelectWeedButtonCommand?.Execute(this);
        }
        #endregion  

    }

}
