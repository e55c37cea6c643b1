/*
 * Pairs a length with a unit object and converts between inches, feet, millimeters, centimeters
 * and meters. ConvertTo returns a copy when the units compare equal. Otherwise it dispatches on
 * the runtime type of the current unit to a per-source helper, which checks the target's runtime
 * type and multiplies by a fixed factor. The + operator is built on ConvertTo, so it follows the
 * same rules. Unit objects are held by reference and shared between copies.
 */
namespace CropRecordsPCL.Calculations.Distances
{
    public class Distance
    {
        /// <summary>
        /// Each new Distance gets its own Unknown unit object, so ConvertTo on a default value
        /// yields zero length for any unit that does not compare equal to it.
        /// </summary>
        public DistanceUnitOfMeasure UnitOfMeasure { get; set; } = new DistanceUnitOfMeasureUnknown();

        public double Length { get; set; }

        /// <summary>
        /// Leaves the Unknown unit and a Length of 0.
        /// </summary>
        public Distance() { }

        public Distance(DistanceUnitOfMeasure unitOfMeasure)
        {
            UnitOfMeasure = unitOfMeasure;
            Length = 0;
        }

        public Distance(DistanceUnitOfMeasure unitOfMeasure, double length)
        {
            UnitOfMeasure = unitOfMeasure;
            Length = length;
        }

        /// <summary>
        /// Copies Length but passes the same unit object reference rather than creating a new unit.
        /// </summary>
        public Distance Clone()
        {
            return new Distance(UnitOfMeasure, Length);
        }

        /// <summary>
        /// The result is expressed in the left operand's unit, or is a copy of the right operand when
        /// it cannot be converted to that unit. For example, 1 ft + 6 in converts 6
        /// in to 0.5 ft and gives 1.5 ft. Swapping the operands changes the result's unit.
        /// </summary>
        public static Distance operator +(Distance lhs, Distance rhs)
        {
            // A null operand on either side raises NullReferenceException here.
            Distance convertedRhs = rhs.ConvertTo(lhs.UnitOfMeasure);
            // Null comes only from a per-source helper: rhs has a recognized unit but lhs's unit
            // is none of the five types, so lhs Unknown plus 3 m returns a copy of 3 m and drops
            // lhs's length. If rhs is Unknown and not equal to lhs's unit, ConvertTo gives 0 in
            // lhs's unit, so the sum equals lhs.
            if (convertedRhs == null)
            {
                return rhs.Clone();
            }

            double newLength = lhs.Length + convertedRhs.Length;

            return new Distance(lhs.UnitOfMeasure, newLength);
        }

        public Distance ConvertTo(DistanceUnitOfMeasure newUnitOfMeasure)
        {
            // Uses ==, which is reference equality unless the unit type overrides it, so two
            // separately created Feet objects fall through to the type dispatch below and still
            // get the same length.
            if (UnitOfMeasure == newUnitOfMeasure)
            {
                return Clone();
            }

            // Returned only when the source unit matches none of the five types below, giving a
            // zero length in the target unit.
            Distance convertedDistance = new Distance(newUnitOfMeasure);

            // Dispatch is by runtime type, never by the unit's name or abbreviation strings.
            if (UnitOfMeasure is DistanceUnitOfMeasureInches)
            {
                return ConvertInchesTo(newUnitOfMeasure);
            }
            if (UnitOfMeasure is DistanceUnitOfMeasureFeet)
            {
                return ConvertFeetTo(newUnitOfMeasure);
            }
            if (UnitOfMeasure is DistanceUnitOfMeasureMillimeter)
            {
                return ConvertMillimetersTo(newUnitOfMeasure);
            }
            if (UnitOfMeasure is DistanceUnitOfMeasureCentimeter)
            {
                return ConvertCentimetersTo(newUnitOfMeasure);
            }
            if (UnitOfMeasure is DistanceUnitOfMeasureMeter)
            {
                return ConvertMetersTo(newUnitOfMeasure);
            }

            return convertedDistance;
        }

        /// <summary>
        /// Public, and treats Length as inches without checking UnitOfMeasure, so a direct caller
        /// must know the source unit; for example, 30 gives 2.5 ft or 76.2 cm.
        /// </summary>
        public Distance ConvertInchesTo(DistanceUnitOfMeasure newUnitOfMeasure)
        {
            if (newUnitOfMeasure is DistanceUnitOfMeasureInches)
            {
                return new Distance(newUnitOfMeasure, Length);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureFeet)
            {
                return new Distance(newUnitOfMeasure, this.Length / 12);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureMillimeter)
            {
                return new Distance(newUnitOfMeasure, this.Length * 25.4);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureCentimeter)
            {
                return new Distance(newUnitOfMeasure, this.Length * 2.54);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureMeter)
            {
                return new Distance(newUnitOfMeasure, this.Length * 0.0254);
            }
            // Reached for a target outside the five types, such as Unknown; null! silences the
            // nullable warning, so the non-nullable return can still be null.
            return null!;
        }

        /// <summary>
        /// Like ConvertInchesTo, it treats Length as feet whatever UnitOfMeasure holds; the factors
        /// are exact, so 2 ft gives 24 in, 609.6 mm, 60.96 cm or 0.6096 m.
        /// </summary>
        public Distance ConvertFeetTo(DistanceUnitOfMeasure newUnitOfMeasure)
        {
            if (newUnitOfMeasure is DistanceUnitOfMeasureInches)
            {
                return new Distance(newUnitOfMeasure, this.Length * 12);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureFeet)
            {
                return new Distance(newUnitOfMeasure, this.Length);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureMillimeter)
            {
                return new Distance(newUnitOfMeasure, this.Length * 304.8);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureCentimeter)
            {
                return new Distance(newUnitOfMeasure, this.Length * 30.48);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureMeter)
            {
                return new Distance(newUnitOfMeasure, this.Length * 0.3048);
            }
            return null!;
        }

        /// <summary>
        /// Metric-to-imperial factors are rounded, so round trips drift slightly: 1 in becomes 25.4
        /// mm, which converts back to 25.4 × 0.0393701 = 1.00000054 in.
        /// </summary>
        private Distance ConvertMillimetersTo(DistanceUnitOfMeasure newUnitOfMeasure)
        {
            if (newUnitOfMeasure is DistanceUnitOfMeasureInches)
            {
                return new Distance(newUnitOfMeasure, this.Length * 0.0393701);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureFeet)
            {
                return new Distance(newUnitOfMeasure, this.Length * 0.00328084);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureMillimeter)
            {
                return new Distance(newUnitOfMeasure, this.Length);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureCentimeter)
            {
                return new Distance(newUnitOfMeasure, this.Length * 0.1);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureMeter)
            {
                return new Distance(newUnitOfMeasure, this.Length * 0.001);
            }
            return null!;
        }

        /// <summary>
        /// The same rounding applies here: 254 cm gives 254 × 0.393701 = 100.000054 in, not exactly
        /// 100.
        /// </summary>
        private Distance ConvertCentimetersTo(DistanceUnitOfMeasure newUnitOfMeasure)
        {
            if (newUnitOfMeasure is DistanceUnitOfMeasureInches)
            {
                return new Distance(newUnitOfMeasure, this.Length * 0.393701);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureFeet)
            {
                return new Distance(newUnitOfMeasure, this.Length * 0.0328084);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureMillimeter)
            {
                return new Distance(newUnitOfMeasure, this.Length * 10);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureCentimeter)
            {
                return new Distance(newUnitOfMeasure, this.Length);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureMeter)
            {
                return new Distance(newUnitOfMeasure, this.Length * 0.01);
            }
            return null!;
        }

        /// <summary>
        /// Metric-to-metric factors are exact powers of ten, so 1.5 m gives 1500 mm and 150 cm.
        /// </summary>
        private Distance ConvertMetersTo(DistanceUnitOfMeasure newUnitOfMeasure)
        {
            if (newUnitOfMeasure is DistanceUnitOfMeasureInches)
            {
                return new Distance(newUnitOfMeasure, this.Length * 39.3701);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureFeet)
            {
                return new Distance(newUnitOfMeasure, this.Length * 3.28084);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureMillimeter)
            {
                return new Distance(newUnitOfMeasure, this.Length * 1000);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureCentimeter)
            {
                return new Distance(newUnitOfMeasure, this.Length * 100);
            }
            if (newUnitOfMeasure is DistanceUnitOfMeasureMeter)
            {
                return new Distance(newUnitOfMeasure, this.Length);
            }
            return null!;
        }

    }
}
