/*
 * Builds the version 2 sync payload for a tissue test named by a revision. GetSyncObject loads the
 * test by the revision's RowID and sets TissueTestID again, because a failed load leaves it empty.
 * ToSyncObject then copies every field into the payload unless the test or the revision is
 * deleted. Any exception during the copy is logged, and null is returned instead of a partial
 * object.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using NLog;


namespace CropRecordsClientDB
{
  [Attribute_SyncObjectName_Revision("tissuetests")]
  public class TissueTest_Sync : IObj_Sync
  {
    public TissueTest_Sync()
    {
      ObjectName = "tissuetest";
      ObjectNamePlural = "tissuetests";
      // Payloads are built as Obj_TissueTest_V2, which matches the version set here.
      LatestVersion = 2;
    }

    protected override object GetSyncObject(Revision revision)
    {
      var TissueTest = new TissueTest(revision.DBInfo, revision.RowID);
      TissueTest.TissueTestID = revision.RowID;
      return ToSyncObject(TissueTest, revision);
    }

    public object ToSyncObject(TissueTest tissuetest, Revision revision)
    {
      object ret = null;
      try
      {
        var data = new Obj_TissueTest_V2();
        data.TissueTestID = tissuetest.TissueTestID;
        // A deleted test or revision sends only TissueTestID, and all other payload fields keep
        // their defaults.
        if (!tissuetest.Deleted && !revision.Deleted)
        {
          // Links to the field area, sample name, field and GPS location come first, followed by
          // the report and import details.
          data.TissueTestFieldAreaID = tissuetest.TissueTestFieldAreaID;
          data.TissueTestSampleNameID = tissuetest.TissueTestSampleNameID;
          data.FieldID = tissuetest.FieldID;
          data.GPSLocationID = tissuetest.GPSLocationID;
          data.ReportNumber = tissuetest.ReportNumber;
          data.ReportDate = tissuetest.ReportDate;
          data.ImportPath = tissuetest.ImportPath;
          data.ImportType = tissuetest.ImportType;
          data.ImportFileName = tissuetest.ImportFileName;
          data.ImportDate = tissuetest.ImportDate;
          data.ImportDescription = tissuetest.ImportDescription;
          data.SampleID = tissuetest.SampleID;
          data.LabNumber = tissuetest.LabNumber;
          data.GrowthStage = tissuetest.GrowthStage;
          // Measured values come next: major nutrients as percentages, then trace nutrients in
          // ppm.
          data.Ca_Percent = tissuetest.Ca_Percent;
          data.K_Percent = tissuetest.K_Percent;
          data.Mg_Percent = tissuetest.Mg_Percent;
          data.N_Percent = tissuetest.N_Percent;
          data.Na_Percent = tissuetest.Na_Percent;
          data.P_Percent = tissuetest.P_Percent;
          data.S_Percent = tissuetest.S_Percent;
          data.Cl_Percent = tissuetest.Cl_Percent;
          data.B_ppm = tissuetest.B_ppm;
          data.Cu_ppm = tissuetest.Cu_ppm;
          data.Fe_ppm = tissuetest.Fe_ppm;
          data.Mn_ppm = tissuetest.Mn_ppm;
          data.Zn_ppm = tissuetest.Zn_ppm;
          // Each nutrient also carries its interpretation value.
          data.Ca_Interp = tissuetest.Ca_Interp;
          data.K_Interp = tissuetest.K_Interp;
          data.Mg_Interp = tissuetest.Mg_Interp;
          data.N_Interp = tissuetest.N_Interp;
          data.Na_Interp = tissuetest.Na_Interp;
          data.P_Interp = tissuetest.P_Interp;
          data.S_Interp = tissuetest.S_Interp;
          data.Cl_Interp = tissuetest.Cl_Interp;
          data.B_Interp = tissuetest.B_Interp;
          data.Cu_Interp = tissuetest.Cu_Interp;
          data.Fe_Interp = tissuetest.Fe_Interp;
          data.Mn_Interp = tissuetest.Mn_Interp;
          data.Zn_Interp = tissuetest.Zn_Interp;
          // Low and high bounds follow for the same nutrients, in the same order.
          data.Ca_Percent_Low = tissuetest.Ca_Percent_Low;
          data.K_Percent_Low = tissuetest.K_Percent_Low;
          data.Mg_Percent_Low = tissuetest.Mg_Percent_Low;
          data.N_Percent_Low = tissuetest.N_Percent_Low;
          data.Na_Percent_Low = tissuetest.Na_Percent_Low;
          data.P_Percent_Low = tissuetest.P_Percent_Low;
          data.S_Percent_Low = tissuetest.S_Percent_Low;
          data.Cl_Percent_Low = tissuetest.Cl_Percent_Low;
          data.B_ppm_Low = tissuetest.B_ppm_Low;
          data.Cu_ppm_Low = tissuetest.Cu_ppm_Low;
          data.Fe_ppm_Low = tissuetest.Fe_ppm_Low;
          data.Mn_ppm_Low = tissuetest.Mn_ppm_Low;
          data.Zn_ppm_Low = tissuetest.Zn_ppm_Low;
          data.Ca_Percent_High = tissuetest.Ca_Percent_High;
          data.K_Percent_High = tissuetest.K_Percent_High;
          data.Mg_Percent_High = tissuetest.Mg_Percent_High;
          data.N_Percent_High = tissuetest.N_Percent_High;
          data.Na_Percent_High = tissuetest.Na_Percent_High;
          data.P_Percent_High = tissuetest.P_Percent_High;
          data.S_Percent_High = tissuetest.S_Percent_High;
          data.Cl_Percent_High = tissuetest.Cl_Percent_High;
          data.B_ppm_High = tissuetest.B_ppm_High;
          data.Cu_ppm_High = tissuetest.Cu_ppm_High;
          data.Fe_ppm_High = tissuetest.Fe_ppm_High;
          data.Mn_ppm_High = tissuetest.Mn_ppm_High;
          data.Zn_ppm_High = tissuetest.Zn_ppm_High;
          // The crop, the stored result JSON and the contact who imported the test complete the
          // copy.
          data.Crop = tissuetest.Crop;
          data.Result_JSON = tissuetest.Result_JSON;
          data.ImportedByFarmContactID = tissuetest.ImportedByFarmContactID;
        }
        ret = data;
      }
      catch (Exception e)
      {
        // The error is logged with its full text. ret is still null because it is set only after
        // the copy completes.
        LogManager.GetCurrentClassLogger().Error(e.ToString());
      }

      // A null return means the payload could not be built.
      return ret;
    }
  }
}
