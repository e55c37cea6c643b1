/*
 * Provides plain data carriers for contacts and extension methods that build the lightweight
 * essentials record, either from an IContactEssentials or from a contact paired with a farm
 * contact. Equality of essentials records rests only on the type id and the type string, so two
 * records with the same identity but different names compare equal.
 */
namespace CropRecordsPCL.Models;

public class ContactDto : IContactProperties
{
    public string AddressLine1 { get; set; }
    public string AddressLine2 { get; set; }
    public string BusinessPhone { get; set; }
    public string Cellular { get; set; }
    public string City { get; set; }
    public Guid CompanyID { get; set; }
    public Guid ContactID { get; set; }
    public string Email { get; set; }
    public string Email2 { get; set; }
    public string Fax { get; set; }
    public string FirstName { get; set; }
    public string HomePhone { get; set; }
    public string LastName { get; set; }
    public string PostalCode { get; set; }
    public string Province { get; set; }
}

public class ContactEssentialsDto : IContactEssentials
{
    public Guid TypeId { get; set; }
    public string Type { get; set; } = string.Empty;
    public string FirstName { get; set; } = string.Empty;
    public string LastName { get; set; } = string.Empty;

    public override bool Equals(object? obj)
    {
        return obj is IContactEssentials other && Equals(other);
    }

    public bool Equals(IContactEssentials? other)
    {
        if (other == null)
        {
            return false;
        }

        return TypeId == other.TypeId && Type == other.Type;
    }

    /// <summary>
    /// Hashes the same two fields that Equals compares, so equal records always produce the same
    /// hash code.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(TypeId, Type);
    }
}

public static class ContactEssentialsExtensions
{
    public static ContactEssentialsDto ToDto(this IContactEssentials contact)
    {
        return new ContactEssentialsDto
        {
            TypeId = contact.TypeId,
            Type = contact.Type,
            FirstName = contact.FirstName,
            LastName = contact.LastName
        };
    }    
    
    /// <summary>
    /// Trim removes the separator when one part is empty: FirstName "Ann" with LastName "" gives
    /// "Ann", not "Ann ".
    /// </summary>
    public static string FullName(this IContactEssentials contact)
    {
        return (contact.FirstName + " " + contact.LastName).Trim();
    }
    
    /// <summary>
    /// The farm contact's id becomes TypeId and Type is a fixed literal, so records built here
    /// match per farm contact regardless of the contact's own ContactID.
    /// </summary>
    public static ContactEssentialsDto ToDto(this IContactProperties contact, IFarmContactProperties farmContact)
    {
        return new ContactEssentialsDto
        {
            TypeId = farmContact.FarmContactID,
            Type = "IFarmContactProperties",
            FirstName = contact.FirstName,
            LastName = contact.LastName
        };
    }
}
