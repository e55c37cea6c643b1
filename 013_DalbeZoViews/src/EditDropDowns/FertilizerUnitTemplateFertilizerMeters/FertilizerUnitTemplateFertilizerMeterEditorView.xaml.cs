/*
 * Hosts the list of fertilizing unit template fertilizer meter records and the Add button that
 * opens the add dialog. The view builds its view model at construction, but nothing loads until
 * SetApp hands over the app, which also makes the view model the DataContext. LoadData rebuilds
 * the rows from the database each time it runs. The add dialog and each row call it again after a
 * save or delete, so the list stays current.
 */
namespace DalbeZo.Views.EditDropDowns.FertilizerUnitTemplateFertilizerMeters
{
    /// <summary>
    /// Interaction logic for FertilizerUnitTemplateFertilizerMeterEditorView.xaml
    /// </summary>
    public partial class FertilizerUnitTemplateFertilizerMeterEditorView : System.Windows.Controls.UserControl
    {
        public FertilizerUnitTemplateFertilizerMeterEditorView()
        {
            InitializeComponent();
            ViewModel = new FertilizerUnitTemplateFertilizerMeterEditorViewModel();
        }
        public FertilizerUnitTemplateFertilizerMeterEditorViewModel ViewModel { get; set; }

        public void SetApp(CropRecordsApp App)
        {
            ViewModel.setapp(App);
            // DataContext is set after setapp, so the bindings first see a list that is already
            // filled.
            this.DataContext = ViewModel;
        }
    }

    public class FertilizerUnitTemplateFertilizerMeterEditorViewModel : ViewModelBase
    {
        public System.ComponentModel.BindingList<FertilizerUnitTemplateFertilizerMeterLoadDataViewModel> ItemLists { get; set; }
        private FertilizerUnitTemplateFertilizerMeterAddProductViewModel childViewModel;
        public FertilizerUnitTemplateFertilizerMeterEditorViewModel()
        {
            ItemLists = new System.ComponentModel.BindingList<FertilizerUnitTemplateFertilizerMeterLoadDataViewModel>();
            // One add dialog view model is created here and reused for every Add click.
            childViewModel = new FertilizerUnitTemplateFertilizerMeterAddProductViewModel();
        }

        public void setapp(CropRecordsApp app)
        {
            App = app;
            LoadData();
        }

        public void LoadData()
        {
            // Clearing first means each call yields a full fresh copy, with no duplicate rows left
            // from earlier loads.
            ItemLists.Clear();
            var duinfo = App.NavigationState.dbinfo;
            var temp = new CropRecordsClientDB.FertilizingUnitTemplateFertilizerMeter(duinfo);
            foreach (var currentfertilizingunittemplatefertilizermeter in CropRecordsClientDB.FertilizingUnitTemplateFertilizerMeter_Manager.FertilizingUnitTemplateFertilizerMeters(duinfo, false))
            {
                FertilizerUnitTemplateFertilizerMeterLoadDataViewModel iNew = new FertilizerUnitTemplateFertilizerMeterLoadDataViewModel();
                // Each row keeps this view model so that its edit and delete actions can call
                // LoadData afterwards.
                iNew.LoadResultsData(currentfertilizingunittemplatefertilizermeter, this.App, this);
                ItemLists.Add(iNew);
            }
        }


        private System.Windows.Input.ICommand addCommand;
        public System.Windows.Input.ICommand AddCommand
        {
            get
            {
                if (addCommand == null)
                {
                    addCommand = new CropRecordsWPF.DelegateCommand(AddButtonCommand);
                }
                return addCommand;
            }
        }

        private void AddButtonCommand()
        {
            System.Windows.Window window = new System.Windows.Window
            {
                Title = "Add Products",
                Content = new FertilizerUnitTemplateFertilizerMeterAddProductView(),
                SizeToContent = System.Windows.SizeToContent.WidthAndHeight,
                Topmost = true,
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen,
                ResizeMode = System.Windows.ResizeMode.NoResize
            };
            window.DataContext = childViewModel;
            // Prepares the shared child for an add and passes it this window, so the child can
            // close it.
            childViewModel.SetDrillTypeString(this.App, window, this);
            // ShowDialog blocks here until the dialog closes, either through Ok after a save or
            // through Cancel.
            window.ShowDialog();
        }
    }

}
