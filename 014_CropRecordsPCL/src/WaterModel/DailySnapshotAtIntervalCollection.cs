/*
 * Holds the evapotranspiration daily snapshots for one day in a grid keyed by layer and then by
 * zone, both numbered from 1. The constructor checks that both counts are at least 1 and creates
 * one zone array per layer. Read methods return null for out-of-range numbers. Add ignores them.
 * The indexer setter writes straight through without checking the range.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.WaterModel
{
    // an evapotranspiration instance stands for a specific zone
    // this collection is for one day
    public class DailySnapshotAtIntervalCollection
    {
        readonly int _numberOfZones;

        public int NumberOfZones => _numberOfZones;

        readonly int _numberOfLayers;

        public int NumberOfLayers => _numberOfLayers;

        /// <summary>
        /// Keys are layer numbers 1 to numberOfLayers, and each value holds one slot per zone, with
        /// zone n at index n-1. Slots stay null until they are set.
        /// </summary>
        private readonly Dictionary<int, EvapotranspirationDailySnapshot[]> _evapotranspirationDailySnapshots = new();

        readonly int _interval;

        // zones and layers cannot be less than 1
        // interval is not used.

        public DailySnapshotAtIntervalCollection(int numberOfZones, int numberOfLayers, int interval)
        {
            if (numberOfZones < 1)
                throw new Exception("DailySnapshotAtIntervalCollection Number Of Zones Must be >= 1");

            if (numberOfLayers < 1)
                throw new Exception("DailySnapshotAtIntervalCollection Number Of Layers Must be >= 1");

            _numberOfZones = numberOfZones;
            _numberOfLayers = numberOfLayers;
            _interval = interval;

            // Layer keys start at 1 so the one-based layerNum that callers pass can be used as the
            // key directly.
            for (var i = 1; i <= numberOfLayers; i++)
            {
                _evapotranspirationDailySnapshots.Add(i, new EvapotranspirationDailySnapshot[_numberOfZones]);
            }
        }

        public EvapotranspirationDailySnapshot? this[int zone, int layerNum = 1]
        {
            get
            {
                if (zone < 1) return null;
                if (zone > _numberOfZones) return null;
                if (layerNum < 1) return null;
                if (layerNum > _numberOfLayers) return null;
                // For example, zone 3 in layer 2 reads index 2 of the layer-2 array.
                return _evapotranspirationDailySnapshots[layerNum][zone - 1];
            }

            set { _evapotranspirationDailySnapshots[layerNum][zone - 1] = value; }
        }

        public EvapotranspirationDailySnapshot[]? Layer(int layerNum)
        {
            if (layerNum < 1) return null;
            if (layerNum > _numberOfLayers) return null;
            return _evapotranspirationDailySnapshots[layerNum];
        }

        public EvapotranspirationDailySnapshot[]? AllLayersForSingleZone(int zoneNum)
        {
            if (zoneNum < 1) return null;
            if (zoneNum > _numberOfZones) return null;

            // The result has one slot per layer.
            var soils = new EvapotranspirationDailySnapshot[_numberOfLayers];

            for (var i = 1; i <= _numberOfLayers; i++)
                soils[i - 1] = _evapotranspirationDailySnapshots[i][zoneNum - 1];

            return soils;
        }

        public void Add(EvapotranspirationDailySnapshot evapoTranspirationDailySnapshot, int zone, int layerNum = 1)
        {
            if (zone < 1) return;
            if (zone > _numberOfZones) return;
            if (layerNum < 1) return;
            if (layerNum > _numberOfLayers) return;

            // A second Add for the same zone and layer replaces the earlier snapshot.
            _evapotranspirationDailySnapshots[layerNum][zone - 1] = evapoTranspirationDailySnapshot;
        }
    }
}
