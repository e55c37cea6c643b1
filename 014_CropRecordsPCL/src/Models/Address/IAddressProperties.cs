/*
 * Declares a postal address's settable fields: an AddressID Guid plus Attn, street, city, state,
 * postal code and country strings.
 */
using System;

namespace CropRecordsPCL.Models.Address;

public interface IAddressProperties
{
    public Guid AddressID { get; set; }
    public string Attn { get; set; }
    public string City { get; set; }
    public string Country { get; set; }
    public string PostalCode { get; set; }
    public string State { get; set; }
    public string Street { get; set; }
}
