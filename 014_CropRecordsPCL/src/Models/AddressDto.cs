using System;
using CropRecordsPCL.Models.Address;

namespace CropRecordsPCL.Models;

public class AddressDto : IAddressProperties
{
    public Guid AddressID { get; set; }
    public string Attn { get; set; } = string.Empty;
    public string Street { get; set; } = string.Empty;
    public string City { get; set; } = string.Empty;
    public string State { get; set; } = string.Empty;
    public string Country { get; set; } = string.Empty;
    public string PostalCode { get; set; } = string.Empty;
}

/// <summary>
/// Mapping helpers for address properties.
/// </summary>
public static class AddressPropertiesExtensions
{
    /// <summary>
    /// Copies property values from <paramref name="source"/> into this instance.
    /// When <paramref name="includeId"/> is true the AddressID is also copied
    /// (used when loading a persisted record into an already-existing row object).
    /// </summary>
    public static void FromDto(this IAddressProperties props, IAddressProperties source, bool includeId = false)
    {
        // Every text field is overwritten, including with empty strings from the source.
        props.Attn       = source.Attn;
        props.Street     = source.Street;
        props.City       = source.City;
        props.State      = source.State;
        props.Country    = source.Country;
        props.PostalCode = source.PostalCode;

        // By default the target keeps its own AddressID, so copying values onto an existing record
        // does not change which record it is.
        if (includeId)
            props.AddressID = source.AddressID;
    }

    /// <summary>Creates a new <see cref="AddressDto"/> populated from <paramref name="source"/>.</summary>
    public static AddressDto ToDto(this IAddressProperties source)
        => new AddressDto
        {
            AddressID  = source.AddressID,
            Attn       = source.Attn,
            Street     = source.Street,
            City       = source.City,
            State      = source.State,
            Country    = source.Country,
            PostalCode = source.PostalCode
        };
}
