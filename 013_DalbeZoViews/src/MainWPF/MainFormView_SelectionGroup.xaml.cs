/*
 * Backs a collapsible group of option tiles on the main form. AddOption builds each option view
 * model with its click and refresh callbacks and appends it to Options. The toggle and close
 * commands change IsExpanded and then raise OnExpandedChanged, so a subscriber can react whenever
 * the group is opened or closed through them.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Input;
using System.ComponentModel;
using CropRecordsWPF;
using DalbeZo.Helper;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.Helper;

namespace DalbeZo.Views.MainWPF
{
    /// <summary>
    /// A view for a selection group on the main window
    /// </summary>
    public partial class MainFormView_SelectionGroup : UserControl
    {
        public MainFormView_SelectionGroup()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// An option group on the main form window
    /// </summary>
    public class MainFormView_SelectionGroup_ViewModel : ViewModelBase
    {
        private bool _isExpanded;

        private ICommand _toggleSectionExpandedCommand;

        /// <summary>
        /// BindingList raises list-change events, so options added through AddOption appear in a
        /// bound view without a separate notification.
        /// </summary>
        public BindingList<MainFormView_SelectionGroup_Option_ViewModel> Options { get; set; } = new BindingList<MainFormView_SelectionGroup_Option_ViewModel>();
        private string _selectionGroupName = "";
        public string SelectionGroupName { get { return _selectionGroupName; } set { _selectionGroupName = value; RaisePropertyChanged("SelectionGroupName"); } }

        public bool IsExpanded { get { return _isExpanded; } set { _isExpanded = value; RaisePropertyChanged("IsExpanded"); } }
        private bool _isVisible = true;
        /// <summary>
        /// Unlike the screen group, visibility here is a plain settable flag with no filter or
        /// permission logic; whoever owns the group sets it.
        /// </summary>
        public bool IsVisible { get { return _isVisible; } set { _isVisible = value; RaisePropertyChanged("IsVisible"); } }

        /// <summary>Toggles whether the section is expanded</summary>
        public ICommand ToggleSectionExpandedCommand
        {
            get
            {
                // Built on first read and cached, so the same command is returned each time.
                return _toggleSectionExpandedCommand ?? (_toggleSectionExpandedCommand = new DelegateCommand(ToggleSectionExpandedAction));
            }
        }
        private void ToggleSectionExpandedAction()
        {
            IsExpanded = !IsExpanded;
            // Raised after IsExpanded has changed, so handlers read the new state.
            OnExpandedChanged?.Invoke();
        }

        public delegate void ExpandedChangedEvent();
        public event ExpandedChangedEvent OnExpandedChanged;

        private ICommand _closeSectionCommand;

        /// <summary>Collapses the section of this view model</summary>
        public ICommand CloseSectionCommand
        {
            get
            {
                return _closeSectionCommand ?? (_closeSectionCommand = new DelegateCommand(CloseSectionAction));
            }
        }
        public void CloseSectionAction()
        {
            // Raises OnExpandedChanged even when the group was already collapsed, so subscribers
            // can be notified without any change.
            IsExpanded = false;
            OnExpandedChanged?.Invoke();
        }

        public MainFormView_SelectionGroup_ViewModel(CropRecordsApp app, TabbedView.TabbedView_ViewModel tabbedView, string selectionGroupName) : base()
        {
            App = app;
            this.TabbedView = tabbedView;
            SelectionGroupName = selectionGroupName;
        }

        public void AddOption(string optionName, Guid optionID, string imageResourceName, Action onButtonPressedAction, Action<MainFormView_SelectionGroup_Option_ViewModel> onRefreshAction)
        {
            // An empty name falls back to the default icon; a null name is passed through
            // unchanged.
            if (imageResourceName == "")
            {
                imageResourceName = "diamond_blue.ico";
            }

            MainFormView_SelectionGroup_Option_ViewModel screenInfo = new MainFormView_SelectionGroup_Option_ViewModel(App, this.TabbedView, optionName, optionID, imageResourceName, onButtonPressedAction, onRefreshAction);
            // Unlike AddScreen on the screen group, the new option is not returned; callers reach
            // it through Options.
            Options.Add(screenInfo);
        }
        public void SetSelectionGroupName(string selectionGroupName)
        {
            SelectionGroupName = selectionGroupName;

        }
    }
}
