/*
 * Defines the SQLite schema and column upgrades for per-company variable-rate crop types, and
 * builds the version-3 sync object for one such row. CreateTable, Update1 and Update2 only append
 * SQL strings to the list they are given and run nothing themselves. LandFormModificationTable
 * keeps a sparse, JSON-serializable set of percentage modifiers keyed by table type, identifier
 * and zone. GetTenZoneLandformMods turns those modifiers into ten-zone objects, which
 * VRMath.ApplyLandForms multiplies into a single rate spread across ten zones.
 */
using System;
using System.Linq;
using System.Data.SQLite;
using System.Collections.Generic;
using CropRecords;
using Newtonsoft.Json;

namespace CropRecordsClientDB.Models.VariableRate
{
  public static class CompanyVRCropType_DB
  {
    public static void CreateTable(List<string> ChangesToMake)
    {
      ChangesToMake.Add("CREATE TABLE companyvrcroptypes(companyvrcroptypeid GUID NOT NULL,deleted INTEGER DEFAULT 0,companyid GUID NOT NULL,vrcroptype text,zone1rate Double DEFAULT 0,zone2rate Double DEFAULT 0,zone3rate Double DEFAULT 0,zone4rate Double DEFAULT 0,zone5rate Double DEFAULT 0,zone6rate Double DEFAULT 0,zone7rate Double DEFAULT 0,zone8rate Double DEFAULT 0,zone9rate Double DEFAULT 0,zone10rate Double DEFAULT 0,zonerateunit text,defaultrate Double DEFAULT 0,CONSTRAINT companyvrcroptype_pkey PRIMARY KEY (companyvrcroptypeid));");
    }

    public static void InitializeData(DBInfo dbinfo)
    {
    }

    /// <summary>
    /// Each ALTER is followed by an UPDATE because the added columns carry no DEFAULT here, so
    /// existing rows would hold NULL until set. Each ALTER must stay ahead of its UPDATE in the
    /// list.
    /// </summary>
    public static void Update1(List<string> ChangesToMake)
    {
      ChangesToMake.Add("ALTER TABLE companyvrcroptypes ADD COLUMN zone1rate Double");
      ChangesToMake.Add("UPDATE companyvrcroptypes SET zone1rate=0.0");
      ChangesToMake.Add("ALTER TABLE companyvrcroptypes ADD COLUMN zone2rate Double");
      ChangesToMake.Add("UPDATE companyvrcroptypes SET zone2rate=0.0");
      ChangesToMake.Add("ALTER TABLE companyvrcroptypes ADD COLUMN zone3rate Double");
      ChangesToMake.Add("UPDATE companyvrcroptypes SET zone3rate=0.0");
      ChangesToMake.Add("ALTER TABLE companyvrcroptypes ADD COLUMN zone4rate Double");
      ChangesToMake.Add("UPDATE companyvrcroptypes SET zone4rate=0.0");
      ChangesToMake.Add("ALTER TABLE companyvrcroptypes ADD COLUMN zone5rate Double");
      ChangesToMake.Add("UPDATE companyvrcroptypes SET zone5rate=0.0");
      ChangesToMake.Add("ALTER TABLE companyvrcroptypes ADD COLUMN zone6rate Double");
      ChangesToMake.Add("UPDATE companyvrcroptypes SET zone6rate=0.0");
      ChangesToMake.Add("ALTER TABLE companyvrcroptypes ADD COLUMN zone7rate Double");
      ChangesToMake.Add("UPDATE companyvrcroptypes SET zone7rate=0.0");
      ChangesToMake.Add("ALTER TABLE companyvrcroptypes ADD COLUMN zone8rate Double");
      ChangesToMake.Add("UPDATE companyvrcroptypes SET zone8rate=0.0");
      ChangesToMake.Add("ALTER TABLE companyvrcroptypes ADD COLUMN zone9rate Double");
      ChangesToMake.Add("UPDATE companyvrcroptypes SET zone9rate=0.0");
      ChangesToMake.Add("ALTER TABLE companyvrcroptypes ADD COLUMN zone10rate Double");
      ChangesToMake.Add("UPDATE companyvrcroptypes SET zone10rate=0.0");
      ChangesToMake.Add("ALTER TABLE companyvrcroptypes ADD COLUMN zonerateunit text");
      ChangesToMake.Add("UPDATE companyvrcroptypes SET zonerateunit=''");
    }

    /// <summary>
    /// Uses the same add-then-fill pattern as Update1, so rows that already exist get defaultrate
    /// 0.0 instead of NULL.
    /// </summary>
    public static void Update2(List<string> ChangesToMake)
    {
      ChangesToMake.Add("ALTER TABLE companyvrcroptypes ADD COLUMN defaultrate Double");
      ChangesToMake.Add("UPDATE companyvrcroptypes SET defaultrate=0.0");
    }

  }

  [Attribute_SyncObjectName_Revision("companyvrcroptypes")]
  public class CompanyVRCropType_Sync : IObj_Sync
  {
    public CompanyVRCropType_Sync()
    {
      ObjectName = "companyvrcroptype";
      ObjectNamePlural = "companyvrcroptypes";
      // Version 3 matches the Obj_CompanyVRCropTypes_V3 object that ToSyncObject builds.
      LatestVersion = 3;
    }

    protected override object GetSyncObject(Revision revision)
    {
      CompanyVRCropType vrcroptype = new CompanyVRCropType(revision.DBInfo, revision.RowID);
      vrcroptype.CompanyVRCropTypeID = revision.RowID;
      return ToSyncObject(vrcroptype, revision);
    }

    public object ToSyncObject(CompanyVRCropType vrcroptype, Revision revision)
    {
      object sObject = null;
      try
      {
        CropRecordsPCL.Sync.Obj_CompanyVRCropTypes_V3 vr = new CropRecordsPCL.Sync.Obj_CompanyVRCropTypes_V3();


        vr.CompanyVRCropTypeID = vrcroptype.CompanyVRCropTypeID;
        // When either the row or the revision is marked deleted, only the ID is copied and every
        // other field keeps its default, so the sync object identifies the deleted row and nothing
        // more.
        if (!vrcroptype.Deleted && !revision.Deleted)
        {
          vr.CompanyID = vrcroptype.CompanyID;
          vr.VRCropType = vrcroptype.VRCropType;
          vr.Zone1Rate = vrcroptype.Zone1Rate;
          vr.Zone2Rate = vrcroptype.Zone2Rate;
          vr.Zone3Rate = vrcroptype.Zone3Rate;
          vr.Zone4Rate = vrcroptype.Zone4Rate;
          vr.Zone5Rate = vrcroptype.Zone5Rate;
          vr.Zone6Rate = vrcroptype.Zone6Rate;
          vr.Zone7Rate = vrcroptype.Zone7Rate;
          vr.Zone8Rate = vrcroptype.Zone8Rate;
          vr.Zone9Rate = vrcroptype.Zone9Rate;
          vr.Zone10Rate = vrcroptype.Zone10Rate;
          vr.ZoneRateUnit = vrcroptype.ZoneRateUnit;
          vr.DefaultRate = vrcroptype.DefaultRate;
        }
        sObject = vr;
      }
      catch (Exception e_oh)
      {
        // Empty
      }

      // Stays null if building the object threw, because the catch block ignores the exception.
      return sObject;
    }
  }


  /// <summary>
  /// An entry that is absent means 100 percent. Only percentages other than 100 are ever stored.
  /// </summary>
  public class LandFormModificationTable
  {
    LFMT lfmt = new LFMT();

    public LandFormModificationTable()
    {
      lfmt = new LFMT();
    }

    /// <summary>
    /// Both invalid JSON and JSON that deserializes to null, such as the literal null, leave an
    /// empty table instead of throwing.
    /// </summary>
    public LandFormModificationTable(string jsonData)
    {
      try
      {
        lfmt = JsonConvert.DeserializeObject<LFMT>(jsonData);
      }
      catch
      {
        lfmt = new LFMT();
      }
      if (lfmt == null)
      {
        lfmt = new LFMT();
      }
    }

    public string ToJson()
    {
      // Sorting by TT, then Id, then Zone means two tables with the same entries serialize to the
      // same string, whatever order SetPercentage was called in. A null TT or Id in any item would
      // make CompareTo throw during the sort.
      lfmt.items.Sort();
      return JsonConvert.SerializeObject(lfmt);
    }

    /// <summary>
    /// Keeps the list sparse. Setting 100 removes a matching entry, or adds nothing if there is
    /// none. Any other value updates the first match or appends a new item. For example,
    /// ("a","x",3,80) adds an item, and a later ("a","x",3,100) removes it again.
    /// </summary>
    public void SetPercentage(string tableType, string id, short zone, short pct)
    {
      if (lfmt.items.Any(t => t.TT == tableType && t.Id == id && t.Zone == zone))
      {
        LFMT_Item li = lfmt.items.First(t => t.TT == tableType && t.Id == id && t.Zone == zone);
        if (li.Pct != pct)
        {
          if (pct == 100)
          {
            lfmt.items.Remove(li);
          }
          else
          {
            li.Pct = pct;
          }
        }
      }
      else
      {
        if (pct != 100)
        {
          lfmt.items.Add(new LFMT_Item(tableType, id, zone, pct));
        }
      }
    }

    /// <summary>
    /// Returns the first matching entry's percentage, or 100 when there is no match. This mirrors
    /// how SetPercentage drops 100-percent entries.
    /// </summary>
    public short GetPercentage(string tableType, string id, short zone)
    {
      if (lfmt.items.Any(t => t.Id == id && t.Zone == zone && t.TT == tableType))
      {
        return lfmt.items.First(t => t.Id == id && t.Zone == zone && t.TT == tableType).Pct;
      }
      return 100;
    }

    /// <summary>
    /// The category is used as the table type in the lookup. Zone numbers 1 to 10 map to Percentage
    /// indexes 0 to 9.
    /// </summary>
    public List<VR_TenZoneLandformMod> GetTenZoneLandformMods(List<string> landformIdentifiers, string category)
    {
      List<VR_TenZoneLandformMod> lfms = new List<VR_TenZoneLandformMod>();
      foreach (string lfi in landformIdentifiers)
      {
        VR_TenZoneLandformMod lfm = new VR_TenZoneLandformMod();
        lfm.LandformIdentifier = lfi;
        lfm.Category = category;
        for (short s = 1; s <= 10; s++)
        {
          lfm.Percentage[s - 1] = GetPercentage(category, lfi, s);
        }
        lfms.Add(lfm);
      }
      return lfms;
    }

    class LFMT
    {
      public List<LFMT_Item> items = new List<LFMT_Item>();

      public LFMT()
      {
      }
    }

    /// <summary>
    /// Orders items by TT, then Id, then Zone. Pct takes no part in the comparison.
    /// </summary>
    class LFMT_Item : IComparable<LFMT_Item>
    {
      public string TT { get; set; }
      public string Id { get; set; }
      public short Zone { get; set; }
      public short Pct { get; set; }

      public LFMT_Item(string tt, string id, short zone, short pct)
      {
        TT = tt;
        Id = id;
        Zone = zone;
        Pct = pct;
      }

      public int CompareTo(LFMT_Item item2)
      {
        int result = TT.CompareTo(item2.TT);
        if (result != 0)
        {
          return result;
        }

        result = Id.CompareTo(item2.Id);
        if (result != 0)
        {
          return result;
        }
        return Zone.CompareTo(item2.Zone);
      }
    }

  }

  public static class VRMath
  {
    /// <summary>
    /// Copies the one rate into all ten zone slots and keeps the same unit.
    /// </summary>
    public static VR_TenZoneRates ToTenZoneRateGroup(this VR_Rate vr_rate)
    {
      VR_TenZoneRates vr_trg = new VR_TenZoneRates();
      vr_trg.RateUnit = vr_rate.RateUnit;
      for (int i = 0; i <= 9; i++)
      {
        vr_trg.Rates[i] = vr_rate.Rate;
      }
      return vr_trg;
    }

    /// <summary>
    /// Every modifier multiplies every zone in turn, so the modifiers compound. For example, a rate
    /// of 200 with two modifiers of 80 and 50 in zone 1 gives 200 × 0.8 × 0.5 = 80 for that zone.
    /// An empty list returns the flat rate unchanged.
    /// </summary>
    public static VR_TenZoneRates ApplyLandForms(this VR_Rate vr_rate, List<VR_TenZoneLandformMod> landformsmods)
    {
      VR_TenZoneRates rates = vr_rate.ToTenZoneRateGroup();

      foreach (VR_TenZoneLandformMod mod in landformsmods)
      {
        for (int i = 0; i < 10; i++)
        {
          // Dividing by 100.0 keeps the fraction, so 80 becomes 0.8 rather than truncating to 0.
          double p = mod.Percentage[i] / 100.0;
          rates.Rates[i] = rates.Rates[i] * p;
        }
      }

      return rates;
    }
  }

}
