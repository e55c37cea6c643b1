/*
 * Builds one farm row of the responsibilities report as a farm name, two notes and a list of
 * operation entries, either from local company data or from a server result. The local Load asks
 * the company for a general note and a season note. For each responsibility group it then collects
 * the distinct contact names responsible and adds one operation per group. The server Load copies
 * the same shape straight from the sync result. Both overloads append to Operations, so each
 * instance should be loaded only once.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    [XmlType("Farm")]
    public class CompanyFarmResponsibilitiesReportFarm
    {
        public string FarmName { get; set; } = "";
        public string Note { get; set; } = "";
        public string SeasonNote { get; set; } = "";
        public List<CompanyFarmResponsibilitiesReportOperation> Operations { get; set; } = [];
        public void Load(ICompany company, IFarm farm, string season, List<CompanyFarmResponsibilityGroup> responsibilityGroups)
        {
            FarmName = farm.FarmName;
            // An empty season string fetches the farm's general note, and a missing note becomes
            // an empty string.
            var note = company.IGetCompanyFarmResponsibilityNotes(farm, "");
            Note = note != null ? note.Note : "";
            var seasonNote = company.IGetCompanyFarmResponsibilityNotes(farm, season);
            SeasonNote = seasonNote != null ? seasonNote.Note : "";

            foreach (var g in responsibilityGroups)
            {
                var rs = company.IGetResponsibilities(farm, season, g.Tag);
                List<string> contacts = [];
                // Names are deduplicated by FullName in first-seen order, so responsibilities for
                // A, B and A yield "A,B", because the join uses a bare comma.
                foreach (var r in rs)
                {
                    var instanceContact = r.IFarmContact.IContact;
                    if (!contacts.Contains(instanceContact.FullName))
                    {
                        contacts.Add(instanceContact.FullName);
                    }
                }

                // A group with no responsibilities still adds an operation with an empty list, so
                // every farm gets one operation per group, in group order.
                Operations.Add(new CompanyFarmResponsibilitiesReportOperation().LoadData(g.Title, string.Join(",", contacts.ToArray())));
            }
        }
        public void Load(ServerSync_GetCompanyResponsibilitiesResultFarm_V1 farmFromServer)
        {
            FarmName = farmFromServer.FarmName;
            Note = farmFromServer.Note;
            SeasonNote = farmFromServer.SeasonNote;

            foreach (var operation in farmFromServer.Operations)
            {
                Operations.Add(new CompanyFarmResponsibilitiesReportOperation().LoadData(operation.OperationName, operation.PeopleResponsible));
            }
        }
    }
}
