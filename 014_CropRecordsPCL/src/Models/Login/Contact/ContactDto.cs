/*
 * Contact record for a company, implementing IContactProperties so ContactExtensions can map it;
 * its strings have no defaults and are null on a new instance.
 */
namespace CropRecordsPCL.Models.Login.Contact;
public class ContactDto : IContactProperties {
	/// <summary>
	/// Unlike ContactID, FromDto copies CompanyID without checking any flag.
	/// </summary>
	public Guid   CompanyID     { get; set; }
	public Guid   ContactID     { get; set; }
	public string AddressLine1  { get; set; }
	public string AddressLine2  { get; set; }
	public string BusinessPhone { get; set; }
	public string Cellular      { get; set; }
	public string City          { get; set; }
	public string Email         { get; set; }
	public string Email2        { get; set; }
	public string Fax           { get; set; }
	public string FirstName     { get; set; }
	public string HomePhone     { get; set; }
	public string LastName      { get; set; }
	public string PostalCode    { get; set; }
	public string Province      { get; set; }
}
