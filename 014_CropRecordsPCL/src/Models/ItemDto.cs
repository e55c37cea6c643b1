using System;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Represents an item in the product catalog with an ID, label, and optional type identifier
    /// </summary>
    public class ItemDto
    {
        /// <summary>
        /// The default type value used when an item type is not specified
        /// </summary>
        public const string UnknownType = "Unknown";

        /// <summary>
        /// Gets a new ItemDto instance with a fresh ID whose type, label, description
        /// and short description are all set to "Unknown".
        /// </summary>
        public static ItemDto Unknown
        {
            get
            {
                // Each access builds a new instance with a fresh Id; cache it if a stable Id is
                // needed, though equality with other Unknown items still holds.
                return new ItemDto()
                {
                    Id = Guid.NewGuid(),
                    Label = UnknownType,
                    Description = UnknownType,
                    ShortDescription = UnknownType,
                    Type = UnknownType
                };
            }
        }

        public static string FertilizerKey(Guid fertilizerId)
        {
            // The prefix must match the Type string used by IsFertilizer so this equals
            // GetUniqueKey for a fertilizer item, for example "FertilizerDto::" followed by the
            // Guid.
            return $"{"FertilizerDto"}::{fertilizerId}";
        }

        public static string BlendKey(Guid blendId)
        {
            // Must stay in step with the "BlendDto" literal tested by IsBlend so keys match
            // GetUniqueKey.
            return $"{"BlendDto"}::{blendId}";
        }

        /// <summary>
        /// The unique identifier for the item
        /// </summary>
        public Guid Id { get; set; } = Guid.Empty;

        /// <summary>
        /// The display label/name for the item
        /// </summary>
        public required string Label { get; set; } = "";

        /// <summary>
        /// Detailed description for the item
        /// </summary>
        public required string Description { get; set; } = "";

        /// <summary>
        /// Short description for the item
        /// </summary>
        public required string ShortDescription { get; set; } = "";

        /// <summary>
        /// Type identifier for the item (e.g., "FertilizerDto", "BlendDto")
        /// </summary>
        public required string Type { get; set; } = "";

        /// <summary>
        /// Checks if this is a fertilizer type
        /// </summary>
        public bool IsFertilizer() => Type == "FertilizerDto";

        /// <summary>
        /// Checks if this is a blend type
        /// </summary>
        public bool IsBlend() => Type == "BlendDto";

        /// <summary>
        /// Gets a display string for the item: its description, or "Unknown" when there is none
        /// </summary>
        public string ToDisplayString()
        {
            // Label is not used as a fallback; an empty or null description always shows
            // "Unknown".
            if (!string.IsNullOrEmpty(Description))
                return $"{Description}";
            
            return ItemDto.UnknownType;
        }

        /// <summary>
        /// Gets a unique key for this item combining type and ID
        /// </summary>
        public string GetUniqueKey()
        {
            return $"{Type}::{Id}";
        }

        /// <summary>
        /// Creates a copy of this ItemDto
        /// </summary>
        public ItemDto Clone()
        {
            // All five properties are strings or a Guid, so this copy shares nothing mutable with
            // the original.
            return new ItemDto
            {
                Id = this.Id,
                Label = this.Label,
                Description = this.Description,
                Type = this.Type,
                ShortDescription = this.ShortDescription
            };
        }

        /// <summary>
        /// Provides a hash code for the ItemDto that can be used in hashing algorithms, typically for storing in hash-based collections.
        /// </summary>
        /// <returns>
        /// Returns the hash code that represents the current object.
        /// </returns>
        public override int GetHashCode() 
        {
            // Hashing must drop Id exactly when Equals ignores it, otherwise equal Unknown items
            // would land in different hash buckets.
            if (Type == UnknownType) {
                return HashCode.Combine(Label, Description, Type);
            }
            
            // ShortDescription is excluded here and from Equals, so items differing only in short
            // description are equal and hash alike.
            return HashCode.Combine(Id, Label, Description, Type);
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance of ItemDto.
        /// </summary>
        /// <remarks>Two ItemDto instances are equal if their Id, Label, Description and Type are the same.
        /// When both are of the unknown type, the Id is ignored.</remarks>
        /// <param name="obj">The object to compare with this instance of ItemDto.</param>
        /// <returns>true if the specified object is equal to this instance of ItemDto; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            ItemDto? other = obj as ItemDto;
            
            if (other is null) {
                return false;                
            }

            // Unknown items compare by label, description and type only, so two separately created
            // Unknown instances with different Ids are equal.
            if (other.Type == UnknownType && this.Type == UnknownType)
            {
                return (this.Label == other.Label) &&
                    (this.Description == other.Description) && 
                    (this.Type == other.Type);
            }

            return this.Id == other.Id && 
                   this.Label == other.Label && 
                   this.Description == other.Description && 
                   this.Type == other.Type;
        }        
    }
}
