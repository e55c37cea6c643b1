/*
 * Holds one company's row in the SWAT certified list: name, company or farm type, certification
 * category and a comma-joined integrations text. Each value raises a change notification when set,
 * so a bound SWATCertifiedStatisticView refreshes. The fields start as empty strings, so unset
 * values bind as blank text rather than null.
 */
using System;
using CropRecordsWPF;
using CropRecordsPCL;
using DalbeZo;


namespace DalbeZo.Views.UserView.AdminSWATCertified
{
    public class SWATCertifiedStatisticView_ViewModel : ViewModelBase
    {
        private string companyName = "";
        private string companyOrFarmType = "";
        private string certificationType = "";
        private string veldavioCertification = "";
        public override Type WPFViewType()
        {
            return typeof(SWATCertifiedStatisticView);
        }

        public string CompanyName
        {
            get
            {
                return companyName;
            }
            set
            {
                companyName = value;
                // Each setter passes its property name as a string, and the string must match the
                // property exactly or bindings to it will not refresh.
                RaisePropertyChanged("CompanyName");
            }
        }
        
        public string CompanyOrFarmType
        {
            get
            {
                return companyOrFarmType;
            }
            set
            {
                companyOrFarmType = value;
                RaisePropertyChanged("CompanyOrFarmType");
            }
        }

        public string CertificationCategory
        {
            get
            {
                return certificationType;
            }
            set
            {
                certificationType = value;
                RaisePropertyChanged("CertificationCategory");
            }
        }

        public string Integrations
        {
            get
            {
                // The loader builds this value by appending, and it relies on the starting empty
                // string to tell when it is adding the first integration type.
                return veldavioCertification;
            }
            set
            {
                veldavioCertification = value;
                RaisePropertyChanged("Integrations");
            }
        }

        /// <summary>
        /// Nothing is added beyond the base disposal.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
