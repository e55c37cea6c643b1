/*
 * Builds the SWAT certified list for the admin screen. SetApp stores the app and calls LoadData,
 * which requests every company's certifications from the server. It keeps companies whose SWAT
 * certification exists and is not Uncertified, and adds one row model per company to Statistics.
 * The request is waited on synchronously, so LoadData blocks its caller until the server answers
 * or fails. Statistics is cleared at the start of each load and again on Dispose, so rows never
 * pile up across reloads.
 */
using CropRecordsWPF;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Helper;
using System.Windows;
using System;
using CropRecordsClientDB;
using CropRecordsPCL;
using DalbeZo;
using CropRecordsPCL.Models;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Linq;
using CropRecordsPCL.Sync;

namespace DalbeZo.Views.UserView.AdminSWATCertified
{
    [SRDITransient]
    public class AdminSWATCertified_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(AdminSWATCertifiedWPF);
        }

        /// <summary>
        /// The list starts non-null, so clearing and binding work before the first load.
        /// </summary>
        private BindingList<SWATCertifiedStatisticView_ViewModel> statistics = new BindingList<SWATCertifiedStatisticView_ViewModel>();
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _srServerConnection;

        public AdminSWATCertified_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            _clientDeviceUser = clientDeviceUser;
            _srServerConnection = serverConnection;
            this.HeaderText = "SWAT Certified";
        }

        public BindingList<SWATCertifiedStatisticView_ViewModel> Statistics
        {
            get
            {
                return this.statistics;
            }
            set
            {
                this.statistics = value;
                RaisePropertyChanged("Statistics");
            }
        }

        /// <summary>
        /// LoadData dereferences App outside its try block, so App has to be set before it runs,
        /// and this method keeps that order.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            LoadData();
        }

        public void LoadData()
        {
            // When no user is selected, nothing is fetched or cleared, and any earlier rows stay.
            if (this.App.NavigationState.ClientDeviceUser != null) {

                try
                {
                    // The list is cleared before the request, so a failed or empty request leaves
                    // no stale rows.
                    ViewModelBase_Manager.ClearBindingList(this.Statistics);
                    var taskGet = Task.Run(async () => await AdminGetCertificationsRequest.AdminGetCertifications(_srServerConnection));
                    // Wait blocks the calling thread, and a failing request surfaces here as an
                    // exception that the catch below handles.
                    taskGet.Wait();
                    AdminGetCertificationsResultDTO result = taskGet.Result;


                    // Either the DTO or its Result can be null; both cases leave the list empty
                    // and show no message.
                    if ((result != null) && (result.Result != null))
                    {
                        ServerSync_Admin_GetCertifications_Result_V1 serverSync_Admin_GetCertifications_Result_V1 = result.Result;

                        StringNaturalComparer stringNaturalCompare = new StringNaturalComparer();
                        // Rows are added in the order the comparer gives to company names, so the
                        // list shows up sorted.
                        foreach (var company in serverSync_Admin_GetCertifications_Result_V1.Companies.OrderBy(x => x.CompanyOrFarmName, stringNaturalCompare))
                        {
                            // Only the first certification of type SWAT is checked, and companies
                            // without one get no row.
                            var swatCertifications =
                                company.Certifications.FirstOrDefault(x => x.CertificationType == "SWAT");
                            if (swatCertifications != null && swatCertifications.CertificationCategory != "Uncertified")
                            {
                                SWATCertifiedStatisticView_ViewModel stat = new SWATCertifiedStatisticView_ViewModel();
                                stat.CompanyName = company.CompanyOrFarmName;
                                stat.CompanyOrFarmType = company.CompanyOrFarmType;
                                stat.CertificationCategory = swatCertifications.CertificationCategory;
                                // concatenate the integration types of the company, separated by a comma
                                foreach (var integration in company.Integrations)
                                {
                                    // The first type starts the text and later types are appended.
                                    // For example, types A, B and C give "A, B, C". A company with
                                    // no integrations keeps the row model's empty string.
                                    if (string.IsNullOrWhiteSpace(stat.Integrations))
                                    {
                                        stat.Integrations = integration.Type;
                                    }
                                    else
                                    {
                                        stat.Integrations += ", " + integration.Type;
                                    }
                                }
                                
                                this.Statistics.Add(stat);
                            }
                            
                        }

                    }

                }
                catch (Exception e)
                {
                    // Any failure, including one raised while rows are being built, shows this
                    // same message, and rows added before the failure stay in the list.
                    MessageBox.Show("Unable to connect to server.");
                }
            }
            else {
                MessageBox.Show("Please select a user");
            }

        }
        

        public override void Dispose()
        {
            // The rows are cleared before the base disposal runs.
            ViewModelBase_Manager.ClearBindingList(this.Statistics);

            base.Dispose();
        }
    }
}
