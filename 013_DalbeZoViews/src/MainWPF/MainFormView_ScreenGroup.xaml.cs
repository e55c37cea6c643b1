/*
 * Groups screen tiles under a collapsible heading and filters them as a unit. AddScreen builds
 * each screen view model and appends it to Screens. ApplySearchTextFilter passes the search text
 * to every screen, hides the group when none of them stays visible, and expands it when a
 * non-empty search leaves matches. Like the screens, the group's IsVisible combines its own filter
 * flag with its permission flag.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Input;
using System.ComponentModel;
using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using DalbeZo.Views.MainWPF.MainSelectUsers;
using DalbeZo.Helper;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using DalbeZo.Services;
using ReactiveUI;

namespace DalbeZo.Views.MainWPF
{
    /// <summary>
    /// A main form view to contain screen groups
    /// </summary>
    public partial class MainFormView_ScreenGroup : UserControl
    {
        public MainFormView_ScreenGroup()
        {
            InitializeComponent();
        }
    }
    /// <summary>
    /// A screen group view model
    /// </summary>
    public class MainFormView_ScreenGroup_ViewModel : ViewModelBase
    {
        private bool _isExpanded;
        /// <summary>
        /// BindingList raises list-change events, so screens added here appear in a bound view
        /// without a separate notification.
        /// </summary>
        public BindingList<MainFormView_Screen_ViewModel> Screens { get; set; } = new BindingList<MainFormView_Screen_ViewModel>();
        private string _screenGroupName = "";
        public string ScreenGroupName { get { return _screenGroupName; } set { _screenGroupName = value; RaisePropertyChanged("ScreenGroupName"); } }

        public bool IsExpanded { get { return _isExpanded; } set { _isExpanded = value; RaisePropertyChanged("IsExpanded"); } }

        private bool _isFiltered;
        public bool IsFiltered
        {
            get
            {
                return _isFiltered;
            }
            set { _isFiltered = value; OnPropertyChanged("IsFiltered"); OnPropertyChanged("IsVisible"); }
        }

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


        private ICommand _toggleSectionExpandedCommand;

        public ICommand ToggleSectionExpandedCommand
        {
            get
            {
                return _toggleSectionExpandedCommand ?? (_toggleSectionExpandedCommand = new DelegateCommand(ToggleSectionExpandedAction));
            }
        }
        private void ToggleSectionExpandedAction()
        {
            // Goes through the property so the IsExpanded notification fires.
            IsExpanded = !IsExpanded;
        }

        public MainFormView_ScreenGroup_ViewModel(CropRecordsApp app, TabbedView.Tab_Navigator tab_Navigator, string screenGroupName) : base()
        {
            App = app;
            this.TabbedView = this.TabbedView;
            ScreenGroupName = screenGroupName;
        }

        public MainFormView_Screen_ViewModel AddScreen(string screenName, string imageResourceName, Action onButtonPressedAction)
        {
            // An empty name falls back to the default icon; a null name is passed through
            // unchanged.
            if (imageResourceName == "")
            {
                imageResourceName = "diamond_blue.ico";
            }


            MainFormView_Screen_ViewModel screenInfo = new MainFormView_Screen_ViewModel(App, this.TabbedView, screenName, imageResourceName, onButtonPressedAction);
            Screens.Add(screenInfo);
            // The new screen view model is returned so the caller can set its UserHasPermission or
            // keep a reference to it.
            return screenInfo;
        }


        /// <summary>Filters the screens by the search text and expands the group when any of them remain visible</summary>
        internal void ApplySearchTextFilter(string searchText)
        {
            // Screens are filtered first, because the group's state below is read from their
            // updated IsVisible values.
            foreach (MainFormView_Screen_ViewModel screen in Screens)
            {
                screen.ApplySearchTextFilter(searchText);
            }

            // A screen's IsVisible also includes its permission, so a group whose only matching
            // screens are not permitted is hidden too, and an empty Screens list always counts as
            // filtered. Example: with three screens and one matching the search, Any is true and
            // the group stays shown.
            bool isFiltered = !Screens.Any(t => t.IsVisible == true);
            if (isFiltered != _isFiltered)
            {
                // The property setter raises the IsFiltered and IsVisible change notifications.
                IsFiltered = isFiltered;
            }

            // The group expands on its own only for a non-empty search with matches; clearing the
            // search never collapses a group that a search expanded.
            if (!_isFiltered && searchText != "")
            {
                if (!_isExpanded)
                {
                    IsExpanded = true;
                }
            }
        }
    }
}
