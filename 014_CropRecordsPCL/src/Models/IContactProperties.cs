/*
 * Lists a contact's stored fields: two address lines, city, province and postal code, four phone
 * or fax numbers, two email slots, names, and ContactID and CompanyID keys.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface IContactProperties
    {
        string AddressLine1 { get; set; }
        string AddressLine2 { get; set; }
        string BusinessPhone { get; set; }
        string Cellular { get; set; }
        string City { get; set; }
        Guid CompanyID { get; set; }
        Guid ContactID { get; set; }
        string Email { get; set; }
        string Email2 { get; set; }
        string Fax { get; set; }
        string FirstName { get; set; }
        string HomePhone { get; set; }
        string LastName { get; set; }
        string PostalCode { get; set; }
        string Province { get; set; }
    }
}
