/*
 * Builds the company responsibilities report for a season from either local data or a server
 * result. Both LoadReport overloads create the report, fill its header and footer, and add one
 * column operation per standard responsibility group. They then add one farm row per farm. The
 * local overload takes farms from the client device user and has each farm query the company for
 * each group. The server overload copies farms from the result DTO. The column list and each
 * farm's operations are built separately, and ToCSV pairs them by position.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    [SRDISingleton]
    public class CompanyResponsibilitiesReportLoader
    {
        ITempDirectoryPaths tempDirectoryPaths;
        IClientDeviceUser clientDeviceUser;
        ReportsHelper reportsHelper;

        public CompanyResponsibilitiesReportLoader(ITempDirectoryPaths tempDirectoryPaths, IClientDeviceUser clientDeviceUser, ReportsHelper reportsHelper)
        {
            this.tempDirectoryPaths = tempDirectoryPaths;
            this.clientDeviceUser = clientDeviceUser;
            this.reportsHelper = reportsHelper;
        }

        public CompanyResponsibilitiesReportXML LoadReport(ICompany company, string season)
        {
            // TempDirectoryPaths is set in the initializer, so it is in place before the header is
            // loaded.
            CompanyResponsibilitiesReportXML companyResponsibilitiesReportXml = new CompanyResponsibilitiesReportXML { TempDirectoryPaths = tempDirectoryPaths };
            LoadHeaderAndFooter(companyResponsibilitiesReportXml, clientDeviceUser, company, season);

            // The same group list drives both the column headings and each farm's lookups, so
            // local farm rows line up with the headings one to one.
            var responsibilityGroups = ICompanyFarmResponsibility_Manager.StandardResponsibilities();
            foreach (var responsibility in responsibilityGroups)
            {
                companyResponsibilitiesReportXml.Operations.Add(new CompanyFarmResponsibilitiesReportOperation().LoadData(responsibility.Title, responsibility.Tag));
            }

            companyResponsibilitiesReportXml.Farms.Clear();
            // Only the farms this call returns appear as rows, and in the order it returns them.
            var farms = clientDeviceUser.IFarms(true, false);
            foreach (var farm in farms)
            {
                CompanyFarmResponsibilitiesReportFarm thisFarm = new CompanyFarmResponsibilitiesReportFarm();
                thisFarm.Load(company, farm, season, responsibilityGroups);
                companyResponsibilitiesReportXml.Farms.Add(thisFarm);
            }

            return companyResponsibilitiesReportXml;
        }

        public CompanyResponsibilitiesReportXML LoadReport(ICompany company, string season, GetCompanyResponsibilitiesResultDTO companyResponsibilitiesFromServer)
        {
            CompanyResponsibilitiesReportXML companyResponsibilitiesReportXml = new CompanyResponsibilitiesReportXML { TempDirectoryPaths = tempDirectoryPaths };
            LoadHeaderAndFooter(companyResponsibilitiesReportXml, clientDeviceUser, company, season);

            var responsibilityGroups = ICompanyFarmResponsibility_Manager.StandardResponsibilities();
            foreach (var responsibility in responsibilityGroups)
            {
                companyResponsibilitiesReportXml.Operations.Add(new CompanyFarmResponsibilitiesReportOperation().LoadData(responsibility.Title, responsibility.Tag));
            }

            // Server farms supply their own operations, so their count and order follow the server
            // data, not responsibilityGroups.
            foreach (var farm in companyResponsibilitiesFromServer.Farms)
            {
                CompanyFarmResponsibilitiesReportFarm thisFarm = new CompanyFarmResponsibilitiesReportFarm();
                thisFarm.Load(farm);
                companyResponsibilitiesReportXml.Farms.Add(thisFarm);
            }

            return companyResponsibilitiesReportXml;
        }

        void LoadHeaderAndFooter(CompanyResponsibilitiesReportXML companyResponsibilitiesReportXml, IClientDeviceUser clientDeviceUser, ICompany company, string season)
        {
            var date = DateTime.Now.ToLongDateString();
            // Season must be set before the header is loaded, because the title reads
            // SeasonDisplay, which is derived from Season.
            companyResponsibilitiesReportXml.Season = season;
            var contact = clientDeviceUser.IContact();
            companyResponsibilitiesReportXml.ReportHeader.Load(contact, date, $"Responsibilities {companyResponsibilitiesReportXml.SeasonDisplay}", company.CompanyName, companyResponsibilitiesReportXml.TempDirectoryPath, reportsHelper);
            companyResponsibilitiesReportXml.PageFooter.Load(contact, date);
        }
    }
}
