/*
 * Pairs a stage row control with a view model that wraps one WeedStage record. WeedStageLoadData
 * must set the record before anything else, since the Stage setter reads it. Edits to Stage are
 * saved back only when they differ. Checking the row runs an optional command that the owner wires
 * in, passing the row so the owner can update its menu state.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

using Microsoft.Extensions.DependencyInjection;

using NLog;

namespace DalbeZo.Views.EditDropDowns.WeedsEditor
{
    /// <summary>
    /// Interaction logic for WeedsEditorView_StageRow.xaml
    /// </summary>
    public partial class WeedsEditorView_StageRow : UserControl
    {
        public WeedsEditorView_StageRow()
        {
            InitializeComponent();
        }
    }

    public class WeedsEditorView_StageRow_ViewModel : ViewModelBase
    {
        #region Public Members

        public WeedStage WeedStage { get { return weedStage; } }
        public Guid WeedStageID { get { return weedStageID; } }

        public string Stage
        {
            get
            {
                return stage;
            }
            set
            {
                stage = value;
                OnPropertyChanged("Stage");
                if (weedStage.Stage != stage)
                {
                    weedStage.Stage = stage;
                    weedStage.Save();
                }
            }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                // Runs after the field is stored and before the change notice, so the handler
                // already sees the new value; with no command assigned, nothing happens.
                OnRefreshMenuItemEnabledCommand?.Execute(this);
                OnPropertyChanged("IsChecked");
            }
        }
        #endregion


        #region Public Actions

        public void WeedStageLoadData(WeedStage weedStage)
        {
            this.weedStage = weedStage;
            weedStageID = this.weedStage.WeedStageID;
            // Goes through the Stage setter so the change notice is raised, but the record already
            // holds this text, so the comparison finds no difference and nothing is saved.
            Stage = this.weedStage.Stage;
        }
        #endregion

        #region Public Variables

        public  RelayCommand<WeedsEditorView_StageRow_ViewModel> OnRefreshMenuItemEnabledCommand { get { return onRefreshMenuItemEnabledCommand; } set { onRefreshMenuItemEnabledCommand = value; } }
        #endregion

        #region Private

        private WeedStage weedStage;
        private string stage;
        private bool isChecked;
        private RelayCommand<WeedsEditorView_StageRow_ViewModel> onRefreshMenuItemEnabledCommand;
        private Guid weedStageID = Guid.Empty;
        #endregion



    }

}
