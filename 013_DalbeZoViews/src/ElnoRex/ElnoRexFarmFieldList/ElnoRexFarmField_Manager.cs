/*
 * Refills a bound collection of farm and field rows from ElnoRex sync results. The existing rows
 * are cleared first. The results are sorted naturally by farm name, then field name, then by crop
 * name. Results with a blank farm name are skipped, and the remaining rows are added to the
 * collection in one batch.
 */
using DalbeZo.Views.ElnoRexFarmFieldList;
using CropRecordsWPF;
using DynamicData;
using System.Collections.ObjectModel;

namespace DalbeZo.Views.ElnoRex.ElnoRexFarmFieldList;

public static class ElnoRexFarmField_Manager
{
    public static void PopulateListOfElnoRexFarmFieldViewViewModel(this List<CropRecordsPCL.Sync.ServerSync_ElnoRex_FarmFields_Result_V1> elnoRexFarmFields, ObservableCollection<ElnoRexFarmFieldRowViewModel> bindingList)
    {
        bindingList.ClearObservableCollection();

        CropRecordsPCL.Helper.StringNaturalComparer naturalComparer = new();
        List<ElnoRexFarmFieldRowViewModel> farmAndFieldList = new();
        // The natural comparer orders embedded numbers by value, so "Field 2" comes before "Field
        // 10". Crop name uses the default ordering.
        foreach (var field in elnoRexFarmFields.OrderBy(x => x.FarmName, naturalComparer).ThenBy(x => x.FieldName, naturalComparer).ThenBy(x => x.CropName))
        {
            if (!string.IsNullOrWhiteSpace(field.FarmName))
            {
                ElnoRexFarmFieldRowViewModel farmAndFieldList_ViewModel = new(field)
                {
                    MostRecentImageDate = "..."
                };
                farmAndFieldList.Add(farmAndFieldList_ViewModel);
            }
        }
            // All rows are built first so the bound collection receives them in a single AddRange
            // call.
            bindingList.AddRange(farmAndFieldList);
    }
}
