/*
 * Manages a company's identifier codes and its affiliations with other companies through server
 * requests. SetApp starts two asynchronous fetches. Each fetch and each change command runs its
 * request on the thread pool, then continues on the synchronization context captured at call time,
 * so list and message-box updates happen there. A successful add or delete fetches the matching
 * list again rather than changing the list in place. Row view models receive this view model when
 * they are created.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.CompanyAffiliates
{
    [SRDITransient]
    public class CompanyAffiliatesView_ViewModel : ViewModelBase
    {
        ClientDeviceUser _clientDeviceUser;
        MELLAREXServerConnection _serverConnection;

        public override Type WPFViewType()
        {
            return typeof(CompanyAffiliatesView);
        }

        string _companyName = "";
        public string CompanyName => _companyName;    
        
        /// <summary>
        /// Both lists are filled only by the fetch continuations; each fetch clears its own list
        /// first.
        /// </summary>
        public BindingList<CompanyAffiliatesView_IdentifierRow_ViewModel> CompanyIdentifierList { get; set; } = new BindingList<CompanyAffiliatesView_IdentifierRow_ViewModel>();
        public BindingList<CompanyAffiliatesView_AffiliateRow_ViewModel> CompanyAffiliatesList { get; set; } = new BindingList<CompanyAffiliatesView_AffiliateRow_ViewModel>();


        public CompanyAffiliatesView_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection) {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
        }

        /// <summary>
        /// Both fetches start at once and complete independently; SetApp returns before either list
        /// is filled.
        /// </summary>
        public void SetApp(CropRecordsApp app, Company company) {
            App = app;
            _companyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");
            HeaderText = "Company Affiliates - " + company.CompanyName;
            GetCompanyIdentifiers();
            GetCompanyAffiliates();
        }

        /// <summary>
        /// TaskScheduler.FromCurrentSynchronizationContext is evaluated when this method is called,
        /// so it must be called on the UI thread for the continuation to run there.
        /// </summary>
        public void GetCompanyIdentifiers() {
            GetCompanyIdentifiersResultDTO result = null;
            Task.Run(async () => {
                result = await GetCompanyIdentifiersRequest.GetCompanyIdentifiers(_serverConnection);
            }).ContinueWith((t) => {
                // Clearing comes before the result checks, so a failed, error-flagged or faulted
                // request leaves the list empty rather than stale.
                CompanyIdentifierList.Clear();

                if (result == null) return;
                if (result.Errors) return;
                foreach (var ident in result.CompanyIdentifiers) {
                    CompanyAffiliatesView_IdentifierRow_ViewModel newIdentifierRow = new CompanyAffiliatesView_IdentifierRow_ViewModel();
                    newIdentifierRow.CompanyAffiliatesLoadIdentifer(ident.IdentifierCode, this);
                    CompanyIdentifierList.Add(newIdentifierRow);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void GetCompanyAffiliates()
        {
            GetCompanyAffiliatesResultDTO result = null;
            Task.Run(async () => {
                result = await GetCompanyAffiliatesRequest.GetCompanyAffiliates(_serverConnection);
            }).ContinueWith((t) => {
                CompanyAffiliatesList.Clear();

                if (result == null) return;
                if (result.Errors) return;
                foreach (var affiliate in result.CompanyAffiliates) {
                    CompanyAffiliatesView_AffiliateRow_ViewModel newAffiliateRow = new CompanyAffiliatesView_AffiliateRow_ViewModel();
                    newAffiliateRow.CompanyAffiliatesLoadAffiliate(affiliate.CompanyName, affiliate.CompanyID, this);
                    CompanyAffiliatesList.Add(newAffiliateRow);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Each read of this property builds a new DelegateCommand instance.
        /// </summary>
        public ICommand AddIdentifierBtnPressed { 
            get { 
                return new DelegateCommand(() => { 
                    // The new identifier is a freshly generated GUID in its default hyphenated
                    // string form.
                    String newIdentifierCode = Guid.NewGuid().ToString(); 
                    
                    AddCompanyIdentifierResultDTO result = null;
                    Task.Run(async () => {
                        result = await AddCompanyIdentifierRequest.AddCompanyIdentifier(_serverConnection, newIdentifierCode);
                    }).ContinueWith((t) => {

                        // A null result means the request produced nothing, for example because it
                        // threw; in that case no message is shown.
                        if (result == null) return;
                        if (result.Success) {
                            MessageBox.Show($"Added New Company Identifier={newIdentifierCode}", "Success");
                            GetCompanyIdentifiers();
                        } else {
                            MessageBox.Show($"Could not add new Company Identifier", "Error");
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }); 
            } 
        }
        /// <summary>
        /// Asks for confirmation on the calling thread before any request is sent.
        /// </summary>
        public void DeleteCompanyIdentifier(String identifierCode) {
            if (MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;
            
            DeleteCompanyIdentifierResultDTO result = null;
            Task.Run(async () => {
                result = await DeleteCompanyIdentifierRequest.DeleteCompanyIdentifier(_serverConnection, identifierCode);
            }).ContinueWith((t) => {

                if (result == null) return;
                if (result.Success) {
                    MessageBox.Show($"Deleted Company Identifier={identifierCode}", "Success");
                    GetCompanyIdentifiers();
                } else {
                    MessageBox.Show($"Could not delete Company Identifier", "Error");
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public ICommand AddAffiliateBtnPressed { 
            get { 
                return new DelegateCommand(() => {
                    // Microsoft.VisualBasic InputBox returns an empty string when cancelled, so
                    // both cancelling and leaving the box blank stop here.
                    String identifierCode = Microsoft.VisualBasic.Interaction.InputBox("Enter the Company Identifier provided by the company you wish to connect to", "");
                    if (identifierCode == "") return;
                    
                    AddCompanyAffiliateResultDTO result = null;
                    Task.Run(async () => {
                        result = await AddCompanyAffiliateRequest.AddCompanyAffiliate(_serverConnection, identifierCode);
                    }).ContinueWith((t) => {

                        if (result == null) return;
                        if (result.Success) {
                            // The affiliated company's name comes from the server result, not from
                            // the code that was typed in.
                            MessageBox.Show($"Successfully Affiliated With {result.CompanyName}", "Success");
                            GetCompanyAffiliates();
                        } else {
                            MessageBox.Show($"Company Identifier did not work", "Error");
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }); 
            } 
        }
        /// <summary>
        /// Only companyID is sent to the server; companyName is used just in the success message.
        /// </summary>
        public void DeleteCompanyAffiliate(String companyName, Guid companyID) {
            if (MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;

            DeleteCompanyAffiliateResultDTO result = null;
            Task.Run(async () => {
                result = await DeleteCompanyAffiliateRequest.DeleteCompanyAffiliate(_serverConnection, companyID);
            }).ContinueWith((t) => {

                if (result == null) return;
                if (result.Success) {
                    MessageBox.Show($"Deleted Company Affilate={companyName}", "Success");
                    GetCompanyAffiliates();
                } else {
                    MessageBox.Show($"Could not delete Company Affiliate", "Error");
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Clears both row lists before the base dispose runs.
        /// </summary>
        public override void Dispose() {
            ViewModelBase_Manager.ClearBindingList(CompanyIdentifierList);
            ViewModelBase_Manager.ClearBindingList(CompanyAffiliatesList);
            
            base.Dispose();
        }
    }

}
