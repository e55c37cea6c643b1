/*
 * Stores one yield value per zone in a double array and exposes it through a 1-based zone indexer.
 * Zone numbers outside the array read as 0, and writes to them are ignored. Max and min are taken
 * over the whole array.
 */
using System.Linq;
using System.Collections.Generic;

namespace CropRecordsPCL.GIS.ActualYield
{
    public class ActualYieldByZone
    {
        /// <summary>
        /// Slot i holds zone i + 1, so with the default 10 entries, zone 3 reads _yields[2].
        /// </summary>
        readonly double[] _yields;

        public ActualYieldByZone()
        {
            _yields = new double[10];
        }

        /// <summary>
        /// The caller's array is stored by reference, so later writes through the indexer show up
        /// in that array.
        /// </summary>
        public ActualYieldByZone(double[] yields)
        {
            _yields = yields;
        }

        public double this[int zoneNumber]
        {
            get
            {
                // Zone 0, a negative zone, or zone 11 on a 10-entry array returns 0 instead of
                // throwing.
                if (zoneNumber < 1)
                    return 0;
                if (_yields.Length < zoneNumber)
                    return 0;
                return _yields[zoneNumber - 1];
            }
            set
            {
                if (zoneNumber < 1)
                    return;
                if (_yields.Length < zoneNumber)
                    return;
                _yields[zoneNumber - 1] = value;
            }
        }

        public int Length => _yields.Length;

        public double MaxActualYield
        {
            get
            {
                var yields = _yields;

                // A null array gives 0 through the null-conditional and coalescing operators.
                return yields?.Max(t => t) ?? 0;
            }
        }

        public double MinActualYield
        {
            get
            {
                var yields = _yields;

                return yields?.Min(t => t) ?? 0;
            }
        }

        public List<double> ToList()
        {
            return _yields.ToList();
        }
    }
}
