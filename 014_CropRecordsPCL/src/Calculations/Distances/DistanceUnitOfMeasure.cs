namespace CropRecordsPCL.Calculations.Distances
{
    /// <summary>
    /// Base of the distance units; each unit sets its display name and abbreviation.
    /// </summary>
    public abstract class DistanceUnitOfMeasure
    {
        public string DistanceUnitOfMeasureName { get; protected set; }

        public string DistanceUnitOfMeasureAbbreviation { get; protected set; }
    }
}
