/*
 * Runs the whole layer-prep workflow without a user interface. It loads a DTO from a configuration
 * file, runs the common run steps, then builds a SwatMapsGenerator with an always-yes message box
 * and runs the continue steps. Both phases share one DTO, so values left by the run steps, such as
 * BreakPoint and GPSArea, feed the continue phase. Indented JSON snapshots of the DTO are written
 * to the field folder after loading and before each phase.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using CropRecordsPCL.LandMapRLibrary;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.Dtos;
using CropRecordsPCL.Helper;
using CropRecordsPCL.SwatMaps.WorkFlow;
using Newtonsoft.Json;
using System.IO;
using CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.StandAlone
{
    [SRDITransient]
public class LayerPrepProcessor_StandAlone
    {
        private LayerPrepStepsInitializer _LayerPrepStepsInitializer;

        public LayerPrepProcessor_StandAlone(LayerPrepStepsInitializer layerPrepStepsInitializer)
        {
            _LayerPrepStepsInitializer = layerPrepStepsInitializer;
        }

        /// <summary>
        /// Nothing here catches exceptions, so a failing step or file write ends the whole run and
        /// surfaces to the awaiting caller.
        /// </summary>
        public async System.Threading.Tasks.Task ProcessLayerPrepAsync(
			string defaultFilePath,
            LayerPrepEngine layerPrepEngine,
            IWorkFlowStatusUpdater statusUpdater,
            ILayerPrepOverwriteFilesWarner layerPrepOverwriteFilesWarner,
            ILayerPrepLogger layerPrepLogger,
            ILayerPrepErrorController layerPrepErrorController,
            TopographyModeller_Wrapper_Factory topographyModellerWrapperFactory)
        {
            // This must come first, so the engine's updater and warner are set before any step
            // calls into it.
            layerPrepEngine.SetData(statusUpdater, layerPrepOverwriteFilesWarner);

			// GKFieldFolderPath from this configuration decides where all three snapshots are
			// written.
			var layerPrepDto = LayerPrepDefaultConfigurationInitializer.LoadDefaultConfiguration(defaultFilePath, layerPrepLogger);
            
			// Forces UseLMRFAM on, whatever the configuration file says.
			layerPrepDto.UseLMRFAM = true;
            
			ExportDefaultSettings(Path.Combine(layerPrepDto.GKFieldFolderPath, "DefaultLayerPrepDto_PostLoadConfiguration_New.json"), layerPrepDto);

            await ProcessLayerPrepSteps(layerPrepDto, layerPrepEngine, statusUpdater, layerPrepErrorController, topographyModellerWrapperFactory);
        }

		private async System.Threading.Tasks.Task ProcessLayerPrepSteps(LayerPrepDto layerPrepDto, 
                                                                      LayerPrepEngine layerPrepEngine, 
                                                                      IWorkFlowStatusUpdater statusUpdater, 
                                                                      ILayerPrepErrorController layerPrepErrorController,
                                                                      TopographyModeller_Wrapper_Factory topographyModellerWrapperFactory)
        {
            List<LayerPrepStep> layerPrepRunSteps = _LayerPrepStepsInitializer.InitializeCommonRunSteps();
			// Descriptions are set before the snapshot and the steps, so both the snapshot and the
			// save log entries carry them.
			LayerPrepDescriptionSetter.SetDescriptions(layerPrepDto);
																	  
            ExportDefaultSettings(Path.Combine(layerPrepDto.GKFieldFolderPath, "DefaultLayerPrepDto_Run_PreStepsRun_New.json"), layerPrepDto);
			
			// Steps run in list order, each awaited before the next starts. A step returning false
			// does not stop the ones after it.
			foreach (LayerPrepStep layerPrepStep in layerPrepRunSteps)
            {
                layerPrepStep.Setup(
                    layerPrepEngine,
                    layerPrepDto,
                    statusUpdater,
                    layerPrepErrorController
                );

                await layerPrepStep.RunCommand();
            }
			
            ProcessRunCommand3_UpdateGridsOnTheForm();

            ProcessorInformation processorInformation = ProcessorInformation_Manager.GetVersionAndProcessorInformation();
            // Every yes/no question raised through this wrapper in the continue phase is answered
            // yes.
            MessageBoxWrapper_AnswerYes messageBoxWrapper = new MessageBoxWrapper_AnswerYes();
            SwatMapsGenerator swatMapsGenerator = new SwatMapsGenerator(null);
            swatMapsGenerator.SetData(processorInformation, topographyModellerWrapperFactory, messageBoxWrapper);

            // This reads BreakPoint after the run steps finish, so it uses whatever value they
            // left in the DTO.
            ReloadSomeConfigurationForContinueCommand(layerPrepDto);

            List<LayerPrepStep> layerPrepContinueSteps = _LayerPrepStepsInitializer.InitializeContinueSteps(topographyModellerWrapperFactory, messageBoxWrapper, swatMapsGenerator);
            // Both fields start from the same GPSArea value, so the continue phase begins with the
            // new and previous areas equal.
            layerPrepDto.NewGPSAcres = (double)layerPrepDto.GPSArea.Value;
            layerPrepDto.PreviousArea = (double)layerPrepDto.GPSArea.Value;

            ExportDefaultSettings(Path.Combine(layerPrepDto.GKFieldFolderPath, "DefaultLayerPrepDto_Continue_PreStepsRun_New.json"), layerPrepDto);

            foreach (LayerPrepStep layerPrepStep in layerPrepContinueSteps)
            {
                layerPrepStep.Setup(
                    layerPrepEngine,
                    layerPrepDto,
                    statusUpdater,
                    layerPrepErrorController
                );

                await layerPrepStep.RunCommand();
                // Progress advances by one after each continue step. The run phase reports no
                // progress.
                statusUpdater.UpdateProgress(1);
            }
        }

        /// <summary>
        /// Copies BreakPoint into five entry values: the merged RLT grid and the four
        /// RemoveHomogenize sub-steps. For example, a BreakPoint of 25 sets all five to 25.0.
        /// </summary>
        private void ReloadSomeConfigurationForContinueCommand(LayerPrepDto layerPrepDto)
        {
            layerPrepDto.EMCShallowEmcDeepMergeRLTGrid.EntryValue = (double)layerPrepDto.BreakPoint;
            layerPrepDto.DepressionsSparseRLTGrid_RHFS.RemoveHomogenize.EntryValue = (double)layerPrepDto.BreakPoint;
            layerPrepDto.FamSparseRLT_RHFS.RemoveHomogenize.EntryValue = (double)layerPrepDto.BreakPoint;
            layerPrepDto.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenize.EntryValue = (double)layerPrepDto.BreakPoint;
            layerPrepDto.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.RemoveHomogenize.EntryValue = (double)layerPrepDto.BreakPoint;
        }
		
		private void ProcessRunCommand3_UpdateGridsOnTheForm()
		{
		}

        void ExportDefaultSettings(string destinationPath, LayerPrepDto layerPrepDto)
        {
            // ReferenceLoopHandling.Ignore skips any property that points back to an object
            // already being written, so cycles in the DTO graph do not stop serialization.
            var settings = new JsonSerializerSettings
            {
                Formatting = Newtonsoft.Json.Formatting.Indented,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore // Prevents circular references
            };

            string json = JsonConvert.SerializeObject(layerPrepDto, settings);
            // An existing snapshot with the same name is replaced.
            File.WriteAllText(destinationPath, json);
            
            Console.WriteLine("File saved at: " + destinationPath);
        }
    }
}
