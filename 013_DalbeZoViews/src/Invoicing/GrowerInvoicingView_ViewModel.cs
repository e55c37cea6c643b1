/*
 * Shows the list of maps-and-sampling invoices that one company has issued to one grower, and lets
 * the user create a new one. SetCompanyAndGrower must run first: it stores the company and grower,
 * works out the administrator flag, and fills Invoices with one child view model per stored
 * invoice, each resolved from the service provider, then sorts the list. After SubscribeEvents,
 * On_CompanyInvoice_Event keeps that list in step with create and destroy notifications for the
 * same company, grower and invoice type. NewInvoiceCommand fetches the company's price lists and
 * the grower's farm and field status from the server, builds the invoice data per farm and field,
 * and saves it as JSON.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.MainWPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.Invoicing
{
    #region ViewModel
    [SRDITransient]
    public class GrowerInvoicingView_ViewModel : ViewModelBase
    {
        private readonly ILogger<GrowerInvoicingView_ViewModel> _logger;
        /// <summary>
        /// _contact is taken from _clientDeviceUser in SetCompanyAndGrower, not in the constructor.
        /// </summary>
        Contact _contact;
        ClientDeviceUser _clientDeviceUser;
        MELLAREXServerConnection _serverConnection;

        /// <summary>
        /// _company supplies a new invoice's CompanyID and _grower its GrowerID; both stay null
        /// until SetCompanyAndGrower runs, and the event handler ignores events while either is
        /// null.
        /// </summary>
        Company _company;
        Company _grower;

        public override Type WPFViewType() { return typeof(GrowerInvoicingView); }

        bool _isAdministrator;
        /// <summary>
        /// Recomputed on each SetCompanyAndGrower call; nothing else in this class changes it.
        /// </summary>
        public bool IsAdministrator
        {
            get { return _isAdministrator; }
            set { _isAdministrator = value; RaisePropertyChanged("IsAdministrator"); }
        }

        string _companyName = "";
        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; RaisePropertyChanged("CompanyName"); }
        }
        string _growerName = "";
        public string GrowerName
        {
            get { return _growerName; }
            set { _growerName = value; RaisePropertyChanged("GrowerName"); }
        }

        bool _showNewInvoiceButton = false;
        /// <summary>
        /// True only when the company and grower differ, as set at the end of SetCompanyAndGrower.
        /// </summary>
        public bool ShowNewInvoiceButton
        {
            get { return _showNewInvoiceButton; }
            set { _showNewInvoiceButton = value; RaisePropertyChanged("ShowNewInvoiceButton"); }
        }


        /// <summary>
        /// Holds one child view model per invoice and is re-sorted after each load and each added
        /// invoice; the child's CompareTo orders by InvoiceDateTicks descending, so the newest
        /// invoice comes first.
        /// </summary>
        public BindingList<GrowerInvoicing_Invoice_View_ViewModel> Invoices { get; set; } = new BindingList<GrowerInvoicing_Invoice_View_ViewModel>();


        /// <summary>
        /// Used to resolve a fresh GrowerInvoicing_Invoice_View_ViewModel for each invoice shown.
        /// </summary>
        readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Only stores dependencies; the view model holds no company or grower until
        /// SetCompanyAndGrower is called.
        /// </summary>
        public GrowerInvoicingView_ViewModel(ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection,
            ILogger<GrowerInvoicingView_ViewModel> logger,
            IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _logger = logger;
        }
        /// <summary>
        /// Must be called before events are subscribed or the command is used, since
        /// SubscribeEvents reads App.crNotificationSource and NewInvoiceCommand reads _company and
        /// _grower. Calling it again clears the list and reloads it for the new pair.
        /// </summary>
        public void SetCompanyAndGrower(CropRecordsApp app, Company company, Company grower)
        {
            App = app;

            _contact = _clientDeviceUser.Contact;

            _company = company;
            _grower = grower;

            {
                // A contact with no role at the company gets IsAdministrator false. Otherwise
                // company administrators and consultants qualify, and farmers qualify only when
                // the company's CompanyType is "Farm"; a farmer role at a company of any other
                // type leaves it false.
                var contactCompanyRole = Contact_Manager.CompanyContactRole(_contact, company);

                IsAdministrator = false;
                if (contactCompanyRole != null)
                {
                    IsAdministrator = (contactCompanyRole.IsCompanyAdministrator || contactCompanyRole.IsConsultant || ((company.CompanyType == "Farm") && contactCompanyRole.IsFarmer));
                }
            }


            _companyName = company.CompanyName;
            _growerName = grower.CompanyName;
            HeaderText = "Invoices-" + _growerName;

            // Emptying the list first keeps a repeated call from leaving behind invoices of a
            // previous grower.
            ViewModelBase_Manager.ClearBindingList(this.Invoices);

            // Only invoices of type "MapsAndSampling" are loaded, matching the filter in
            // On_CompanyInvoice_Event and the type NewInvoiceCommand writes.
            foreach (CompanyInvoice companyInvoice in Company_Manager.CompanyInvoices(grower, "MapsAndSampling"))
            {
                GrowerInvoicing_Invoice_View_ViewModel growerInvoicingInvoiceViewModel = _serviceProvider.GetRequiredService<GrowerInvoicing_Invoice_View_ViewModel>();
                growerInvoicingInvoiceViewModel.SetInvoice(App, _clientDeviceUser, grower, companyInvoice);
                // TabbedView is passed down so the child's ViewInvoiceCommand can open the invoice
                // in the same tabbed host.
                growerInvoicingInvoiceViewModel.TabbedView = TabbedView;


                this.Invoices.Add(growerInvoicingInvoiceViewModel);
            }

            BindingListHelper.Sort(this.Invoices);

            ShowNewInvoiceButton = (company.CompanyID != grower.CompanyID);

        }

        /// <summary>
        /// SubscribedToEvents is read before base.SubscribeEvents runs, so a second call does not
        /// add the handler again. WeakEventManager holds the handler weakly, so the notification
        /// source alone does not keep this view model alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CompanyInvoice_EventArgs>.AddHandler(App.crNotificationSource, nameof(CREventSource.CompanyInvoice_Event), On_CompanyInvoice_Event);
            }

            base.SubscribeEvents();
        }

        /// <summary>
        /// Mirrors SubscribeEvents: the handler is removed only while SubscribedToEvents is set,
        /// before the base call.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CompanyInvoice_EventArgs>.RemoveHandler(App.crNotificationSource, nameof(CREventSource.CompanyInvoice_Event), On_CompanyInvoice_Event);
            }

            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Acts only when company, grower and invoice type all match this view. A Create loads the
        /// invoice by ID from the company's DBInfo, wraps it the same way SetCompanyAndGrower does
        /// and re-sorts; a Destroy removes items whose ID equals the invoice ID, which for the
        /// child view models is their CompanyInvoiceID. Other verbs change nothing.
        /// </summary>
        public void On_CompanyInvoice_Event(object Source, CompanyInvoice_EventArgs args)
        {
            if (_company != null && _grower != null)
            {
                if (_company.CompanyID == args.CompanyID)
                {
                    if (_grower.CompanyID == args.GrowerID)
                    {
                        if (args.InvoiceType == "MapsAndSampling")
                        {
                            if (args.EventTypeVerb == CREventTypeVerb.Create)
                            {
                                CompanyInvoice companyInvoice = new CompanyInvoice(_company.DBInfo, args.CompanyInvoiceID);
                                GrowerInvoicing_Invoice_View_ViewModel growerInvoicingInvoiceViewModel = _serviceProvider.GetRequiredService<GrowerInvoicing_Invoice_View_ViewModel>();
                                growerInvoicingInvoiceViewModel.SetInvoice(App, _clientDeviceUser, _grower, companyInvoice);
                                growerInvoicingInvoiceViewModel.TabbedView = TabbedView;
                                this.Invoices.Add(growerInvoicingInvoiceViewModel);

                                // Re-sorting places the new invoice by its date instead of leaving
                                // it at the end.
                                BindingListHelper.Sort(this.Invoices);
                            }
                            else if (args.EventTypeVerb == CREventTypeVerb.Update)
                            {
                            }
                            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                            {
                                ViewModelBase_Manager.RemoveMatchingItems(this.Invoices, args.CompanyInvoiceID);
                            }
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Each read of the property returns a new DelegateCommand. On execution it builds a new
        /// invoice for the current season; if either server request yields null it returns without
        /// saving anything.
        /// </summary>
        public ICommand NewInvoiceCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    CompanyInvoice companyInvoice = new CompanyInvoice(_company.DBInfo);
                    companyInvoice.CompanyID = _company.CompanyID;
                    companyInvoice.GrowerID = _grower.CompanyID;
                    companyInvoice.InvoiceType = "MapsAndSampling";
                    companyInvoice.Season = ViewModelHelpers.GetCurrentSeason();

                    CropRecordsPCL.Models.Invoicing.CompanyInvoice.CompanyInvoiceData invoiceData = new CropRecordsPCL.Models.Invoicing.CompanyInvoice.CompanyInvoiceData();
                    invoiceData.GrowerName = _grower.CompanyName;

                    // ConfigureAwait(true) resumes on the captured context, so the rest of the
                    // command, including Save, continues on the thread that started it.
                    GetCompanyInvoicingPriceListsResultDTO priceLists = await GetCompanyMappingPriceLists().ConfigureAwait(true);

                    string seasonToUse = companyInvoice.Season;
                    GetCompanyGrowerNewMapsAndSamplingInvoiceResultDTO response2 = await GetCompanyGrowerNewMapsAndSamplingInvoice(seasonToUse);

                    // Both requests are made before this check, so a failed price-list fetch still
                    // sends the second request.
                    if (priceLists == null || response2 == null)
                    {
                        return;
                    }

                    // Each farm copies every price from the price list, so the saved invoice holds
                    // its own copy of the prices.
                    foreach (ServerSync_GetCompanyGrowerNewMapsAndSamplingInvoiceResult_Farm_V1 growerFarm in response2.Farms)
                    {
                        CropRecordsPCL.Models.Invoicing.CompanyInvoice.CompanyInvoiceData_Farm invoiceDataFarm = new CropRecordsPCL.Models.Invoicing.CompanyInvoice.CompanyInvoiceData_Farm();
                        invoiceDataFarm.FarmName = growerFarm.FarmName;
                        invoiceDataFarm.Attn = "";
                        invoiceDataFarm.Address = "";

                        invoiceDataFarm.NewAcres_FDC_Price = priceLists.NewAcres_FDC;
                        invoiceDataFarm.NewAcres_ZoneCreate_Price = priceLists.NewAcres_ZoneCreate;
                        invoiceDataFarm.NewAcres_GT_Price = priceLists.NewAcres_GT;
                        invoiceDataFarm.NewAcres_TechFee_Price = priceLists.NewAcres_TechFee;
                        invoiceDataFarm.NewAcres_Sampling_Price = priceLists.NewAcres_Sampling;
                        invoiceDataFarm.NewAcres_SoilTest_Price = priceLists.NewAcres_SoilTest;
                        invoiceDataFarm.NewAcres_FertilityPlan_Price = priceLists.NewAcres_FertPlan;
                        invoiceDataFarm.AnnualAcres_Sampling_Price = priceLists.AnnualAcres_Sampling;
                        invoiceDataFarm.AnnualAcres_SoilTest_Price = priceLists.AnnualAcres_SoilTest;
                        invoiceDataFarm.AnnualAcres_FertPlan_Price = priceLists.AnnualAcres_FertPlan;
                        invoiceDataFarm.AnnualAcres_TechFee_Price = priceLists.AnnualAcres_TechFee;


                        invoiceData.Farms.Add(invoiceDataFarm);



                        foreach (var growerFarmField in growerFarm.Fields)
                        {
                            CropRecordsPCL.Models.Invoicing.CompanyInvoice.CompanyInvoiceData_Farm_Field tmp = new CropRecordsPCL.Models.Invoicing.CompanyInvoice.CompanyInvoiceData_Farm_Field();

                            tmp.AcresGPS = growerFarmField.AcresGPS;
                            tmp.FieldID = growerFarmField.FieldID;
                            tmp.FieldName = growerFarmField.FieldName;
                            tmp.FirstYearVR = growerFarmField.FirstYearVR;
                            tmp.Mapped = growerFarmField.Mapped;
                            tmp.MappedWithLorbeBexOnFarmersEquipment = growerFarmField.MappedWithLorbeBexOnFarmersEquipment;
                            tmp.NeedsMapped = growerFarmField.NeedsMapped;
                            tmp.NeedsSampled = growerFarmField.NeedsSampled;
                            tmp.NeedsSwatMapsCreated = growerFarmField.NeedsSwatMapsCreated;
                            tmp.Sampled = growerFarmField.Sampled;
                            tmp.SwatMapsCreated = growerFarmField.SwatMapsCreated;
                            tmp.VRAndFertilityPlans = growerFarmField.VRandFertilityPlans;

                            // A first-year VR field bills only New acres and any other field only
                            // Annual acres. Each charge counts the field's AcresGPS when its flag
                            // is true and 0 otherwise, while the tech fee always counts the acres.
                            // For example, a first-year field of 40 GPS acres that is mapped but
                            // not sampled gets NewAcres_FDC 40, NewAcres_TechFee 40,
                            // NewAcres_Sampling 0 and every Annual amount 0. Any FirstYearVR value
                            // other than true takes the else branch.
                            if (growerFarmField.FirstYearVR == true)
                            {



                                tmp.NewAcres_FDC = (growerFarmField.Mapped == true) ? growerFarmField.AcresGPS : 0;
                                tmp.NewAcres_ZoneCreate = (growerFarmField.SwatMapsCreated == true) ? growerFarmField.AcresGPS : 0;
                                tmp.NewAcres_GT = (growerFarmField.GroundTruthed == true) ? growerFarmField.AcresGPS : 0;
                                tmp.NewAcres_TechFee = growerFarmField.AcresGPS;
                                tmp.NewAcres_Sampling = (growerFarmField.Sampled == true) ? growerFarmField.AcresGPS : 0;
                                // Soil testing is driven by the Sampled flag, the same as
                                // sampling, so within this branch the two amounts are always
                                // equal.
                                tmp.NewAcres_SoilTest = (growerFarmField.Sampled == true) ? growerFarmField.AcresGPS : 0;
                                tmp.NewAcres_FertilityPlan = (growerFarmField.VRandFertilityPlans == true) ? growerFarmField.AcresGPS : 0;

                                tmp.AnnualAcres_Sampling = 0;
                                tmp.AnnualAcres_SoilTest = 0;
                                tmp.AnnualAcres_FertPlan = 0;
                                tmp.AnnualAcres_TechFee = 0;
                            }
                            else
                            {
                                tmp.NewAcres_FDC = 0;
                                tmp.NewAcres_ZoneCreate = 0;
                                tmp.NewAcres_GT = 0;
                                tmp.NewAcres_TechFee = 0;
                                tmp.NewAcres_Sampling = 0;
                                tmp.NewAcres_SoilTest = 0;
                                tmp.NewAcres_FertilityPlan = 0;

                                tmp.AnnualAcres_Sampling = (growerFarmField.Sampled == true) ? growerFarmField.AcresGPS : 0;
                                tmp.AnnualAcres_SoilTest = (growerFarmField.Sampled == true) ? growerFarmField.AcresGPS : 0;
                                tmp.AnnualAcres_FertPlan = (growerFarmField.VRandFertilityPlans == true) ? growerFarmField.AcresGPS : 0;
                                tmp.AnnualAcres_TechFee = growerFarmField.AcresGPS;
                            }

                            invoiceDataFarm.Fields.Add(tmp);
                        }

                        // Recalculate runs once per farm, after all of that farm's fields are
                        // added, and receives the same price list.
                        invoiceDataFarm.Recalculate(priceLists);
                    }

                    // The whole invoice is stored as a single JSON string, which
                    // GrowerMapsAndSamplingInvoiceView_ViewModel later deserializes into the same
                    // CompanyInvoiceData type.
                    companyInvoice.InvoiceJson = JsonConvert.SerializeObject(invoiceData);
                    companyInvoice.Save();
                });
            }
        }

        /// <summary>
        /// Returns the price lists for _company, or null when the server returns nothing, reports
        /// Errors, or the request throws; exceptions are logged and not rethrown.
        /// </summary>
        public async Task<GetCompanyInvoicingPriceListsResultDTO> GetCompanyMappingPriceLists()
        {
            GetCompanyInvoicingPriceListsResultDTO retval = null;

            try
            {
                GetCompanyInvoicingPriceListsResultDTO response = await GetCompanyInvoicingPriceListsRequest.GetCompanyInvoicingPriceLists(_serverConnection, _company.CompanyID);

                if (response != null)
                {
                    if (!response.Errors)
                    {
                        retval = response;
                    }
                }
            }
            catch (Exception exc)
            {
                _logger?.LogError("ERROR 123423423 " + exc.ToString());
            }

            return retval;
        }

        /// <summary>
        /// Asks the server for the grower's farms and fields for the given season, scoped to
        /// _company and _grower. It follows the same rule as GetCompanyMappingPriceLists: it
        /// returns null on no response, on Errors or on an exception, which is logged.
        /// </summary>
        public async Task<GetCompanyGrowerNewMapsAndSamplingInvoiceResultDTO> GetCompanyGrowerNewMapsAndSamplingInvoice(string season)
        {
            GetCompanyGrowerNewMapsAndSamplingInvoiceResultDTO retval = null;

            try
            {
                var response2 = await GetCompanyGrowerNewMapsAndSamplingInvoiceRequest.GetCompanyGrowerNewMapsAndSamplingInvoice(_serverConnection, _company.CompanyID, _grower.CompanyID, season);


                if (response2 == null)
                {
                    return retval;
                }

                if (response2.Errors == true)
                {
                    return retval;
                }

                return response2;

            }
            catch (Exception exc)
            {
                _logger?.LogError("ERROR 123234322 " + exc.ToString());
            }

            return retval;

        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
    #endregion
}
