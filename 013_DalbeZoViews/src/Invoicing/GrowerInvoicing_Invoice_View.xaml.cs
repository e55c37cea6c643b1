/*
 * Provides one row in the grower's invoice list: a user control plus a view model that shows an
 * invoice's date, issuing company and season and opens the full invoice in a tab. The parent list
 * resolves the view model from the service provider, calls SetInvoice, sets TabbedView and sorts
 * rows through CompareTo, newest first.
 */
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.Invoicing
{
    #region View
    /// <summary>
    /// Interaction logic for GrowerInvoicing_Invoice_View.xaml
    /// </summary>
    public partial class GrowerInvoicing_Invoice_View : UserControl
    {
        public GrowerInvoicing_Invoice_View()
        {
            InitializeComponent();
        }

        private void TextBlock_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }
    }
    #endregion

    #region ViewModel
    [CropRecordsPCL.SRDITransient]
    public class GrowerInvoicing_Invoice_View_ViewModel : ViewModelBase, IComparable<GrowerInvoicing_Invoice_View_ViewModel>
    {
        /// <summary>
        /// Injected navigator that ViewInvoiceCommand uses to open the invoice detail.
        /// </summary>
        private readonly GrowerMapsAndSamplingInvoiceView_TabNavigator _growerMapsAndSamplingInvoiceViewTabNavigator;
        public GrowerInvoicing_Invoice_View_ViewModel(GrowerMapsAndSamplingInvoiceView_TabNavigator growerMapsAndSamplingInvoiceViewTabNavigator)
        {
            _growerMapsAndSamplingInvoiceViewTabNavigator = growerMapsAndSamplingInvoiceViewTabNavigator;
        }

        Contact contact;
        ClientDeviceUser clientDeviceUser;
        Company grower;

        CompanyInvoice companyInvoice;

        public override Type WPFViewType() { return typeof(GrowerInvoicing_Invoice_View); }

        /// <summary>
        /// Returns Guid.Empty until SetInvoice has stored an invoice; the parent's Destroy handling
        /// matches rows by this ID.
        /// </summary>
        public override Guid ID { get { return ((companyInvoice != null) ? companyInvoice.CompanyInvoiceID : Guid.Empty); } }

        /// <summary>
        /// Kept alongside the formatted InvoiceDate because CompareTo sorts by the raw ticks, not
        /// by the display string.
        /// </summary>
        long invoiceDateTicks = 0;
        public long InvoiceDateTicks
        {
            get { return invoiceDateTicks; }
            set { invoiceDateTicks = value; RaisePropertyChanged("InvoiceDateTicks"); }
        }

        string invoiceDate = "";
        public string InvoiceDate
        {
            get { return invoiceDate; }
            set { invoiceDate = value; RaisePropertyChanged("InvoiceDate"); }
        }


        string companyName = "";
        public string CompanyName
        {
            get { return companyName; }
            set { companyName = value; RaisePropertyChanged("CompanyName"); }
        }


        string season = "";
        public string Season
        {
            get { return season; }
            set { season = value; RaisePropertyChanged("Season"); }
        }

        /// <summary>
        /// The stored ticks are read as UTC and shown in local time, formatted as a four-digit
        /// year, an abbreviated month name and the day, followed by 12-hour time with an AM/PM
        /// designator. CompanyName comes from the invoice's own Company, not from a parameter.
        /// </summary>
        public void SetInvoice(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Company grower, CompanyInvoice companyInvoice)
        {
            App = app;

            this.contact = clientDeviceUser.Contact;
            this.clientDeviceUser = clientDeviceUser;
            this.companyInvoice = companyInvoice;

            {
                DateTime invoiceDate = new DateTime(companyInvoice.InvoiceDateTicks, DateTimeKind.Utc);
                invoiceDate = invoiceDate.ToLocalTime();
                this.InvoiceDate = invoiceDate.ToString("yyyy MMM dd, h:mm tt");
                this.InvoiceDateTicks = companyInvoice.InvoiceDateTicks;
            }


            this.grower = grower;
            Company company = companyInvoice.Company;
            this.CompanyName = company.CompanyName;

            this.Season = companyInvoice.Season;

        }

        public override void SubscribeEvents()
        {
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();
        }

        public void On_Company_Event(object Source, Company_EventArgs args)
        {
        }

        /// <summary>
        /// Opens the invoice detail in TabbedView with the grower and invoice stored by SetInvoice,
        /// so SetInvoice and TabbedView must be set first.
        /// </summary>
        public ICommand ViewInvoiceCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    this._growerMapsAndSamplingInvoiceViewTabNavigator.DisplayGrowerMapsAndSamplingInvoice(TabbedView, this.grower, this.companyInvoice);
                });
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Compares other to this rather than the reverse, so a later invoice sorts ahead; other is
        /// dereferenced and must not be null.
        /// </summary>
        public int CompareTo(GrowerInvoicing_Invoice_View_ViewModel other)
        {
            // Sorts in descending order.
            return other.InvoiceDateTicks.CompareTo(this.InvoiceDateTicks);
        }
    }
    #endregion
}
