/*
 * A layer-prep step that stores the computed acreages on the field and records before and after
 * values in the shared LayerPrepDto.
 */
using System;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep.LayerPrepSteps;

[SRDITransient]
public class StepRun02_SaveFieldAcres : LayerPrepStep
{
    private IFieldRepository fieldRepository;

    public StepRun02_SaveFieldAcres(IFieldRepository fieldRepository)
    {
        this.fieldRepository = fieldRepository;
    }

    public override async Task<bool> RunCommand()
    {
        StatusUpdater.UpdateStatusMessage("SavingFieldAcres");

        //Save the calculated Acres
        var field = LayerPrepDto.Field;
        StatusUpdater.UpdateStatusMessage("Saving calculated Acres...");

        // The old GPS acres are read before they are overwritten so PreviousArea can report them,
        // rounded to one decimal; for example, 40.26 becomes 40.3.
        var previousArea = field.AcresGPS;
        LayerPrepDto.BillingArea = Math.Round(LayerPrepDto.BillingArea, 1);
        LayerPrepDto.PreviousArea = Math.Round(previousArea, 1);
        // GPSArea is nullable, and the cast throws InvalidOperationException if it is null.
        LayerPrepDto.NewGPSAcres = (double)LayerPrepDto.GPSArea!;

        {
            field.AcresGPS = (double)LayerPrepDto.GPSArea!;
            // Math.Round rounds halves to even, so 80.5 becomes 80 and 81.5 becomes 82. Values
            // outside the Int16 range throw OverflowException.
            field.AcresNominal =
                Convert.ToInt16(Math.Round(Convert.ToDouble(LayerPrepDto.NominalArea), 0));
            fieldRepository.Save(field);
        }

        return true;
    }
}
