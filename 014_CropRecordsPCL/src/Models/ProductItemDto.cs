using LandMapRLibrary;
using System;

namespace CropRecordsPCL.Models;

/// <summary>
/// Minimal transport object identifying a product by id, display texts and type.
/// </summary>
public class ProductItemDto
{
    /// <summary>Sentinel type string for a product whose type is not recognised.</summary>
    public const string UnknownType = nameof(Unknown);

    /// <summary>
    /// An object representing an unknown product.
    /// Each call returns a fresh object with a new identity GUID.
    /// </summary>
    public static ProductItemDto Unknown => new ProductItemDto
    {
        Id = Guid.NewGuid(),
        Label = UnknownType,
        Description = UnknownType,
        ShortDescription = UnknownType,
        Type = UnknownType,
    };

    /// <summary>Returns a stable dictionary key for a fertilizer product by GUID.</summary>
    public static string FertilizerKey(Guid fertilizerId) => $"{nameof(IFertilizerProperties)}::{fertilizerId}";

    /// <summary>Returns a stable dictionary key for a blend product by GUID.</summary>
    public static string BlendKey(Guid blendId) => $"{nameof(IBlendProperties)}::{blendId}";

    /// <summary>GUID. <c>Guid.Empty</c> by default.</summary>
    public Guid Id { get; set; } = Guid.Empty;

    /// <summary>
    /// Display name shown in pickers / lists.
    /// </summary>
    public required string Label { get; set; } = "";

    /// <summary>
    /// Human-readable description.
    /// </summary>
    public required string Description { get; set; } = "";

    /// <summary>
    /// Compact description.
    /// </summary>
    public required string ShortDescription { get; set; } = "";

    /// <summary>The product type name.</summary>
    public required string Type { get; set; } = "";

    /// <summary>Returns a stable string key combining <see cref="Type"/> and <see cref="Id"/> for dictionary/HashSet use.</summary>
    public string GetUniqueKey() => $"{Type}::{Id}";

    /// <summary>Returns true if this product is a standard fertilizer.</summary>
    public bool IsFertilizer() => Type == nameof(IFertilizerProperties);

    /// <summary>Returns true if this product is a blend.</summary>
    public bool IsBlend() => Type == nameof(IBlendProperties);

    /// <summary>Returns true if this product is a custom blend fertilizer.</summary>
    public bool IsCustomFertilizer() => Type == "IBlendFertilizerProperties";

    /// <summary>
    /// Returns the human-readable display string for this product.
    /// Falls back to "Unknown" when the description is absent.
    /// </summary>
    public string ToDisplayString()
    {
        // A null or empty description falls back to "Unknown", whatever the Label holds.
        if (!String.IsNullOrEmpty(this.Description))
        {
            return this.Description;
        }
        else
        {
            return UnknownType;
        }
    }

    /// <summary>Returns a shallow copy of this object.</summary>
    public ProductItemDto Clone()
    {
        // All members are strings or a Guid, so this copy shares no mutable state with the
        // original.
        return new ProductItemDto
        {
            Id = this.Id,
            Label = this.Label,
            Description = this.Description,
            Type = this.Type,
            ShortDescription = this.ShortDescription,
        };
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Unknown products leave Id out of the hash, so Unknown objects with different Ids still
        // hash alike and stay consistent with Equals.
        if (this.Type == UnknownType)
        {
            return HashCode.Combine(this.Label, this.Description, this.Type);
        }
        else
        {
            return HashCode.Combine(this.Id, this.Label, this.Description, this.Type);
        }
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (!(obj is ProductItemDto other))
        {
            return false;
        }

        // Two Unknown products are equal on their texts alone, even though each Unknown call makes
        // a new Id.
        if ((other.Type == UnknownType) && (this.Type == UnknownType))
        {
            return (this.Label == other.Label)
                && (this.Description == other.Description)
                && (this.Type == other.Type);
        }
        else
        {
            // Any other product must match on Id and on all its texts; ShortDescription is never
            // compared.
            return (this.Id == other.Id)
                && (this.Label == other.Label)
                && (this.Description == other.Description)
                && (this.Type == other.Type);
        }
    }
}
