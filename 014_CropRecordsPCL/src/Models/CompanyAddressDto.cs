/*
 * Company address DTOs, plus extension methods that copy ICompanyAddressProperties fields into a
 * CompanyAddressDto or onto another implementation.
 */
namespace CropRecordsPCL.Models;
#nullable enable

/// <summary>
/// Adds the full address record. It starts as an empty AddressDto, so Address is not null on a new
/// instance.
/// </summary>
public class CompanyAddressDetailDto : CompanyAddressDto
{
	public AddressDto Address { get; set; } = new();
}

public class CompanyAddressDto : ICompanyAddressProperties
{
	public Guid CompanyAddressID { get; set; }
	public Guid CompanyID { get; set; }
	public Guid AddressID { get; set; }
	public bool DefaultAddress { get; set; }
	public string Description { get; set; } = string.Empty;
}

public static class CompanyAddressPropertiesExtensions
{
	public static void FromDto(this ICompanyAddressProperties props, ICompanyAddressProperties source,
		bool includeId = false)
	{
		props.CompanyID = source.CompanyID;
		props.AddressID = source.AddressID;
		props.Description = source.Description;
		props.DefaultAddress = source.DefaultAddress;

		// The target's own CompanyAddressID is overwritten only when includeId is true, so by
		// default an update keeps its key.
		if (includeId)
		{
			props.CompanyAddressID = source.CompanyAddressID;
		}
	}

	public static CompanyAddressDto ToDto(this ICompanyAddressProperties source)
	{
		var dto = new CompanyAddressDto
		{
			CompanyAddressID = source.CompanyAddressID,
			CompanyID = source.CompanyID,
			AddressID = source.AddressID,
			Description = source.Description,
			DefaultAddress = source.DefaultAddress
		};
		return dto;
	}
}
