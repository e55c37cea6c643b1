/*
 * Converts prescription group and prescription row view models into DTOs that carry what
 * prescription generation reads. A group is converted row by row, awaiting each row in turn, and
 * keeps the group's file name. For each row, the field's file sync topic supplies the folder and
 * rx mods directory, the field's selected SWAT map grid is loaded, and the farm's UTM zone is
 * read. The prescription's stored values are then copied. Mods are converted together with their
 * layers, and a mod that names a file has its geometries loaded from the mods directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsClientDB;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Prescriptions;
using System.ComponentModel;
using CropRecordsPCL.Models.VariableRate.Prescriptions.Dtos;
using CropRecordsPCL.Models.VariableRate.Prescriptions;
using System.Collections.Concurrent;
using CropRecordsClientDB.Models;
using CropRecordsWPF;
using System.Windows.Controls.Primitives;
using RenraTec.Prescriptions;

namespace DalbeZo.Views.Reports.VariableRateMapReportWPF
{
    public static class VariableRateMapReportPrescriptionCreationDtoExtensions
    {
        /// <summary>
        /// Prescriptions is cast item by item, so an item that is not a
        /// VariableRateMapReport_PrescriptionRow_ViewModel throws InvalidCastException. Output
        /// order follows input order, and an empty list gives a group with no prescriptions.
        /// </summary>
        public static async Task<PrescriptionGroup_Dto> ToDtoAsync(
            this VariableRateMapReport_PrescriptionGroup_ViewModel viewModel,
            CropRecordsClientDB.Farm_Desktop farm,
            CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            var prescriptions = new List<Prescription_Dto>();

            foreach (var prx in viewModel.Prescriptions.Cast<VariableRateMapReport_PrescriptionRow_ViewModel>())
            {
                Prescription_Dto prescriptionDto = await ToDtoAsync(prx, farm, clientDeviceUser);
                prescriptions.Add(prescriptionDto);
            }

            return new PrescriptionGroup_Dto
            {
                FileName = viewModel.FileName,
                Prescriptions = prescriptions
            };
        }


        /// <summary>
        /// The field's file sync topic is fetched here for the folder path and rx mods directory;
        /// the grid helper fetches the topic on its own as well.
        /// </summary>
        public static async Task<Prescription_Dto> ToDtoAsync(
            this VariableRateMapReport_PrescriptionRow_ViewModel viewModel, 
            CropRecordsClientDB.Farm_Desktop farm,
            CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            var prescriptionFieldSwatMapGrid = await GetSelectedSwatMapGridForPrescriptionFieldAsync(viewModel.Prescription.Field, farm, clientDeviceUser);
            var fileSyncTopic = await CropRecordsClientDB.FieldManager.GKFieldTopic(viewModel.Prescription.Field, farm, clientDeviceUser);

            // Mod files named in the prescription data are resolved against this directory in
            // ConvertToDto.
            var rxModsDirectory = VariableRateFileHelper.GetRxModsDirectory(fileSyncTopic.FolderPath.ToString());

            var farmUtmZone = CropRecordsClientDB.Farm_Manager.GetUTMZoneNumber(farm);
            // The hemisphere flag below is true only when this letter is exactly "N"; any other
            // value, null included, counts as southern.
            var farmUtmZoneNs = CropRecordsClientDB.Farm_Manager.GetUTMZoneNS(farm);

            // The null-conditional lookups turn a missing field or crop planting into Guid.Empty
            // IDs and an empty crop group, and the farm contact ID is Guid.Empty when no contact
            // links the user to the farm. PrescriptionFormat is a fixed string.
            var prescription = new Prescription_Dto
            {
                PrescriptionFileName = viewModel.Prescription.PrescriptionFileName,
                PrescriptionType = viewModel.Prescription.PrescriptionType,
                CropYear = viewModel.Prescription.CropPlanting.CropYear,
                VariableRatePrescriptionID = viewModel.Prescription.VariableRatePrescriptionID,
                FieldID = viewModel.Prescription.Field?.FieldID ?? Guid.Empty,
                CropPlantingID = viewModel.Prescription.CropPlanting?.CropPlantingID ?? Guid.Empty,

                PrescriptionData = ConvertToDto(viewModel.PrescriptionData, rxModsDirectory),
                Field = viewModel.Field,
                Farm = farm,
                RxLayers = viewModel.RxLayers.ToList(),
                FolderPath = fileSyncTopic.FolderPath.ToString(),
                FarmContactID = CropRecordsClientDB.Farm_Manager.GetFarmContact(farm, clientDeviceUser.Contact)?.FarmContactID ?? Guid.Empty,
                MachineControllerType = viewModel.Prescription.MachineControllerType,
                PrescriptionFieldSwatMapGrid = prescriptionFieldSwatMapGrid,
                FarmUtmZone = farmUtmZone,
                FarmUtmZoneNS = farmUtmZoneNs,
                FarmIsNorthernHemisphere = farmUtmZoneNs == "N",
                PrescriptionFormat = "1.0.0.0",
                Notes = viewModel.Prescription.Notes,
                Description = viewModel.Prescription.Description,
                Map2Name = viewModel.Prescription.Map2Name,
                CropGroup = viewModel.Prescription.CropPlanting?.CropGroup() ?? "",
                PrescriptionJSON = viewModel.Prescription.PrescriptionJSON,
                PrescriptionDate = viewModel.Prescription.PrescriptionDate,
                Deleted = viewModel.Prescription.Deleted,
                PrescriptionFileReferenceID = viewModel.Prescription.PrescriptionFileReferenceID,
                MapFileReferenceID = viewModel.Prescription.MapFileReferenceID,
                MapFileReferenceID2 = viewModel.Prescription.MapFileReferenceID2,
                LegendFileReferenceID1 = viewModel.Prescription.LegendFileReferenceID1,
                LegendFileReferenceID2 = viewModel.Prescription.LegendFileReferenceID2,
                FieldWorkOrderID = viewModel.Prescription.FieldWorkOrderID,
                NPKSTotalsCropYear = viewModel.Prescription.NPKSTotalsCropYear
            };
            return prescription;
        }

        /// <summary>
        /// Every failure, whether fetching the topic, choosing the map, finding the .grd file or
        /// loading it, is rethrown as FileNotFoundException with a fixed message, and the original
        /// exception is not attached as the inner exception.
        /// </summary>
        private static async Task<Grid> GetSelectedSwatMapGridForPrescriptionFieldAsync(CropRecordsClientDB.Field field, Farm_Desktop farm, ClientDeviceUser clientDeviceUser)
        {
            try
            {
                var fileSyncTopic = await CropRecordsClientDB.FieldManager.GKFieldTopic(field, farm, clientDeviceUser);

                var selectedSwatMap = GetSelectedSwatMap(field, clientDeviceUser);

                // The .grd file is looked up in the field's folder by the selected map name and
                // loaded into a grid, whose Units are then blanked.
                var selectedSwatMapGrid = GridLoader.LoadGridFromFile(VariableRateFileHelper.FindMatchingGrdFile(fileSyncTopic.FolderPath.ToString(), selectedSwatMap));
                selectedSwatMapGrid.Units = string.Empty;

                return selectedSwatMapGrid;
            }
            catch (Exception)
            {
                throw new FileNotFoundException("Error loading selected SWAT MAP for prescription.");
            }
        }

        /// <summary>
        /// Builds field and ground-truth repositories on the user's data context and lets the SWAT
        /// map adapter pick the field's map; the result may be null.
        /// </summary>
        public static string? GetSelectedSwatMap(CropRecordsClientDB.Field field, ClientDeviceUser clientDeviceUser)
        {
            var fieldRepository = new FieldRepository_Desktop(clientDeviceUser.CRDataContext());
            var groundTruthRepository = new FieldOperationGroundTruthDataRepository(clientDeviceUser.CRDataContext());

            var swatMapSelectedAdapter = new CropRecordsCore.FieldWorkOrder.Adapter.FieldWorkOrder_SwatMapSelectedAdapter(
                fieldRepository, groundTruthRepository);

            swatMapSelectedAdapter.SetField(field);

            return swatMapSelectedAdapter.SelectedMap;
        }

        /// <summary>
        /// Looks up the selected map name and passes it with the given folder to
        /// VariableRateFileHelper.GetSelectedSwatMapSHA.
        /// </summary>
        public static string? GetSelectedSwatMapSHA(this CropRecordsClientDB.Field field, ClientDeviceUser clientDeviceUser, string fileSyncTopicFolderPath)
        {
            var selectedSwatMap = GetSelectedSwatMap(field, clientDeviceUser);
            return VariableRateFileHelper.GetSelectedSwatMapSHA(fileSyncTopicFolderPath, selectedSwatMap);
        }

        private static PrescriptionsData_Dto ConvertToDto(VariableRatePrescription_Data_V1 source, string modsDirectory)
        {
            // A null Mods list becomes an empty list, so the DTO never holds null mods.
            var mods = source.Mods?.Select(mod => ConvertToDto(mod, modsDirectory)).ToList()
                ?? new List<PrescriptionMod_Dto>();

            return new PrescriptionsData_Dto
            {
                Products = source.Products,
                Mods = mods
            };
        }

        private static PrescriptionMod_Dto ConvertToDto(VariableRatePrescriptionMod_ViewModel source, string modsDirectory)
        {
            // ApplyToNoProductApplied is the inverse of EnforceZeroRates: a mod that enforces zero
            // rates is marked not to apply where no product was applied.
            var modDto = new PrescriptionMod_Dto
            {
                File = source.File,
                Operation = source.Operation,
                Rate = source.Rate,
                Unit = source.Unit,
                Interpolated = source.Interpolated,
                ApplyToNoProductApplied = !source.EnforceZeroRates
            };

            // A null Layers list becomes an empty list.
            modDto.Layers = source.Layers?.Select(layer => ConvertToDto(layer)).ToList()
                ?? new List<PrescriptionModLayer_Dto>();

            // Geometries are loaded only when a file is named; with a null or empty File the DTO
            // keeps its default Geometries.
            if (!string.IsNullOrEmpty(modDto.File))
            {
                modDto.Geometries = VariableRatePrescriptionGeneratorHelpers.LoadModGeometries(modDto.Operation, modDto.File, modsDirectory);
            }

            return modDto;
        }

        private static PrescriptionModLayer_Dto ConvertToDto(VariableRatePrescriptionModLayer_ViewModel source)
        {
            return new PrescriptionModLayer_Dto
            {
                LayerNumber = source.LayerNumber,
                ModApplied = source.ModApplied
            };
        }

    }
}
