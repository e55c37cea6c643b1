/*
 * Builds the two ordered step lists for layer preparation: the run list, which loads, offsets and
 * averages the shallow and deep EMC grids, merges them or picks one, saves the choice and derives
 * a break point, and the continue list. Each call creates new step instances. Most steps are built
 * with new, while StepRun12, StepContinue07 and StepContinue10 are resolved from the service
 * provider so that their constructor dependencies are injected. Order matters because each step
 * reads what earlier steps stored in the shared LayerPrepDto.
 */
using CropRecordsPCL.Helper.MessageBox;
using CropRecordsPCL.LandMapRLibrary;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.RunCommandSteps;
using CropRecordsSwatMapsVectorized;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;

[SRDISingleton]
public class LayerPrepStepsInitializer(IServiceProvider serviceProvider)
{
    /// <summary>
    /// Used only to resolve the steps that need injected services; GetRequiredService throws if a
    /// requested step type is not registered.
    /// </summary>
    private readonly IServiceProvider _serviceProvider = serviceProvider;

    /// <summary>
    /// The order follows the data: 04 to 06 produce the shallow average, 07 to 09 the deep average,
    /// 12 merges them, 13 saves the choice and 15 reads it, so a step moved ahead of the step that
    /// fills its input finds that input unset.
    /// </summary>
    public List<LayerPrepStep> InitializeCommonRunSteps()
    {
        return
        [
            new StepRun04_LoadEMCShallowGrid(),
            new StepRun05_AddOffsetToEMCShallowGrid(),
            new StepRun06_MakeEMCShallowAverageGrid(),

            new StepRun07_LoadEMCDeepGrid(),
            new StepRun08_AddOffsetToEMCDeepGrid(),
            new StepRun09_MakeEMCDeepAverageGrid(),

            new StepRun10_MoveElevationGridToMobileAppsFolder(),
            
            new StepRun11_WarningsForResolutionNear2meter(),
            _serviceProvider.GetRequiredService<StepRun12_MergeEMCShallowAndDeep>(),
            new StepRun13_SaveChosenGrid(),
            new StepRun14_ClearGridsIfLowMemoryMode(),
            new StepRun15_GetBreakPoint(),

        ];
    }

    /// <summary>
    /// The three arguments go straight to the continue steps whose constructors take them; the
    /// nullable message box wrapper and generator are passed on as given, null included.
    /// </summary>
    public List<LayerPrepStep> InitializeContinueSteps(
        TopographyModeller_Wrapper_Factory topographyModellerWrapperFactory,
        IMessageBoxWrapper? messageBoxWrapper, SwatMapsGenerator? swatMapsGenerator)
    {
        return
        [
            new StepContinue01_FirstStep(),
            new StepContinue02_EMCShallowEmcDeepMergeRemoveLessThanValue(),
            new StepContinue03_SaveEMCShallowEmcDeepMergeRLTFillSaveGrid(),
            new StepContinue04_LoadLidarGrid(),
            new StepContinue05_ShowWarningIfLidarGridis2mGrid(),
            new StepContinue06_RunTopographyModeller(swatMapsGenerator),
            _serviceProvider.GetRequiredService<StepContinue07_ExportTopographyData>(),
            new StepContinue08_GenerateWaterSheds(messageBoxWrapper, topographyModellerWrapperFactory),
            new StepContinue09_MakeTheBoundsMatchTheElevationGrid(),
            _serviceProvider.GetRequiredService<StepContinue10_SaveAlternativeFormOfLidarGridIfRequired>(),
            new StepContinue11_LidarLMRExportAlternativeRepeat(),
            new StepContinue12_SaveLidarLMRExportLandformAlternativeRepeatGrid(),
            new StepContinue13(),
            new StepContinue14To18(),
            new StepContinue19(),
            new StepContinue20(),
            new StepContinue21(),
            new StepContinue22(),
            new StepContinue23(),
            new StepContinue24(),
            new StepContinue25(),
            new StepContinue26To30(),
            new StepContinue31To33(),

            new StepContinue34(),
            new StepContinue35(),

            new StepContinue36(),

            new StepContinue37(),
            new StepContinue38(swatMapsGenerator),
            new StepContinue39To40(swatMapsGenerator),

            new StepContinue41(),
            new StepContinue42(swatMapsGenerator),
            new StepContinue43(swatMapsGenerator),
            new StepContinue44To50(),
        ];
    }
}
