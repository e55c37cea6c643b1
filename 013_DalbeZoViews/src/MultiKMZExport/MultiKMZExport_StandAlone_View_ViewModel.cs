/*
 * Lists grid files for KMZ export where the user adds files by hand. SetApp loads the saved UTM
 * zone from the settings repository, splits it into zone number and hemisphere and then hands the
 * app to the base. ConvertNow converts in the background and reports failures on the calling
 * synchronization context.
 */
using CropRecordsClientDB;
using CropRecordsClientDB.Models.MultipleKMZExport;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using System;
using System.Windows;
using Xceed.Wpf.Toolkit;

namespace DalbeZo.Views.MultiKMZExport
{
    [SRDITransient]
    public class MultiKMZExport_StandAlone_View_ViewModel : MultiKMZExport_View_ViewModel
    {
        #region Member Variables
        
        CRDataContext _crdc;

        #endregion

        #region Constructors

        public MultiKMZExport_StandAlone_View_ViewModel(CRDataContext dataContext, ILogger<MultiKMZExport_View_ViewModel> logger) : base(logger)
        {
            _crdc = dataContext;
        }

        #endregion
        #region IViewModel Interface

        /// <summary>
        /// The stored zone is signed, with the sign giving the hemisphere. Example: -17 gives UTM
        /// 17 and "S"; 12 gives 12 and "N"; 0 gives 0 and "N". The backing fields are set directly,
        /// so change notifications are raised by hand.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            _multipleKMZExportSettingsRepository =  new MultipleKMZExportSettingsRepository(_crdc);
            int _illUTM = Convert.ToInt32(_multipleKMZExportSettingsRepository.UTMZone);
            _utm = Math.Abs(_illUTM);
            RaisePropertyChanged("UTM");
            _utmNS = (_illUTM >= 0 ? "N" : "S");
            RaisePropertyChanged("UTMNS");
            base.SetApp(app);
        }

        #endregion

        public override bool AllowManualSelection
        {
            get { return true; }
        }

        protected override void ConvertNow(string conversionOptions)
        {
            //store these for use in the OnCompleted on whatever thread converter uses
            var affectedRows = PrepareForGridToKMZConversion(conversionOptions);

            ConvertGridsToKmzBatchResult batchConversionResult = new ConvertGridsToKmzBatchResult();
            // .Result blocks the pool thread, not the UI. The continuation warns only when
            // FailedCount is above zero.
            System.Threading.Tasks.Task.Run(() =>
            {
                batchConversionResult = ConvertGridsToKMZs(conversionOptions, affectedRows).Result;
            }).ContinueWith(t =>
            {
                if (batchConversionResult.FailedCount > 0)
                {
                    Xceed.Wpf.Toolkit.MessageBox.Show("One or more Errors Converting to KMZ.", "Warning - Convert to KMZ", MessageBoxButton.OK);
                }
            }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }

    }
}
