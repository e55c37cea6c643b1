/*
 * A layer-prep step that replaces the field's border with the shape in the prepared shapefile and
 * links the field to the polygon found at the shape's centre. It first lets LayerPrepEngine create
 * a field region if required, then returns false if the file is missing or its path lacks .shp.
 * Otherwise it deletes existing Field Border regions and saves a new one built from the shape's
 * WKT. It then moves the field's coordinates to the shape's centre and saves the looked-up polygon
 * id on the field.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Field.FieldRegion;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep.LayerPrepSteps;

[SRDITransient]
public class StepRun03_CreateFieldRegionIfRequired : LayerPrepStep
{
    private IFieldRepository fieldRepository;
    private IFieldRegionRepository fieldRegionRepository;

    public StepRun03_CreateFieldRegionIfRequired(IFieldRepository fieldRepository,
        IFieldRegionRepository fieldRegionRepository)
    {
        this.fieldRepository = fieldRepository;
        this.fieldRegionRepository = fieldRegionRepository;
    }

    public override async Task<bool> RunCommand()
    {
        StatusUpdater.UpdateStatusMessage("Saving Field Border");
        await LayerPrepEngine.CreateFieldRegionIfRequired(LayerPrepDto.ShapeFilePath,
            LayerPrepDto.Field);

        if (!File.Exists(LayerPrepDto.ShapeFilePath))
        {
            return false;
        }

        // The check ignores case and matches .shp anywhere in the path, not only as the extension.
        if (!LayerPrepDto.ShapeFilePath.ToLower().Contains(".shp"))
        {
            return false;
        }

        var shp = LoadShapeFile(LayerPrepDto.ShapeFilePath);
        // Old borders are deleted before the new one is added, so only the new region of this type
        // remains among the field's regions.
        await DeleteExistingFieldBorders(LayerPrepDto.Field);
        StatusUpdater.UpdateStatusMessage(
            "New field: Making up new field region to store the field border.");
        {
            AddNewFieldBorder(shp, LayerPrepDto.Field);
        }

        var newPolygonId =
            await GetNewPolygonIDFromCenterpointOfShapeFile(shp, LayerPrepEngine);
        UpdateFieldSoilSurveyPolygon(fieldRepository, LayerPrepDto.Field, newPolygonId);
        return true;
    }

    private async Task DeleteExistingFieldBorders(IField field)
    {
        // ToList materialises the matches first, so the loop is not enumerating a live query while
        // regions are deleted.
        foreach (var fieldRegion in field.FieldRegions().Where(t => t.FieldRegionType == "Field Border")
                     .ToList())
        {
            fieldRegion.Delete(Guid.Empty);
        }
    }

    private void AddNewFieldBorder(ShapeFile shapeFile, IField field)
    {
        var fieldRegion = fieldRegionRepository.CreateNew();
        fieldRegion.FieldID = field.FieldID;
        fieldRegion.Description = field.FieldName;
        fieldRegion.FieldRegionType = "Field Border";
        fieldRegion.Shape = ShapeFile_Manager.ToWKT(shapeFile);
        fieldRegion.ShapeFormat = "";
        fieldRegion.Save();
        var center = shapeFile.CenterPoint();
        // A centre with latitude or longitude of exactly zero leaves the field's position
        // unchanged. The field is saved only when a coordinate actually differs.
        if (center.Lat != 0 && center.Lon != 0 && field != null)
        {
            if (field.Latitude != center.Lat || field.Longitude != center.Lon)
            {
                field.Latitude = center.Lat;
                field.Longitude = center.Lon;
                field.Save();
            }
        }
    }

    private ShapeFile LoadShapeFile(string shapeFilePath)
    {
        return ShapeFile.LoadShapeFile(shapeFilePath, "");
    }

    private void UpdateFieldSoilSurveyPolygon(IFieldRepository fieldRepository, IField field,
        long newPolygonId1)
    {
        // Skips the save when the field already has this polygon id.
        if (field.SoilSurveyPolygonID == newPolygonId1)
        {
            return;
        }

        field.SoilSurveyPolygonID = newPolygonId1;
        fieldRepository.Save(field);
    }

    /// <summary>
    /// Looks up the polygon at the shape's centre point through LayerPrepEngine and returns its id.
    /// </summary>
    public async Task<long> GetNewPolygonIDFromCenterpointOfShapeFile(ShapeFile shp,
        LayerPrepEngine layerPrepEngine)
    {
        var center = shp.CenterPoint();
        return await layerPrepEngine.GetPolyFromLatLon(center.Lat, center.Lon);
    }
}
