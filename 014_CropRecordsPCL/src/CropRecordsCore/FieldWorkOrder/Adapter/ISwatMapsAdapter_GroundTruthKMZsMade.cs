/*
 * Set up with a field's context through SetField (contact, company, field, job loader, source
 * screen and season), then told when the ground-truth KMZ flag changes.
 */
using System;
using CropRecordsPCL.Models;

namespace CropRecordsCore.FieldWorkOrder.Adapter;

public interface ISwatMapsAdapter_GroundTruthKMZsMade
{
    void SetField(IFarmContact farmContact, ICompany company, IField field, ISwatMapsAdapter_SwatMapsJobLoader swatMapsJobLoader, Guid sourceScreen, string season);

    bool GroundTruthKMZsChanged(bool newValue, SwatMapsAdapter_SwatMapStatusForSeason swatMapsStatusForSeason);
}
