/*
 * One selectable field-area choice for the sample name editor: a display text and its ID, both
 * empty by default.
 */
namespace DalbeZo.Views.SoilTests.SoilTestSampleIDs.SoilTestSampleIDEditorWPF;

public class SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel : ViewModelBase
{
    public string FieldArea { get; set; }
    public Guid SoilTestFieldAreaID { get; set; }

    public SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel()
    {
        FieldArea = "";
        SoilTestFieldAreaID = Guid.Empty;
    }
}
