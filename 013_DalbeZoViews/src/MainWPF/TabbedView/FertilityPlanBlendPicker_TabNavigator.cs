/*
 * Shows the blend picker for a fertility plan in a separate WPF window rather than a tab, then
 * returns whether the view model flagged its blends as changed.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FertilityPlanWPF;
using DalbeZo.Views.VariableRate;
using CropRecordsClientDB;
using System.Windows;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FertilityPlanBlendPicker_TabNavigator(CropRecordsApp cropRecordsApp, IServiceProvider serviceProvider)
{
    /// <summary>
    /// Uses the injected CropRecordsApp both to set up the view model and to open the window, not a
    /// tab host's App.
    /// </summary>
    public bool DisplayFertilityPlanBlendPickerDialog(FertilityPlan fertilityPlan)
    {
        var docToShow = serviceProvider.GetRequiredService<FertilityPlanBlendPicker_ViewModel>();
        docToShow.SetFertilityPlan(cropRecordsApp, fertilityPlan);

        cropRecordsApp.DisplayWPFWindow(null, true,
            "Pick Blends on Fertility Plan",
            ResizeMode.CanResizeWithGrip,
            new FertilityPlanBlendPicker_View(),
            docToShow,
            650, 426);

        // This is read right after DisplayWPFWindow returns, so the result is whatever
        // BlendsChanged holds at that moment.
        return docToShow.BlendsChanged;
    }
}
