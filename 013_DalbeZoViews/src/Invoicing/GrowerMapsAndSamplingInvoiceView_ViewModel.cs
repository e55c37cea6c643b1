/*
 * Backs the detail view of a single maps-and-sampling invoice. SetCompanyInvoice must be called
 * before the view is shown: it stores the company and grower, computes the administrator flag with
 * the same role rules as the invoice list, and rebuilds the invoice's farms by deserializing the
 * JSON stored on the invoice into CompanyInvoiceData. Each farm becomes a
 * GrowerMapsAndSamplingInvoice_Farm_ViewModel in Farms. The event methods add nothing beyond the
 * base behaviour.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using DalbeZo.Views.MainWPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using Newtonsoft.Json;

namespace DalbeZo.Views.Invoicing
{
    #region ViewModel
    [SRDITransient]
    public class GrowerMapsAndSamplingInvoiceView_ViewModel : ViewModelBase
    {
        CropRecordsClientDB.ClientDeviceUser clientDeviceUser;
        Contact contact;

        Company company;
        Company grower;

        public override Type WPFViewType() { return typeof(GrowerMapsAndSamplingInvoiceView); }

        bool isAdministrator;
        public bool IsAdministrator
        {
            get { return isAdministrator; }
            set { isAdministrator = value; RaisePropertyChanged("IsAdministrator"); }
        }

        string companyName = "";
        public string CompanyName
        {
            get { return companyName; }
            set { companyName = value; RaisePropertyChanged("CompanyName"); }
        }


        string growerName = "";
        public string GrowerName
        {
            get { return growerName; }
            set { growerName = value; RaisePropertyChanged("GrowerName"); }
        }

        string season = "";
        public string Season
        {
            get { return season; }
            set { season = value; RaisePropertyChanged("Season"); }
        }


        /// <summary>
        /// Created empty in the constructor so bindings see a list before SetCompanyInvoice adds
        /// farms.
        /// </summary>
        public BindingList<Invoicing.GrowerMapsAndSamplingInvoice_Farm_ViewModel> Farms { get; set; }

        public GrowerMapsAndSamplingInvoiceView_ViewModel(CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            this.clientDeviceUser = clientDeviceUser;

            companyName = "";
            growerName = "";
            season = "";

            this.Farms = new BindingList<GrowerMapsAndSamplingInvoice_Farm_ViewModel>();
        }

        /// <summary>
        /// HeaderText becomes "Invoice-" followed by the grower's name. An empty InvoiceJson, or
        /// one that fails to deserialize, adds no farms rather than raising an error.
        /// </summary>
        public void SetCompanyInvoice(CropRecordsApp app, Company company, Company grower, CompanyInvoice companyInvoice)
        {
            App = app;

            contact = clientDeviceUser.Contact;

            this.company = company;
            this.grower = grower;

            {
                // A missing role means false; administrators and consultants qualify, and farmers
                // qualify only at a company whose CompanyType is "Farm".
                var contactCompanyRole = Contact_Manager.CompanyContactRole(contact, company);

                IsAdministrator = false;
                if (contactCompanyRole != null)
                {
                    IsAdministrator = (contactCompanyRole.IsCompanyAdministrator || contactCompanyRole.IsConsultant || ((company.CompanyType == "Farm") && contactCompanyRole.IsFarmer));
                }
            }

            companyName = company.CompanyName;
            growerName = grower.CompanyName;
            Season = companyInvoice.Season;
            HeaderText = "Invoice-" + growerName;

            CropRecordsPCL.Models.Invoicing.CompanyInvoice.CompanyInvoiceData invoiceData = null;

            if (companyInvoice.InvoiceJson != "")
            {
                try
                {
                    // Parse errors are swallowed here, leaving invoiceData null.
                    invoiceData = JsonConvert.DeserializeObject<CropRecordsPCL.Models.Invoicing.CompanyInvoice.CompanyInvoiceData>(companyInvoice.InvoiceJson);
                }
                catch (Exception)
                {

                }
            }

            if (invoiceData != null)
            {
                foreach (var farm in invoiceData.Farms)
                {
                    // Farm view models are constructed directly rather than resolved from a
                    // service provider, and each one gets the same App and clientDeviceUser.
                    GrowerMapsAndSamplingInvoice_Farm_ViewModel gfvm = new GrowerMapsAndSamplingInvoice_Farm_ViewModel();
                    gfvm.SetFarm(App, clientDeviceUser, farm);
                    this.Farms.Add(gfvm);
                }
            }
        }

        public override void SubscribeEvents()
        {
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();
        }

        public void On_CompanyInvoice_Event(object Source, CompanyInvoice_EventArgs args)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
    #endregion
}
