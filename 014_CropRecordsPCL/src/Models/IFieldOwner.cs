/*
 * One owner's share of a field under a company, with the share given as a double Percentage.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldOwner
    {
        Guid CompanyID { get; set; }
        Guid FieldID { get; set; }
        Guid FieldOwnerID { get; set; }
        string OwnerName { get; set; }
        double Percentage { get; set; }
    }
}
