using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;

namespace DalbeZo.Views.Main.DisplayEulaScreen
{
    /// <summary>
    /// Displays the End User License Agreement (EULA)
    /// </summary>
    public class DisplayEulaView_ViewModel : ViewModelBase
    {
        private readonly EulaStatus _eulaStatus;
        private string _eulaText;
        private string _eulaVersion;

        public DisplayEulaView_ViewModel(EulaStatus eulaStatus)
        {
            HeaderText = @"JalmeDor End User License Agreement";
            _eulaStatus = eulaStatus;

            // We can use the already fetched EULA instead of fetching it again
            var eula = _eulaStatus.CurrentEula;
            _eulaText = eula.EulaText;
            _eulaVersion = eula.EulaVersion;
        }

        // We need both properties to be available from the UI
        public string EulaText
        {
            get { return _eulaText; }
            set { SetProperty(ref _eulaText, value); }
        }

        public string EulaVersion
        {
            get { return _eulaVersion; }
            set { SetProperty(ref _eulaVersion, value); }
        }

        public override Type WPFViewType()
        {
            return typeof(DisplayEulaView);
        }

        /// <summary>
        /// Only stores App; the text is already set in the constructor.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
        }
    }
}
