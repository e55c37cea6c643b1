/*
 * Event-argument classes built on CR_EventArgs. Each one carries the Guid of one changed row, and
 * some also carry the Guid of the field or equipment that row belongs to. Every id starts as
 * Guid.Empty until the sender fills it in.
 */
using System;

namespace CropRecordsClientDB
{
    public class FertilizingUnit_EventArgs : CR_EventArgs
    {
        public Guid FertilizingUnitID = Guid.Empty;
        public Guid EquipmentID = Guid.Empty;
    }

    public class HerbicideRateUnit_EventArgs : CR_EventArgs
    {
        public Guid HerbicideRateUnitID = Guid.Empty;
    }

    public class Map3D_EventArgs : CR_EventArgs
    {
        public Guid Map3DID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
    }

    public class SoilTestSampleName_EventArgs : CR_EventArgs
    {
        public Guid SoilTestSampleNameID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
    }

    public class SwatMap_EventArgs : CR_EventArgs
    {
        public Guid SwatMapID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
    }
}
