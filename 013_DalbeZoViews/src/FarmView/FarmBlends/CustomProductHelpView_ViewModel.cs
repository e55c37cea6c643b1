/*
 * View model for the custom product help screen. It sets the header text and pairs itself with
 * CustomProductHelpView, and it holds the app only once SetApp is called.
 */
using CropRecordsClientDB;
using System;

namespace DalbeZo.Views.FarmView.FarmBlends {
    public class CustomProductHelpView_ViewModel : ViewModelBase {
        public override Type WPFViewType() {
            return typeof(CustomProductHelpView);
        }

        public CustomProductHelpView_ViewModel() {
            this.HeaderText = "Custom Product Help";
        }

        /// <summary>
        /// Needed because the parameterless constructor leaves App unset.
        /// </summary>
        public void SetApp(CropRecordsApp app) {
            this.App = app;
        }



        #region IDisposable Support
        public override void Dispose() {
            base.Dispose();
        }
        #endregion
    }
}
