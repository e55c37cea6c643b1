/*
 * Shows a scrollable grid of farm rows under column headings and keeps the headings fixed. On each
 * scroll, the field heading shifts right by the horizontal offset and the column headings shift
 * down by the vertical offset. Each row's floating field controls get the same horizontal shift,
 * so these parts stay in view while the content moves. When the headings load, the row panel is
 * pushed down by their height. Two small view models hold a column title with its tag, and a farm
 * contact's name and IDs, which sort by name.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CropRecordsWPF;
using System.Windows.Media.Animation;
using CropRecordsClientDB;
using Xceed.Wpf.Toolkit;
using DalbeZo.Views.Main;

namespace DalbeZo.Views.Logistics
{
    /// <summary>
    /// Interaction logic for CompanyFarmResponsibilitiesView.xaml
    /// </summary>
    public partial class CompanyFarmResponsibilitiesView : UserControl
    {   
        /// <summary>
        /// Constructor for UserControl
        /// </summary>
        public CompanyFarmResponsibilitiesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Event for when you scroll left/right or up/down inside the grid's Scrollviewer
        /// </summary>
        private void ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Example: scrolling 120 px right and 40 px down gives FieldHeading a left margin of
            // 120 and ColumnHeadings a top margin of 40, which cancels the content's movement.
            double horizontalPosition = GridScroll.HorizontalOffset;
            double verticalPosition = GridScroll.VerticalOffset;

            // Only the left or top margin changes; the other three sides are copied so margins set
            // in XAML survive.
            FieldHeading.Margin = new Thickness(horizontalPosition, FieldHeading.Margin.Top, FieldHeading.Margin.Right, FieldHeading.Margin.Bottom);
            ColumnHeadings.Margin = new Thickness(ColumnHeadings.Margin.Left, verticalPosition, ColumnHeadings.Margin.Right, ColumnHeadings.Margin.Bottom);

            //Adjust margin on the floating field controls within each row so that it remains fixed in display when horizontal scrolling
            ItemsControl itemsControl = FieldRows.ItemsControl;
            foreach (object item in itemsControl.Items)
            {
                // Only row view model items are adjusted, and any other item is skipped.
                if (item == null || (item as CompanyFarmResponsibilitiesView_Row_ViewModel) == null) continue;

                // ContainerFromItem returns null for an item with no generated container, and the
                // pattern match below then skips it.
                DependencyObject alternatingControl = itemsControl.ItemContainerGenerator.ContainerFromItem(item);
                if (alternatingControl is ContentPresenter alternatingControlContentPresenter)
                {
                    // The walk follows the item template's visual tree: the container presenter,
                    // its first child StackPanel, each ContentPresenter inside that, and then the
                    // Row control as that presenter's first child. Changing those XAML templates
                    // changes this path.
                    DependencyObject stackPanel = VisualTreeHelper.GetChild(alternatingControlContentPresenter, 0);
                    if (stackPanel is StackPanel alternatingControlStackPanel)
                    {
                        foreach (object itemContentPresenter in alternatingControlStackPanel.Children)
                        {
                            if (itemContentPresenter is ContentPresenter itemContentPresenterContentPresenter)
                            {
                                DependencyObject row = VisualTreeHelper.GetChild(itemContentPresenterContentPresenter, 0);
                                if (row is CompanyFarmResponsibilitiesView_Row rowUserControl)
                                {
                                    // FindName looks in the Row control's name scope, so the name
                                    // must match the x:Name in the row XAML.
                                    object control = rowUserControl.FindName("FloatingFieldControls");

                                    if (control != null && control is StackPanel) 
                                    {
                                        StackPanel fieldControls = (StackPanel)control;
                                        fieldControls.Margin = new Thickness(horizontalPosition, fieldControls.Margin.Top, fieldControls.Margin.Right, fieldControls.Margin.Bottom);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void OnColumnHeadingsLoad(object sender, RoutedEventArgs e)
        {
            // ActualHeight is only set after layout, which is why this runs on load; a heading
            // height of 30 gives the row panel a top margin of 30.
            var height = ColumnHeadings.ActualHeight;
            RowPanel.Margin = new Thickness(0, height, 0, 0);
        }
    }

    public class  CompanyFarmResponsibilitiesView_ColumnHeader_ViewModel : ViewModelBase
    {
        private string title;
        public string tag = ""; 

         public string Title
         {
             get => title;
             set
             {
                 title = value;
                 RaisePropertyChanged(nameof(Title));
             }
         }

         public CompanyFarmResponsibilitiesView_ColumnHeader_ViewModel(string title, string tag)
         {
             // The constructor writes the fields directly, so no change notification is raised for
             // the first title.
             this.title = title;
             this.tag = tag;
         }
    }
    public class CompanyFarmResponsibilitiesView_FarmContact_ViewModel : ViewModelBase, IComparable<CompanyFarmResponsibilitiesView_FarmContact_ViewModel>
    {
        /// <summary>
        /// ID reports the farm-contact link's ID, while the contact's own ID is in ContactID.
        /// </summary>
        public override Guid ID
        {
            get { return _farmContactId; }
        }

        public Guid FarmContactID
        {
            get { return _farmContactId; }
            set { _farmContactId = value; }
        }

        public Guid ContactID
        {
            get { return _contactId; }
        }

        private Guid _farmContactId = Guid.Empty;
        private Guid _contactId = Guid.Empty;

        private string _contactName;

        public CompanyFarmResponsibilitiesView_FarmContact_ViewModel()
            : base()
        {
        }

        public void SetFarmContact(CropRecordsApp app, CropRecordsClientDB.FarmContact farmContact)
        {
            App = app;

            CropRecordsClientDB.Contact contact = farmContact.Contact;
            _contactName = contact.FullName;

            _farmContactId = farmContact.FarmContactID;
            _contactId = contact.ContactID;

            OnPropertyChanged("ContactName");
        }

        /// <summary>
        /// Builds the entry from a contact alone, so FarmContactID, and with it ID, is Guid.Empty.
        /// </summary>
        public void SetContact(CropRecordsApp app, CropRecordsClientDB.Contact contact)
        {
            App = app;

            _contactName = contact.FullName;
            _farmContactId = Guid.Empty;
            _contactId = contact.ContactID;

            OnPropertyChanged("ContactName");
        }

        public string ContactName
        {
            get => _contactName;
            set
            {
                _contactName = value;
                OnPropertyChanged("ContactName");
            }
        }

        public int CompareTo(CompanyFarmResponsibilitiesView_FarmContact_ViewModel other)
        {
            // Orders entries by contact name using string.CompareTo, which is culture-sensitive.
            return ContactName.CompareTo(other.ContactName);
        }
    }
}
