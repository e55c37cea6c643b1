/*
 * Holds a crop year, a field and a chosen .grd yield map path. SetCropPlanting must run first: it
 * stores the year and field, then asks IFieldYieldMapLocator for that year's .grd files to
 * preselect a default. SelectYieldMapGrdCommand opens a file dialog that starts in the field's
 * yield folder when that folder exists. ClearYieldMapGrdCommand resets the path to empty. Both
 * commands change YieldMapGrdPath through its notifying setter.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using NLog.LayoutRenderers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    [CropRecordsPCL.SRDITransient]
    public class YieldPotentialProgramEditor_YieldMapForYear_ViewModel : ViewModelBase
    {
        #region Private vars
        /// <summary>
        /// _field is set only by SetCropPlanting, and both the select command and GetDefaultPaths
        /// read it.
        /// </summary>
        private IField _field;
        private ILogger<YieldPotentialProgramEditor_YieldMapForYear_ViewModel> _logger;
        private readonly IFieldYieldMapLocator _fieldYieldMapLocator;
        #endregion

        #region ctor
        public YieldPotentialProgramEditor_YieldMapForYear_ViewModel(
            CropRecordsApp app,
            CropRecordsClientDB.ClientDeviceUser clientDeviceUser,
            ILogger<YieldPotentialProgramEditor_YieldMapForYear_ViewModel> logger,
            RelayCommand_Factory relayCommandFactory,
            IFieldYieldMapLocator fieldYieldMapLocator)
        {
            this.App = app;
            _logger = logger;
            _fieldYieldMapLocator = fieldYieldMapLocator;
        }
        #endregion ctor

        #region WPFViewType
        public override Type WPFViewType()
        {
            return typeof(YieldPotentialProgramEditor_View);
        }
        #endregion WPFViewType

        #region Properties
        /// <summary>
        /// This setter notifies, but SetCropPlanting writes _cropYear directly, so that route
        /// raises no CropYear change.
        /// </summary>
        public int CropYear
        {
            get => _cropYear;
            set
            {
                _cropYear = value;
                RaisePropertyChanged("CropYear");
            }
        }private int _cropYear;

        /// <summary>
        /// The path starts as an empty string, which is also the value ClearYieldMapGrdCommand
        /// restores.
        /// </summary>
        public string YieldMapGrdPath
        {
            get => _yieldMapGrdPath;
            set
            {
                _yieldMapGrdPath = value;
                RaisePropertyChanged("YieldMapGrdPath");
            }
        }private string _yieldMapGrdPath ="";
        #endregion Properties

        #region SetCropPlanting
        public async Task SetCropPlanting(int cropYear, IField field, string cropName)
        {
            _cropYear = cropYear;
            _field = field;
            LoadData();
            // GetDefaultPaths reads _field and _cropYear, so both are stored before it is awaited.
            await GetDefaultPaths(cropName);
        }
        void LoadData()
        {
        
        }
        #endregion SetCropPlanting
           
        #region Commands
        /// <summary>
        /// Each read builds a new DelegateCommand. When the locator returns null, or a folder that
        /// does not exist on disk, the start folder falls back to an empty path, so the dialog
        /// opens without a preset directory.
        /// </summary>
        public ICommand SelectYieldMapGrdCommand => new DelegateCommand(async () =>
        {
            var startPath = await _fieldYieldMapLocator.GetYieldFolderPath(_field, _cropYear);
            if (startPath == null)
                startPath = new FilePathApp("");
            else if (!Directory.Exists(startPath.ToString()))
                startPath = new FilePathApp("");
            var openFileDialog = new Microsoft.Win32.OpenFileDialog()
            {
                Filter = "Grd Files|*.grd",
                FileName = "",
                InitialDirectory = startPath.ToString(),
            };
            // ShowDialog returns false or null when no file is chosen. GetValueOrDefault turns
            // null into false, so both cases leave YieldMapGrdPath unchanged.
            if (!openFileDialog.ShowDialog().GetValueOrDefault())
                return;
            this.YieldMapGrdPath = openFileDialog.FileName;
        });
          
        public ICommand ClearYieldMapGrdCommand => new DelegateCommand(async () =>
        {
            this.YieldMapGrdPath = "";
        });
        #endregion Commands

        #region RefreshChildTabbedViews
        public override void RefreshChildTabbedViews()
        {
            base.RefreshChildTabbedViews();
        }
        #endregion RefreshChildTabbedViews

        #region GetDefaultPaths
        private async Task GetDefaultPaths(string cropName)
        {

            var yieldMaps = await _fieldYieldMapLocator.FindAllYieldMapsGrdOnDiskForYear(_field, _cropYear);

            // Picks the first path containing cropName while ignoring case, otherwise the first
            // map, otherwise empty. For example, cropName "Corn" with A\soy.grd and B\CORN.grd
            // picks B\CORN.grd, and with only A\soy.grd it picks A\soy.grd. cropName must be
            // non-null whenever any map is found, because ToLower is called on it.
            var defaultYieldMapGrdPath = yieldMaps.Select(map => map.ToString()) 
                                                  .FirstOrDefault(path => path.ToLower().Contains(cropName.ToLower()))
                                         ?? yieldMaps.FirstOrDefault()?.ToString()
                                         ?? string.Empty;

            // An empty result leaves any earlier YieldMapGrdPath in place rather than clearing it.
            if (!string.IsNullOrEmpty(defaultYieldMapGrdPath))
            {
                // Writing the field and then raising the change by hand has the same effect as
                // going through the YieldMapGrdPath setter.
                _yieldMapGrdPath = defaultYieldMapGrdPath;
                this.RaisePropertyChanged("YieldMapGrdPath");
            }
        }
        #endregion GetDefaultPaths

        #region Dispose
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion Dispose
    }
}
