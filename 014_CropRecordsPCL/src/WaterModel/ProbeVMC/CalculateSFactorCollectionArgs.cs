/*
 * Carries the inputs for an S-factor collection calculation: lists of sensor depths, VMC values,
 * wilting points and field capacities, plus a profile depth defaulting to zero, a zone factor of
 * one and zone five.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.WaterModel.ProbeVMC
{
    public class CalculateSFactorCollectionArgs
    {
        public List<double> SoilMoistureSensorDepths { get; set; } = new List<double>();
        public List<double> VmcValues = new List<double>();
        public List<double> WiltingPoints = new List<double>();
        public List<double> FieldCapacities = new List<double>();
        public double SoilProfileDepth = 0.0;
        public double ZoneFactor = 1.0;
        public int ZoneOfObservation = 5;
    }
}
