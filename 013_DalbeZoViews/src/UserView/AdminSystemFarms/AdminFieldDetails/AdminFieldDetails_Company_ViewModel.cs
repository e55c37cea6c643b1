/*
 * Holds one company row for the admin field details screen. SetApp copies the ID and name from a
 * server company record, and CompareTo lets rows be ordered by name.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.AdminSystemFarms.AdminFieldDetails
{
    [SRDITransient]
    public class AdminFieldDetails_Company_ViewModel : ViewModelBase, IComparable<AdminFieldDetails_Company_ViewModel>
    {
        private Guid _companyID = Guid.Empty;
        private string _companyName = "";
        private FarmAdminGetFieldDetailsResult_Company_DTO _companyDto;

        public Guid CompanyID { get { return _companyID; } }

        public override Type WPFViewType() => typeof(AdminFieldDetails_View);

        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; RaisePropertyChanged("CompanyName"); }
        }


        public AdminFieldDetails_Company_ViewModel()
        {
        }

        /// <summary>
        /// Call this before the row is shown. It assigns the backing fields directly, so no
        /// CompanyName change notification is raised here.
        /// </summary>
        public void SetApp(CropRecordsApp app, FarmAdminGetFieldDetailsResult_Company_DTO companyDto)
        {
            App = app;

            _companyID = companyDto.CompanyID;
            _companyName = companyDto.CompanyName;

            _companyDto = companyDto;
        }

        /// <summary>
        /// Uses a culture-sensitive string comparison on CompanyName, so rows order alphabetically
        /// by company name.
        /// </summary>
        public int CompareTo(AdminFieldDetails_Company_ViewModel? other)
        {
            return this.CompanyName.CompareTo(other.CompanyName);
        }
    }
}
