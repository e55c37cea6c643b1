/*
 * Hosts a web browser view and its view model. The view model is marked SRDITransient. Callers
 * pass in the app and a URL through SetApp, which sets the header and raises a change notification
 * on BindingURL so the bound view picks up the new address.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using System;
using System.Windows.Controls;

namespace DalbeZo.Views.WebBrowserView
{
    public partial class WebBrowser_View : UserControl
    {
        public WebBrowser_View()
        {
            InitializeComponent();
        }
    }

    [SRDITransient]
    public class WebBrowser_View_ViewModel : ViewModelBase
    {
        #region Private Vars

        /// <summary>
        /// Saved by the constructor and not read anywhere in this file.
        /// </summary>
        private ClientDeviceUser _clientDeviceUser;
        private string _bindingUrl;

        #endregion

        #region Overridden Functions

        /// <summary>
        /// Links this view model to the WebBrowser_View control type.
        /// </summary>
        public override Type WPFViewType() => typeof(WebBrowser_View);

        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The setter always raises PropertyChanged, even when the new URL equals the old one.
        /// </summary>
        public string BindingURL
        {
            get => _bindingUrl;
            set { _bindingUrl = value; RaisePropertyChanged(nameof(BindingURL)); }
        }

        #endregion

        #region Constructor

        public WebBrowser_View_ViewModel(ClientDeviceUser clientDeviceUser)
        {
            _clientDeviceUser = clientDeviceUser;
            // Starting with an empty string means BindingURL is never null before SetApp runs.
            _bindingUrl = "";
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Sets the app, then the header, then the URL. The URL goes last, so the view is notified
        /// after the rest of the state is in place.
        /// </summary>
        public void SetApp(CropRecordsApp app, string url)
        {
            App = app;
            HeaderText = "Web";
            BindingURL = url;
        }

        #endregion
    }
}
