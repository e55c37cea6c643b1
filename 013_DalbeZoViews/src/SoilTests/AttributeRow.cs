namespace CropRecordsClientDB
{
    /// <summary>
    /// A list or report row whose extra columns (years, nutrients) are values keyed by the column's
    /// binding, beside the row's own ListColumn properties.
    /// </summary>
    public class AttributeRow
    {
        public Dictionary<string, string> Attributes { get; } = new Dictionary<string, string>();
    }
}
