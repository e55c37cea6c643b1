/*
 * Holds one farm selection: a farm ID that is empty until set, field choices, and soil test field
 * area names; both lists start empty.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Reports
{
    public class SoilTestSampleNameReportFarmSelection
    {
        public Guid FarmID = System.Guid.Empty;
        public bool AllFields;
        public List<Guid> FieldIDs = new List<Guid>();
        public bool AllFieldsThisYearOnly;
        public List<string> SoilTestFieldAreas = new List<string>();
    }
}
