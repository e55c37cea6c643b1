/*
 * Maps contact fields between IContactProperties implementers. ToDto makes a full new ContactDto,
 * and FromDto updates an existing contact in place while leaving its ContactID alone by default.
 */
namespace CropRecordsPCL.Models.Login.Contact;

public static class ContactExtensions {
	/// <summary>
	/// All fifteen properties are copied, ContactID included.
	/// </summary>
	public static ContactDto ToDto(this IContactProperties that) => new ContactDto {
		CompanyID = that.CompanyID,
		ContactID = that.ContactID,
		AddressLine1 = that.AddressLine1,
		AddressLine2 = that.AddressLine2,
		BusinessPhone = that.BusinessPhone,
		Cellular = that.Cellular,
		City = that.City,
		Email = that.Email,
		Email2 = that.Email2,
		Fax = that.Fax,
		FirstName = that.FirstName,
		HomePhone = that.HomePhone,
		LastName = that.LastName,
		PostalCode = that.PostalCode,
		Province = that.Province,
	};

	/// <summary>
	/// CompanyID is overwritten unconditionally, so applying a source from another company moves
	/// the target to that company. Null strings in the source clear the target's values.
	/// </summary>
	public static void FromDto(this IContactProperties that, IContactProperties source, bool includeId = false) {
		that.CompanyID = source.CompanyID;
		that.AddressLine1 = source.AddressLine1;
		that.AddressLine2 = source.AddressLine2;
		that.BusinessPhone = source.BusinessPhone;
		that.Cellular = source.Cellular;
		that.City = source.City;
		that.Email = source.Email;
		that.Email2 = source.Email2;
		that.Fax = source.Fax;
		that.FirstName = source.FirstName;
		that.HomePhone = source.HomePhone;
		that.LastName = source.LastName;
		that.PostalCode = source.PostalCode;
		that.Province = source.Province;

		// The key is copied only on request, so the default call keeps the target's identity.
		if (includeId)
			that.ContactID = source.ContactID;
	}
}
