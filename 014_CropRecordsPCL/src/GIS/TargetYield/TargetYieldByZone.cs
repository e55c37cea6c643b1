namespace CropRecordsPCL.GIS.TargetYield
{
    /// <summary>
    /// Holds one target yield per zone behind a 1-based indexer. Zone numbers outside 1 to the
    /// array's length read as 0, and writes to them are dropped. The default holds ten zones, all
    /// 0.
    /// </summary>
    public class TargetYieldByZone
    {
        private readonly double[] _targets;

        public TargetYieldByZone()
        {
            _targets = new double[10];
        }

        public TargetYieldByZone(double[] targets)
        {
            // The caller's array is kept by reference, not copied, and its length sets how many
            // zones exist.
            _targets = targets;
        }

        /// <summary>
        /// ZoneNumber is 1 based. First element of array is zone 1, last element is zone 10
        /// </summary>
        /// <param name="zoneNumber"></param>
        public double this[int zoneNumber]
        {
            get
            {
                if (zoneNumber < 1)
                {
                    return 0;
                }
                if (zoneNumber > _targets.Length)
                {
                    return 0;
                }
                return _targets[zoneNumber - 1];
            }
            set
            {
                if (zoneNumber < 1)
                {
                    return;
                }
                if (zoneNumber > _targets.Length)
                {
                    return;
                }
                _targets[zoneNumber - 1] = value;
            }
        }

        public int Length => _targets.Length;

        /// <summary>
        /// Max and Min cover every slot, so unset zones count as 0. The ?? 0 only covers a null
        /// array passed to the constructor; an empty array makes Max and Min throw.
        /// </summary>
        public double MaxTargetYield => _targets?.Max(t => t) ?? 0;

        public double MinTargetYield => _targets?.Min(t => t) ?? 0;

        public List<double> ToList()
        {
            return _targets.ToList();
        }
    }
}
