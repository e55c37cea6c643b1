using CropRecordsWPF;
using CropRecordsPCL.Helper;
using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace DalbeZo.Views.MainWPF
{
    /// <summary>
    /// Contains all elements in an Option, which is a tile containing an image and text representing individual views of Records.
    /// </summary>
    public partial class MainFormView_SelectionGroup_Option : UserControl
    {
        public MainFormView_SelectionGroup_Option()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// The view model for an option on the main form. An option is a single tile within a selection group which represents a 
    /// view for records. Eg. employees, drivers, equipment, field mapping.
    /// </summary>
    public class MainFormView_SelectionGroup_Option_ViewModel : ViewModelBase
    {
        private string optionName = "";
        public string OptionName { get { return optionName; } set { optionName = value; RaisePropertyChanged("OptionName"); } }

        public Guid OptionID { get; set; } = Guid.Empty;

        /// <summary>
        /// The base ID is taken from OptionID, which is Guid.Empty until the constructor sets it.
        /// </summary>
        public override Guid ID { get { return OptionID; } }

        private string resourceName = "diamond_blue.ico";

        public string ResourceName { get { return resourceName; } set { resourceName = value; RaisePropertyChanged("ResourceName"); } }

        private bool isVisible = true;
        public bool IsVisible { get { return isVisible; } set { isVisible = value; OnPropertyChanged("IsVisible"); } }

        /// <summary>
        /// Performs the subscribed action, if one is set
        /// </summary>
        public void ScreenClickedAction()
        {
            onButtonPressedAction?.Invoke();
        }

        public MainFormView_SelectionGroup_Option_ViewModel(CropRecordsApp app, TabbedView.TabbedView_ViewModel tabbedView, string optionName, Guid optionID, string imageResourceName, Action onButtonPressedAction, Action<MainFormView_SelectionGroup_Option_ViewModel> onRefreshAction) : base()
        {
            App = app;
            this.TabbedView = tabbedView;
            OptionName = optionName;
            ResourceName = imageResourceName;
            OptionID = optionID;
            this.onButtonPressedAction = onButtonPressedAction;
            this.onRefreshAction = onRefreshAction;
        }
        private Action onButtonPressedAction;

        private Action<MainFormView_SelectionGroup_Option_ViewModel> onRefreshAction;

        private ICommand screenClickedCommand;
        /// <summary>Depending on the specific buttons use, will execute code to change which control is displayed in the tabbed view</summary>
        public ICommand ScreenClickedCommand
        {
            get
            {
                return screenClickedCommand ?? (screenClickedCommand = new DelegateCommand(ScreenClickedAction));
            }
        }

        /// <summary>
        /// Unlike screens, options hold IsVisible directly, with no permission flag, so a match
        /// sets visibility outright.
        /// </summary>
        internal void ApplySearchTextFilter(string searchText)
        {
            if (searchText == "")
            {
                IsVisible = true;
                return;
            }
            IsVisible = optionName.LooseCompare(searchText);
        }

        /// <summary>
        /// Hands this option to the callback so it can update the option's name, icon or visibility
        /// in place.
        /// </summary>
        public override void Refresh()
        {
            onRefreshAction?.Invoke(this);
        }
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
