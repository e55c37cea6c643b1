using System;

namespace DalbeZo.Views.TissueTests.TissueTestSampleIDs.TissueTestSampleIDEditorWPF;

/// <summary>
/// One choice in the field-area dropdown. A new one has an empty ID, which the sample editor uses
/// as its fallback choice.
/// </summary>
public class TissueTestSampleIDEditor_TissueTestFieldArea_ViewModel : ViewModelBase
{
    #region Properties used for the sampleIDeditor

    /// <summary>
    /// Holds TissueTestFieldArea (KDM or Z1-Z18 etc)
    /// </summary>
    public string FieldArea { get; set; }

    /// <summary>
    /// Holds FieldArea ID for the table
    /// </summary>
    public Guid TissueTestFieldAreaID { get; set; }


    #endregion

    #region Constructor
    public TissueTestSampleIDEditor_TissueTestFieldArea_ViewModel()
    {
        FieldArea = "";
        TissueTestFieldAreaID = Guid.Empty;
    }
    #endregion


}
