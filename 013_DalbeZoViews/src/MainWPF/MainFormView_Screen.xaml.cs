/*
 * Backs one clickable screen tile on the main form: a UserControl whose view model holds the
 * tile's name, icon resource and the action to run when it is clicked. Visibility combines two
 * separate flags, the search filter and the user's permission, and each flag's setter raises
 * IsVisible as well, so bound views refresh. The owning screen group creates these view models and
 * calls ApplySearchTextFilter on them.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Input;
using CropRecordsWPF;
using DalbeZo.Helper;

using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Forms.Integration;
using CropRecordsPCL.Helper;

namespace DalbeZo.Views.MainWPF
{
    /// <summary>
    /// Interaction logic for MainFormView_Screen.xaml
    /// </summary>
    public partial class MainFormView_Screen : UserControl
    {
        public MainFormView_Screen()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// The view model for a screen on the main form window
    /// </summary> 
    public class MainFormView_Screen_ViewModel : ViewModelBase
    {
        private string _screenName = "";
        public string ScreenName { get { return _screenName; } set { _screenName = value; RaisePropertyChanged("ScreenName"); } }

        /// <summary>
        /// Default icon resource name, replaced by whatever the constructor receives; the group's
        /// AddScreen substitutes this same name when it is given an empty one.
        /// </summary>
        private string resourceName = "diamond_blue.ico";

        public string ResourceName { get { return resourceName; } set { resourceName = value; RaisePropertyChanged("ResourceName"); } }
        private Action onButtonPressedAction;

        private bool _isFiltered;
        public bool IsFiltered
        {
            get
            {
                return _isFiltered;
            }
            set { _isFiltered = value; OnPropertyChanged("IsFiltered"); OnPropertyChanged("IsVisible"); }
        }

        /// <summary>
        /// True only when the screen is neither filtered out by search nor lacking permission, so a
        /// matching screen the user may not open stays hidden. It has no setter and changes only
        /// through the IsFiltered and UserHasPermission setters, which both raise its notification.
        /// </summary>
        public bool IsVisible
        { get { return !_isFiltered && _userHasPermission; } }

        private bool _userHasPermission = true;
        public bool UserHasPermission
        {
            get
            {
                return _userHasPermission;
            }
            set
            {
                _userHasPermission = value;
                OnPropertyChanged("UserHasPermission");
                OnPropertyChanged("IsVisible");

            }
        }

        private ICommand _screenClickedCommand;

        /// <summary>Depending on the specific buttons use, will execute code to change which control is displayed in the tabbed view</summary>
        public ICommand ScreenClickedCommand
        {
            get
            {
                // Created on first read and cached, so every read returns the same command.
                return _screenClickedCommand ?? (_screenClickedCommand = new DelegateCommand(ScreenClickedAction));
            }
        }
        /// <summary>
        /// Performs the subscribed action, if one is set
        /// </summary>
        private void ScreenClickedAction()
        {
            // A null action makes the click do nothing.
            onButtonPressedAction?.Invoke();
        }

        public MainFormView_Screen_ViewModel(CropRecordsApp app, TabbedView.TabbedView_ViewModel tabbedView, string screenName, string imageResourceName, Action onButtonPressedAction) : base()
        {
            App = app;
            this.TabbedView = tabbedView;
            ScreenName = screenName;
            ResourceName = imageResourceName;
            this.onButtonPressedAction = onButtonPressedAction;
        }

        internal void ApplySearchTextFilter(string searchText)
        {
            // An empty search clears the filter, so the screen shows again if permission allows;
            // any other text hides the screen when LooseCompare of its name against the text
            // returns false.
            if (searchText == "")
            {
                IsFiltered = false;
                return;
            }
            IsFiltered = !_screenName.LooseCompare(searchText);
        }
    }
}
