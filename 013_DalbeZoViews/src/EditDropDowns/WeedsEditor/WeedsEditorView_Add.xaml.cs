/*
 * Contains a user control for editing a weed's name and that control's view model. WeedLoadData
 * binds the view model to an existing Weed and copies its ID and name. The OK command writes the
 * edited name back, saving only when it changed, and then closes the parent window. An empty name
 * shows a message and leaves the window open, while Cancel closes the window without saving
 * anything.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsWPF;
using System.Windows.Input;
using CropRecordsClientDB;
using System;

namespace DalbeZo.Views.EditDropDowns.WeedsEditor
{
    /// <summary>
    /// Interaction logic for WeedsEditorView_AddWeedView.xaml
    /// </summary>
    public partial class WeedsEditorView_AddWeedView : UserControl
    {
        public WeedsEditorView_AddWeedView()
        {
            InitializeComponent();
        }
    }
    public class WeedsEditorView_AddWeedView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Set only by WeedLoadData. OkWeed reads it, so WeedLoadData has to run before OK is
        /// pressed.
        /// </summary>
        private Weed weed;

        /// <summary>
        /// Stays Guid.Empty until WeedLoadData copies in the weed's ID.
        /// </summary>
        public Guid WeedID = Guid.Empty;

        public WeedsEditorView_AddWeedView_ViewModel()
        {
        }

        private string weedName;

        public string WeedName
        {
            get { return weedName; }
            set
            {
                weedName = value;
                OnPropertyChanged("WeedName");
            }
        }
        public void WeedLoadData(Weed weed)
        {
            this.weed = weed;

            WeedID = this.weed.WeedID;
            this.WeedName = this.weed.WeedName;
        }

        public ICommand okButtonCommand;

        public ICommand OkButtonCommand => okButtonCommand ??= new DelegateCommand(OkWeed);

        private void OkWeed()
        {
            if (this.WeedName != "" )
            {
                bool flag = false;

                // Comparing first means an unchanged name closes the window without a save.
                if (weed.WeedName != WeedName)
                {
                    weed.WeedName = WeedName;
                    flag = true;
                }

                if (flag)
                {
                    weed.Save();
                }
                CloseParentWindow();
            }
            else
            {
                MessageBox.Show("Please enter Name to proceed");
                return;
            }
        }

        public ICommand cancelButtonCommand;

        public ICommand CancelButtonCommand => cancelButtonCommand ??= new DelegateCommand(CancelWeed);
        private void CancelWeed()
        {
            CloseParentWindow();
        }
    }
}
