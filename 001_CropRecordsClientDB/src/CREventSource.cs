/*
 * Publishes change notifications for the client database. Each *_Changed method copies its
 * arguments into a new EventArgs object and at once raises the matching *_Event, with this
 * instance as sender. Every event starts out holding an empty anonymous delegate, so raising one
 * with no subscribers runs only that no-op and needs no null check. Handlers run synchronously on
 * the caller's thread, in the order they subscribed, before the *_Changed call returns. An
 * exception thrown by a handler comes back out of that call, and the handlers after it do not run.
 * The class keeps no state besides the event delegates, so its methods can be called in any order.
 */
using CropRecordsClientDB.EventArguments;
namespace CropRecordsClientDB;

/// <summary>
/// One instance serves as the sender for every notification. A subscriber must attach to the same
/// instance that callers raise through, because a second instance has its own separate handler list
/// for every event.
/// </summary>
public class CREventSource
{
    /// <summary>
    /// Each call builds a fresh Address_EventArgs, so two successive changes never share an args
    /// object. All handlers of one call do receive the same instance, so a handler that assigns to
    /// it changes what the handlers after it read.
    /// </summary>
    public void Address_Changed(Guid AddressID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new Address_EventArgs();
        args.AddressID = AddressID;
        args.EventTypeVerb = crEventTypeVerb;
        // Invoking the event runs its whole invocation list in subscription order. With two
        // subscribers the list holds the initial empty delegate plus both handlers, three calls in
        // all. If the second handler throws, the third never runs and the exception surfaces from
        // Address_Changed.
        Address_Event(this, args);
    }

    /// <summary>
    /// The delegate { } initializer makes the field non-null from construction. Outside code can
    /// only add or remove handlers, and removing every handler it added still leaves this empty
    /// delegate, so the unguarded invoke in Address_Changed cannot hit a null reference.
    /// </summary>
    public event EventHandler<Address_EventArgs> Address_Event = delegate { };

    /// <summary>
    /// Takes three Guids in a fixed order: report field row, report, then map. Because they share
    /// one type, the compiler does not catch a swapped pair, so callers must keep this order. Each
    /// value lands in the property of the same name.
    /// </summary>
    public void BayMapReportField_Changed(Guid BayMapReportFieldID, Guid BayMapReportID, Guid BayMapID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new BayMapReportField_EventArgs();
        args.BayMapReportFieldID = BayMapReportFieldID;
        args.BayMapReportID = BayMapReportID;
        args.BayMapID = BayMapID;
        args.EventTypeVerb = crEventTypeVerb;
        BayMapReportField_Event(this, args);
    }

    public event EventHandler<BayMapReportField_EventArgs> BayMapReportField_Event = delegate { };

    /// <summary>
    /// FarmID travels with the report id. A handler that shows a single farm can compare
    /// args.FarmID with its own farm and skip other farms' reports without loading the report row.
    /// </summary>
    public void BayMapReport_Changed(Guid BayMapReportID, Guid FarmID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new BayMapReport_EventArgs();
        args.BayMapReportID = BayMapReportID;
        args.FarmID = FarmID;
        args.EventTypeVerb = crEventTypeVerb;
        BayMapReport_Event(this, args);
    }

    public event EventHandler<BayMapReport_EventArgs> BayMapReport_Event = delegate { };

    public void BayMap_Changed(Guid BayMapID, Guid FieldID, CREventTypeVerb crEventTypeVerb)
    {
        // The object initializer fills every property before args is assigned, with the same
        // result as the separate assignments used elsewhere. Either way, nothing is raised until
        // all three values are set.
        var args = new BayMap_EventArgs
        {
            BayMapID = BayMapID,
            FieldID = FieldID,
            EventTypeVerb = crEventTypeVerb
        };
        BayMap_Event(this, args);
    }

    public event EventHandler<BayMap_EventArgs> BayMap_Event = delegate { };

    /// <summary>
    /// Carries the link row id plus both ends of the link, CompanyID and AddressID. Guid is a value
    /// type, so none of these can be null. Guid.Empty is passed through without any check.
    /// </summary>
    public void CompanyAddress_Changed(Guid CompanyAddressID, Guid CompanyID, Guid AddressID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyAddress_EventArgs();
        args.CompanyAddressID = CompanyAddressID;
        args.CompanyID = CompanyID;
        args.AddressID = AddressID;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyAddress_Event(this, args);
    }

    public event EventHandler<CompanyAddress_EventArgs> CompanyAddress_Event = delegate { };

    /// <summary>
    /// The verb is forwarded exactly as given. This class never reads or branches on
    /// CREventTypeVerb, so any meaning of a particular value lies with the caller and with the
    /// handlers.
    /// </summary>
    public void CompanyCropHealth_Changed(Guid companyCropHealthID, Guid CompanyID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyCropHealth_EventArgs();
        args.CompanyID = CompanyID;
        args.CropHealthID = companyCropHealthID;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyCropHealth_Event(this, args);
    }

    public event EventHandler<CompanyCropHealth_EventArgs> CompanyCropHealth_Event = delegate { };

    /// <summary>
    /// Identifies the setting by its own id and by the company and crop it belongs to. A handler
    /// can filter on either parent without a lookup.
    /// </summary>
    public void CompanyCropSetting_Changed(Guid CompanyCropSettingID, Guid CompanyID, Guid CropID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyCropSetting_EventArgs();
        args.CompanyCropSettingID = CompanyCropSettingID;
        args.CompanyID = CompanyID;
        args.CropID = CropID;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyCropSetting_Event(this, args);
    }

    public event EventHandler<CompanyCropSetting_EventArgs> CompanyCropSetting_Event = delegate { };

    /// <summary>
    /// Has no row id of its own. The pair of companyID and contactID is all a handler receives to
    /// tell which default map builder assignment changed.
    /// </summary>
    public void CompanyDefaultMapBuilder_Changed(Guid companyID, Guid contactID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyDefaultMapBuilder_EventArgs();
        args.CompanyID = companyID;
        args.ContactID = contactID;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyDefaultMapBuilder_Event(this, args);
    }

    public event EventHandler<CompanyDefaultMapBuilder_EventArgs> CompanyDefaultMapBuilder_Event = delegate { };

    /// <summary>
    /// Besides ids, this notification copies the season and note strings. Both go through
    /// unchecked, so null or empty strings reach handlers as they were passed.
    /// </summary>
    public void CompanyFarmMappingNote_Changed(Guid CompanyFarmMappingNoteID, Guid companyID, Guid farmID,
        string season, string note, Guid sourceScreen, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyFarmMappingNote_EventArgs();
        args.CompanyFarmMappingNoteID = CompanyFarmMappingNoteID;
        args.CompanyID = companyID;
        args.FarmID = farmID;
        args.Season = season;
        args.Note = note;
        // SourceScreen is copied through untouched. This class gives it no default, so Guid.Empty
        // from a caller reaches handlers as Guid.Empty.
        args.SourceScreen = sourceScreen;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyFarmMappingNote_Event(this, args);
    }

    public event EventHandler<CompanyFarmMappingNote_EventArgs> CompanyFarmMappingNote_Event = delegate { };

    /// <summary>
    /// The active flag travels with the ids, so a handler learns the permission's new on or off
    /// value from the args itself rather than by re-reading the row.
    /// </summary>
    public void CompanyFarmPermission_Changed(Guid companyFarmPermissionID, Guid companyID, Guid farmID, bool active,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyFarmPermission_EventArgs();
        args.CompanyFarmPermissionID = companyFarmPermissionID;
        args.CompanyID = companyID;
        args.FarmID = farmID;
        args.Active = active;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyFarmPermission_Event(this, args);
    }

    public event EventHandler<CompanyFarmPermission_EventArgs> CompanyFarmPermission_Event = delegate { };

    /// <summary>
    /// Seven positional parameters. Four of them are Guids, in the order row id, company, farm,
    /// farm contact, and two are strings, season then responsibility. A swap within either group
    /// still compiles and silently misroutes the values.
    /// </summary>
    public void CompanyFarmResponsibility_Changed(Guid CompanyFarmResponsibilityID, Guid companyID, Guid farmID,
        Guid farmContactID, string season, string responsibility, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyFarmResponsibility_EventArgs();
        args.CompanyFarmResponsibilityID = CompanyFarmResponsibilityID;
        args.CompanyID = companyID;
        args.FarmID = farmID;
        args.FarmContactID = farmContactID;
        args.Season = season;
        // The responsibility argument is stored in the property spelled Responsibilty, and
        // handlers must read it under that exact name.
        args.Responsibilty = responsibility;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyFarmResponsibility_Event(this, args);
    }

    public event EventHandler<CompanyFarmResponsibility_EventArgs> CompanyFarmResponsibility_Event = delegate { };

    /// <summary>
    /// Has the same parameter shape as CompanyFarmMappingNote_Changed but raises its own event. A
    /// handler attached only to the mapping note event hears nothing from this one, and the reverse
    /// is also true.
    /// </summary>
    public void CompanyFarmResponsibilityNote_Changed(Guid CompanyFarmResponsibilityNoteID, Guid companyID,
        Guid farmID, string season, string note, Guid sourceScreen, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyFarmResponsibilityNote_EventArgs();
        args.CompanyFarmResponsibilityNoteID = CompanyFarmResponsibilityNoteID;
        args.CompanyID = companyID;
        args.FarmID = farmID;
        args.Season = season;
        args.Note = note;
        args.SourceScreen = sourceScreen;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyFarmResponsibilityNote_Event(this, args);
    }

    public event EventHandler<CompanyFarmResponsibilityNote_EventArgs> CompanyFarmResponsibilityNote_Event =
        delegate { };

    /// <summary>
    /// Another season-and-note notification with its own args type and event. The other farm note
    /// events are not raised by this call.
    /// </summary>
    public void CompanyFarmRxandReportsNote_Changed(Guid CompanyFarmRxandReportsNoteID, Guid companyID, Guid farmID,
        string season, string note, Guid sourceScreen, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyFarmRxandReportsNote_EventArgs();
        args.CompanyFarmRxandReportsNoteID = CompanyFarmRxandReportsNoteID;
        args.CompanyID = companyID;
        args.FarmID = farmID;
        args.Season = season;
        args.Note = note;
        args.SourceScreen = sourceScreen;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyFarmRxandReportsNote_Event(this, args);
    }

    public event EventHandler<CompanyFarmRxandReportsNote_EventArgs> CompanyFarmRxandReportsNote_Event = delegate { };

    /// <summary>
    /// Keyed by the Rx operation id and the field id rather than by farm. The notrequired argument
    /// is copied into NotRequired, so a handler sees the flag directly from the args.
    /// </summary>
    public void CompanyFarmRxOperationFieldDetail_Changed(Guid CompanyFarmRxOperationFieldDetailID,
        Guid companyFarmRxOperationID, Guid fieldID, bool notrequired, Guid sourceScreen, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyFarmRxOperationFieldDetail_EventArgs();
        args.CompanyFarmRxOperationFieldDetailID = CompanyFarmRxOperationFieldDetailID;
        args.CompanyFarmRxOperationID = companyFarmRxOperationID;
        args.FieldID = fieldID;
        args.NotRequired = notrequired;
        args.SourceScreen = sourceScreen;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyFarmRxOperationFieldDetail_Event(this, args);
    }

    public event EventHandler<CompanyFarmRxOperationFieldDetail_EventArgs> CompanyFarmRxOperationFieldDetail_Event =
        delegate { };

    /// <summary>
    /// The row here is an Rx operation, yet the parameters match the farm note notifications:
    /// season and note strings plus SourceScreen, all copied without validation.
    /// </summary>
    public void CompanyFarmRxOperation_Changed(Guid CompanyFarmRxOperationID, Guid companyID, Guid farmID, string season,
        string note, Guid sourceScreen, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyFarmRxOperation_EventArgs();
        args.CompanyFarmRxOperationID = CompanyFarmRxOperationID;
        args.CompanyID = companyID;
        args.FarmID = farmID;
        args.Season = season;
        args.Note = note;
        args.SourceScreen = sourceScreen;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyFarmRxOperation_Event(this, args);
    }

    public event EventHandler<CompanyFarmRxOperation_EventArgs> CompanyFarmRxOperation_Event = delegate { };

    /// <summary>
    /// Carries the setting id with its company and farm. Callers pass them in that order, while the
    /// body assigns them in the same order.
    /// </summary>
    public void CompanyFarmSetting_Changed(Guid CompanyFarmSettingID, Guid CompanyID, Guid FarmID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyFarmSetting_EventArgs();
        args.CompanyFarmSettingID = CompanyFarmSettingID;
        args.CompanyID = CompanyID;
        args.FarmID = FarmID;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyFarmSetting_Event(this, args);
    }

    public event EventHandler<CompanyFarmSetting_EventArgs> CompanyFarmSetting_Event = delegate { };

    /// <summary>
    /// Has one extra string, defaultSampleType, placed before season and note. All three are
    /// strings, so a caller who passes ("Fall", "grid", text) instead of ("grid", "Fall", text)
    /// compiles. That caller would deliver DefaultSampleType "Fall" and Season "grid".
    /// </summary>
    public void CompanyFarmSoilSamplingNote_Changed(Guid CompanyFarmSoilSamplingNoteID, Guid companyID, Guid farmID,
        string defaultSampleType, string season, string note, Guid sourceScreen, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyFarmSoilSamplingNote_EventArgs();
        args.CompanyFarmSoilSamplingNoteID = CompanyFarmSoilSamplingNoteID;
        args.CompanyID = companyID;
        args.FarmID = farmID;
        args.DefaultSampleType = defaultSampleType;
        args.Season = season;
        args.Note = note;
        args.SourceScreen = sourceScreen;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyFarmSoilSamplingNote_Event(this, args);
    }

    public event EventHandler<CompanyFarmSoilSamplingNote_EventArgs> CompanyFarmSoilSamplingNote_Event = delegate { };

    /// <summary>
    /// Same season, note and source-screen shape as the other farm note methods, raised on its own
    /// event.
    /// </summary>
    public void CompanyFarmSwatMapsNote_Changed(Guid CompanyFarmSwatMapsNoteID, Guid companyID, Guid farmID,
        string season, string note, Guid sourceScreen, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyFarmSwatMapsNote_EventArgs();
        args.CompanyFarmSwatMapsNoteID = CompanyFarmSwatMapsNoteID;
        args.CompanyID = companyID;
        args.FarmID = farmID;
        args.Season = season;
        args.Note = note;
        args.SourceScreen = sourceScreen;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyFarmSwatMapsNote_Event(this, args);
    }

    public event EventHandler<CompanyFarmSwatMapsNote_EventArgs> CompanyFarmSwatMapsNote_Event = delegate { };

    /// <summary>
    /// Describes one grower's membership in one group through three ids: the membership row, the
    /// group, and the grower.
    /// </summary>
    public void CompanyGrowerGroupGrower_Changed(Guid CompanyGrowerGroupGrowerID, Guid companyGrowerGroupID,
        Guid growerID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyGrowerGroupGrower_EventArgs();
        args.CompanyGrowerGroupGrowerID = CompanyGrowerGroupGrowerID;
        args.CompanyGrowerGroupID = companyGrowerGroupID;
        args.GrowerID = growerID;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyGrowerGroupGrower_Event(this, args);
    }

    public event EventHandler<CompanyGrowerGroupGrower_EventArgs> CompanyGrowerGroupGrower_Event = delegate { };

    /// <summary>
    /// The group name and FileSyncDirectoryName are both copied as strings without trimming or
    /// checks. Handlers see exactly what the caller supplied, including null.
    /// </summary>
    public void CompanyGrowerGroup_Changed(Guid CompanyGrowerGroupID, Guid companyID, string growerGroupName,
        string fileSyncDirectoryName, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyGrowerGroup_EventArgs();
        args.CompanyGrowerGroupID = CompanyGrowerGroupID;
        args.CompanyID = companyID;
        args.GrowerGroupName = growerGroupName;
        args.FileSyncDirectoryName = fileSyncDirectoryName;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyGrowerGroup_Event(this, args);
    }

    public event EventHandler<CompanyGrowerGroup_EventArgs> CompanyGrowerGroup_Event = delegate { };

    public void CompanyInvoice_Changed(Guid CompanyInvoiceID, Guid companyID, Guid growerID, string invoiceType, 
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyInvoice_EventArgs();
        args.CompanyInvoiceID = CompanyInvoiceID;
        args.CompanyID = companyID;
        args.GrowerID = growerID;
        args.EventTypeVerb = crEventTypeVerb;
        // InvoiceType is assigned after EventTypeVerb. The order of these assignments has no
        // effect, because no handler runs until the raise on the next line, when every property is
        // already set.
        args.InvoiceType = invoiceType;
        CompanyInvoice_Event(this, args);
    }

    public event EventHandler<CompanyInvoice_EventArgs> CompanyInvoice_Event = delegate { };

    /// <summary>
    /// Only the company id and verb are sent. A handler has to reload the company's map settings
    /// itself to see what changed.
    /// </summary>
    public void CompanyMapSetting_Changed(Guid companyID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyMapSetting_EventArgs();
        args.CompanyID = companyID;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyMapSetting_Event(this, args);
    }

    public event EventHandler<CompanyMapSetting_EventArgs> CompanyMapSetting_Event = delegate { };

    public void CompanySalesRegionContact_Changed(Guid companySalesRegionContactID, Guid companyID, Guid contactID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanySalesRegionContact_EventArgs();
        args.CompanySalesRegionID = companyID;
        args.CompanySalesRegionContactID = companySalesRegionContactID;
        args.ContactID = contactID;
        args.EventTypeVerb = crEventTypeVerb;
        CompanySalesRegionContact_Event(this, args);
    }

    public event EventHandler<CompanySalesRegionContact_EventArgs> CompanySalesRegionContact_Event = delegate { };

    /// <summary>
    /// Carries the region's name along with its id and company. The body assigns CompanyID first,
    /// which makes no difference to the result.
    /// </summary>
    public void CompanySalesRegion_Changed(Guid companySalesRegionID, Guid companyID, string salesRegionName,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanySalesRegion_EventArgs();
        args.CompanyID = companyID;
        args.CompanySalesRegionID = companySalesRegionID;
        args.SalesRegionName = salesRegionName;
        args.EventTypeVerb = crEventTypeVerb;
        CompanySalesRegion_Event(this, args);
    }

    public event EventHandler<CompanySalesRegion_EventArgs> CompanySalesRegion_Event = delegate { };

    /// <summary>
    /// SoilSamplePackageName is set after the verb. As elsewhere, the assignment order has no
    /// effect because the event fires only after every property is set.
    /// </summary>
    public void CompanySoilSamplePackage_Changed(Guid CompanySoilSamplePackageID, Guid CompanyID,
        string SoilSamplePackageName, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanySoilSamplePackage_EventArgs();
        args.CompanySoilSamplePackageID = CompanySoilSamplePackageID;
        args.CompanyID = CompanyID;
        args.EventTypeVerb = crEventTypeVerb;
        args.SoilSamplePackageName = SoilSamplePackageName;
        CompanySoilSamplePackage_Event(this, args);
    }

    public event EventHandler<CompanySoilSamplePackage_EventArgs> CompanySoilSamplePackage_Event = delegate { };

    /// <summary>
    /// LegendData is passed as one opaque string. This method neither parses nor checks it, so its
    /// format is whatever the callers and the handlers agree on.
    /// </summary>
    public void CompanyVRLegend_Changed(Guid CompanyVRLegendID, Guid companyID, string legendData, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyVRLegend_EventArgs();
        args.CompanyVRLegendID = CompanyVRLegendID;
        args.CompanyID = companyID;
        args.LegendData = legendData;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyVRLegend_Event(this, args);
    }

    public event EventHandler<CompanyVRLegend_EventArgs> CompanyVRLegend_Event = delegate { };

    /// <summary>
    /// The top-level company notification carries only CompanyID. Changes to a company's child rows
    /// are raised on their own events, not here.
    /// </summary>
    public void Company_Changed(Guid CompanyID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new Company_EventArgs();
        args.CompanyID = CompanyID;
        args.EventTypeVerb = crEventTypeVerb;
        Company_Event(this, args);
    }

    public event EventHandler<Company_EventArgs> Company_Event = delegate { };

    /// <summary>
    /// Two strings follow the Guids, season then seasonalChargeType. Because both are strings, a
    /// swapped pair compiles and lands in the wrong properties.
    /// </summary>
    public void SeasonalCharge_Changed(Guid SeasonalChargeID, Guid companyID, Guid growerID, string season, string seasonalChargeType,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new SeasonalCharge_EventArgs();
        args.SeasonalChargeID = SeasonalChargeID;
        args.CompanyID = companyID;
        args.GrowerID = growerID;
        args.EventTypeVerb = crEventTypeVerb;
        args.Season = season;
        args.SeasonalChargeType = seasonalChargeType;
        SeasonalCharge_Event(this, args);
    }

    public event EventHandler<SeasonalCharge_EventArgs> SeasonalCharge_Event = delegate { };

    public void CropPlantingHydrology_Changed(Guid cropPlantingID, CREventTypeVerb crEventTypeVerb)
    {
        // Only the crop planting id is sent. Hydrology data is identified here by the planting it
        // belongs to rather than by a row id of its own.
        var args = new CropPlantingHydrology_EventArgs
        {
            CropPlantingID = cropPlantingID,
            EventTypeVerb = crEventTypeVerb
        };
        CropPlantingHydrology_Event(this, args);
    }

    public event EventHandler<CropPlantingHydrology_EventArgs> CropPlantingHydrology_Event = delegate { };

    /// <summary>
    /// Despite the extra underscore in the method name, this raises CropPlantingVariety_Event with
    /// CropPlantingVariety_EventArgs. The planting id comes first and the variety row id second.
    /// </summary>
    public void CropPlanting_Variety_Changed(Guid cropPlantingID, Guid cropPlantingVarietyID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new CropPlantingVariety_EventArgs();
        args.CropPlantingID = cropPlantingID;
        args.CropPlantingVarietyID = cropPlantingVarietyID;
        args.EventTypeVerb = crEventTypeVerb;
        CropPlantingVariety_Event(this, args);
    }

    public event EventHandler<CropPlantingVariety_EventArgs> CropPlantingVariety_Event = delegate { };

    /// <summary>
    /// cropYear is an int copied into CropYear with no range check, so 0 or a negative year reaches
    /// handlers unchanged. The Guids come in the order farm, field, planting.
    /// </summary>
    public void CropPlanting_Changed(Guid farmId, Guid fieldId, Guid cropPlantingID, int cropYear,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new CropPlanting_EventArgs
        {
            FarmID = farmId,
            FieldID = fieldId,
            CropPlantingID = cropPlantingID,
            CropYear = cropYear,
            EventTypeVerb = crEventTypeVerb
        };
        CropPlanting_Event(this, args);
    }

    public event EventHandler<CropPlanting_EventArgs> CropPlanting_Event = delegate { };

    /// <summary>
    /// The parent crop id comes first and the stage id second. This is the reverse of methods such
    /// as CompanyAddress_Changed, which lead with the row's own id.
    /// </summary>
    public void CropDevelopmentStage_Changed(Guid cropID, Guid cropDevelopmentStageID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CropDevelopmentStage_EventArgs();
        args.CropID = cropID;
        args.CropDevelopmentStageID = cropDevelopmentStageID;
        args.EventTypeVerb = crEventTypeVerb;
        CropDevelopmentStage_Event(this, args);
    }

    public event EventHandler<CropDevelopmentStage_EventArgs> CropDevelopmentStage_Event = delegate { };

    /// <summary>
    /// Parent first again: the disease id, then the severity row id. Both are Guids, so the order
    /// is only enforced by callers.
    /// </summary>
    public void CropDiseaseSeverity_Changed(Guid cropDiseaseID, Guid cropDiseaseSeverityID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new CropDiseaseSeverity_EventArgs();
        args.CropDiseaseID = cropDiseaseID;
        args.CropDiseaseSeverityID = cropDiseaseSeverityID;
        args.EventTypeVerb = crEventTypeVerb;
        CropDiseaseSeverity_Event(this, args);
    }

    public event EventHandler<CropDiseaseSeverity_EventArgs> CropDiseaseSeverity_Event = delegate { };

    /// <summary>
    /// Links a disease row to its crop, with the crop id first. A handler filtering by crop can
    /// test args.CropID alone.
    /// </summary>
    public void CropDisease_Changed(Guid cropID, Guid cropDiseaseID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CropDisease_EventArgs();
        args.CropID = cropID;
        args.CropDiseaseID = cropDiseaseID;
        args.EventTypeVerb = crEventTypeVerb;
        CropDisease_Event(this, args);
    }

    public event EventHandler<CropDisease_EventArgs> CropDisease_Event = delegate { };

    /// <summary>
    /// Only the crop health id and verb are sent. CompanyCropHealth_Changed reports the
    /// company-scoped rows separately on its own event.
    /// </summary>
    public void CropHealth_Changed(Guid cropHealthID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CropHealth_EventArgs();
        args.CropHealthID = cropHealthID;
        args.EventTypeVerb = crEventTypeVerb;
        CropHealth_Event(this, args);
    }

    public event EventHandler<CropHealth_EventArgs> CropHealth_Event = delegate { };

    /// <summary>
    /// Same parent-then-child order as CropDiseaseSeverity_Changed, with the insect id before the
    /// severity id.
    /// </summary>
    public void CropInsectSeverity_Changed(Guid cropInsectID, Guid cropInsectSeverityID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new CropInsectSeverity_EventArgs();
        args.CropInsectID = cropInsectID;
        args.CropInsectSeverityID = cropInsectSeverityID;
        args.EventTypeVerb = crEventTypeVerb;
        CropInsectSeverity_Event(this, args);
    }

    public event EventHandler<CropInsectSeverity_EventArgs> CropInsectSeverity_Event = delegate { };

    /// <summary>
    /// The crop id comes first, then the insect id. It mirrors CropDisease_Changed but raises a
    /// different event.
    /// </summary>
    public void CropInsect_Changed(Guid cropID, Guid cropInsectID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CropInsect_EventArgs();
        args.CropID = cropID;
        args.CropInsectID = cropInsectID;
        args.EventTypeVerb = crEventTypeVerb;
        CropInsect_Event(this, args);
    }

    public event EventHandler<CropInsect_EventArgs> CropInsect_Event = delegate { };

    /// <summary>
    /// Crop id, then variety id. A subscriber to Crop_Event is not called for variety changes.
    /// </summary>
    public void CropVariety_Changed(Guid cropID, Guid cropVarietyID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CropVariety_EventArgs();
        args.CropID = cropID;
        args.CropVarietyID = cropVarietyID;
        args.EventTypeVerb = crEventTypeVerb;
        CropVariety_Event(this, args);
    }

    public event EventHandler<CropVariety_EventArgs> CropVariety_Event = delegate { };

    /// <summary>
    /// The crop itself carries only its id. Changes to its diseases, insects, varieties and stages
    /// arrive on their own events.
    /// </summary>
    public void Crop_Changed(Guid CropID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new Crop_EventArgs();
        args.CropID = CropID;
        args.EventTypeVerb = crEventTypeVerb;
        Crop_Event(this, args);
    }

    public event EventHandler<Crop_EventArgs> Crop_Event = delegate { };

    /// <summary>
    /// Takes the row id first and AirCartID second, while the body assigns AirCartID first. The
    /// assignment order does not affect the args handlers receive.
    /// </summary>
    public void AirCartMachineController_Changed(Guid AirCartMachineControllerID, Guid AirCartID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new AirCartMachineController_EventArgs();
        args.AirCartID = AirCartID;
        args.AirCartMachineControllerID = AirCartMachineControllerID;
        args.EventTypeVerb = crEventTypeVerb;
        AirCartMachineController_Event(this, args);
    }

    public event EventHandler<AirCartMachineController_EventArgs> AirCartMachineController_Event = delegate { };

    /// <summary>
    /// Same row-then-parent parameter order as AirCartMachineController_Changed, for tank
    /// configurations.
    /// </summary>
    public void AirCartTankConfiguration_Changed(Guid AirCartTankConfigurationID, Guid AirCartID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new AirCartTankConfiguration_EventArgs();
        args.AirCartID = AirCartID;
        args.AirCartTankConfigurationID = AirCartTankConfigurationID;
        args.EventTypeVerb = crEventTypeVerb;
        AirCartTankConfiguration_Event(this, args);
    }

    public event EventHandler<AirCartTankConfiguration_EventArgs> AirCartTankConfiguration_Event = delegate { };

    /// <summary>
    /// The template-level counterpart of AirCartMachineController_Changed. It is keyed by
    /// AirCartTemplateID instead of AirCartID and raises its own event.
    /// </summary>
    public void AirCartTemplateMachineController_Changed(Guid AirCartTemplateMachineControllerID, Guid AirCartTemplateID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new AirCartTemplateMachineController_EventArgs();
        args.AirCartTemplateMachineControllerID = AirCartTemplateMachineControllerID;
        args.AirCartTemplateID = AirCartTemplateID;
        args.EventTypeVerb = crEventTypeVerb;
        AirCartTemplateMachineController_Event(this, args);
    }

    public event EventHandler<AirCartTemplateMachineController_EventArgs> AirCartTemplateMachineController_Event =
        delegate { };

    /// <summary>
    /// The template-level tank configuration. Row id first, template id second.
    /// </summary>
    public void AirCartTemplateTankConfiguration_Changed(Guid AirCartTemplateTankConfigurationID,
        Guid AirCartTemplateID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new AirCartTemplateTankConfiguration_EventArgs();
        args.AirCartTemplateTankConfigurationID = AirCartTemplateTankConfigurationID;
        args.AirCartTemplateID = AirCartTemplateID;
        args.EventTypeVerb = crEventTypeVerb;
        AirCartTemplateTankConfiguration_Event(this, args);
    }

    public event EventHandler<AirCartTemplateTankConfiguration_EventArgs> AirCartTemplateTankConfiguration_Event =
        delegate { };

    /// <summary>
    /// Only the template id is sent. Its controllers and tank configurations are reported by the
    /// two methods above.
    /// </summary>
    public void AirCartTemplate_Changed(Guid AirCartTemplateID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new AirCartTemplate_EventArgs();
        args.AirCartTemplateID = AirCartTemplateID;
        args.EventTypeVerb = crEventTypeVerb;
        AirCartTemplate_Event(this, args);
    }

    public event EventHandler<AirCartTemplate_EventArgs> AirCartTemplate_Event = delegate { };

    /// <summary>
    /// EquipmentID ties the air cart to its equipment row. AirDrill_Changed and
    /// FertilizingUnit_Changed carry the same pairing, so a handler on Equipment_Event does not
    /// hear these.
    /// </summary>
    public void AirCart_Changed(Guid AirCartID, Guid EquipmentID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new AirCart_EventArgs();
        args.AirCartID = AirCartID;
        args.EquipmentID = EquipmentID;
        args.EventTypeVerb = crEventTypeVerb;
        AirCart_Event(this, args);
    }

    public event EventHandler<AirCart_EventArgs> AirCart_Event = delegate { };

    /// <summary>
    /// Config row id first, parent AirDrillID second, both copied into same-named properties.
    /// </summary>
    public void AirDrillConfig_Changed(Guid AirDrillConfigID, Guid AirDrillID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new AirDrillConfig_EventArgs();
        args.AirDrillConfigID = AirDrillConfigID;
        args.AirDrillID = AirDrillID;
        args.EventTypeVerb = crEventTypeVerb;
        AirDrillConfig_Event(this, args);
    }

    public event EventHandler<AirDrillConfig_EventArgs> AirDrillConfig_Event = delegate { };

    /// <summary>
    /// The lookup-style notifications from here to AirDrillType_Changed send only an id and the
    /// verb. Handlers reload the row to see its new values.
    /// </summary>
    public void AirDrillFertPlacement_Changed(Guid AirDrillFertPlacementID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new AirDrillFertPlacement_EventArgs();
        args.AirDrillFertPlacementID = AirDrillFertPlacementID;
        args.EventTypeVerb = crEventTypeVerb;
        AirDrillFertPlacement_Event(this, args);
    }

    public event EventHandler<AirDrillFertPlacement_EventArgs> AirDrillFertPlacement_Event = delegate { };

    /// <summary>
    /// Carries only the opener type id and the verb.
    /// </summary>
    public void AirDrillOpenerType_Changed(Guid AirDrillOpenerTypeID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new AirDrillOpenerType_EventArgs();
        args.AirDrillOpenerTypeID = AirDrillOpenerTypeID;
        args.EventTypeVerb = crEventTypeVerb;
        AirDrillOpenerType_Event(this, args);
    }

    public event EventHandler<AirDrillOpenerType_EventArgs> AirDrillOpenerType_Event = delegate { };

    /// <summary>
    /// Carries only the opener width id and the verb.
    /// </summary>
    public void AirDrillOpenerWidth_Changed(Guid AirDrillOpenerWidthID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new AirDrillOpenerWidth_EventArgs();
        args.AirDrillOpenerWidthID = AirDrillOpenerWidthID;
        args.EventTypeVerb = crEventTypeVerb;
        AirDrillOpenerWidth_Event(this, args);
    }

    public event EventHandler<AirDrillOpenerWidth_EventArgs> AirDrillOpenerWidth_Event = delegate { };

    /// <summary>
    /// Carries only the packer type id and the verb.
    /// </summary>
    public void AirDrillPackerType_Changed(Guid AirDrillPackerTypeID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new AirDrillPackerType_EventArgs();
        args.AirDrillPackerTypeID = AirDrillPackerTypeID;
        args.EventTypeVerb = crEventTypeVerb;
        AirDrillPackerType_Event(this, args);
    }
    public event EventHandler<AirDrillPackerType_EventArgs> AirDrillPackerType_Event = delegate { };

    /// <summary>
    /// Carries only the template id and the verb, with no equipment link.
    /// </summary>
    public void AirDrillTemplate_Changed(Guid AirDrillTemplateID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new AirDrillTemplate_EventArgs();
        args.AirDrillTemplateID = AirDrillTemplateID;
        args.EventTypeVerb = crEventTypeVerb;
        AirDrillTemplate_Event(this, args);
    }

    public event EventHandler<AirDrillTemplate_EventArgs> AirDrillTemplate_Event = delegate { };

    /// <summary>
    /// Carries only the drill type id and the verb.
    /// </summary>
    public void AirDrillType_Changed(Guid AirDrillTypeID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new AirDrillType_EventArgs();
        args.AirDrillTypeID = AirDrillTypeID;
        args.EventTypeVerb = crEventTypeVerb;
        AirDrillType_Event(this, args);
    }

    public event EventHandler<AirDrillType_EventArgs> AirDrillType_Event = delegate { };

    /// <summary>
    /// Pairs the drill with its EquipmentID the same way AirCart_Changed does.
    /// </summary>
    public void AirDrill_Changed(Guid AirDrillID, Guid EquipmentID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new AirDrill_EventArgs();
        args.AirDrillID = AirDrillID;
        args.EquipmentID = EquipmentID;
        args.EventTypeVerb = crEventTypeVerb;
        AirDrill_Event(this, args);
    }

    public event EventHandler<AirDrill_EventArgs> AirDrill_Event = delegate { };

    /// <summary>
    /// ApplicatorType and Obsolete travel with the id, so a handler can update a displayed list, or
    /// hide obsolete entries, straight from the args.
    /// </summary>
    public void FertilizerApplicatorType_Changed(Guid FertilizerApplicatorTypeID, string ApplicatorType, bool Obsolete,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new FertilizerApplicatorType_EventArgs();
        args.FertilizerApplicatorTypeID = FertilizerApplicatorTypeID;
        args.ApplicatorType = ApplicatorType;
        args.Obsolete = Obsolete;
        args.EventTypeVerb = crEventTypeVerb;
        FertilizerApplicatorType_Event(this, args);
    }

    public event EventHandler<FertilizerApplicatorType_EventArgs> FertilizerApplicatorType_Event = delegate { };

    /// <summary>
    /// Same shape as FertilizerApplicatorType_Changed, with MeterType in place of ApplicatorType.
    /// </summary>
    public void FertilizerMeterType_Changed(Guid FertilizerMeterTypeID, string MeterType, bool Obsolete,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new FertilizerMeterType_EventArgs();
        args.FertilizerMeterTypeID = FertilizerMeterTypeID;
        args.MeterType = MeterType;
        args.Obsolete = Obsolete;
        args.EventTypeVerb = crEventTypeVerb;
        FertilizerMeterType_Event(this, args);
    }

    public event EventHandler<FertilizerMeterType_EventArgs> FertilizerMeterType_Event = delegate { };

    /// <summary>
    /// Only the Obsolete flag is sent with the id. Unlike the two methods above, no descriptive
    /// string is included.
    /// </summary>
    public void FertilizerMeter_Changed(Guid FertilizerMeterID, bool Obsolete, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FertilizerMeter_EventArgs();
        args.FertilizerMeterID = FertilizerMeterID;
        args.Obsolete = Obsolete;
        args.EventTypeVerb = crEventTypeVerb;
        FertilizerMeter_Event(this, args);
    }

    public event EventHandler<FertilizerMeter_EventArgs> FertilizerMeter_Event = delegate { };

    /// <summary>
    /// Config row id first, parent FertilizingUnitID second.
    /// </summary>
    public void FertilizingUnitConfig_Changed(Guid FertilizingUnitConfigID, Guid FertilizingUnitID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new FertilizingUnitConfig_EventArgs();
        args.FertilizingUnitConfigID = FertilizingUnitConfigID;
        args.FertilizingUnitID = FertilizingUnitID;
        args.EventTypeVerb = crEventTypeVerb;
        FertilizingUnitConfig_Event(this, args);
    }

    public event EventHandler<FertilizingUnitConfig_EventArgs> FertilizingUnitConfig_Event = delegate { };

    /// <summary>
    /// This one takes the parent template id first and the meter link row id second, the reverse of
    /// FertilizingUnitConfig_Changed just above.
    /// </summary>
    public void FertilizingUnitTemplateFertilizerMeter_Changed(Guid fertilizingUnitTemplateID,
        Guid fertilizingUnitTemplateFertilizerMeterID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FertilizingUnitTemplateFertilizerMeter_EventArgs();
        args.FertilizingUnitTemplateID = fertilizingUnitTemplateID;
        args.FertilizingUnitTemplateFertilizerMeterID = fertilizingUnitTemplateFertilizerMeterID;
        args.EventTypeVerb = crEventTypeVerb;
        FertilizingUnitTemplateFertilizerMeter_Event(this, args);
    }

    public event EventHandler<FertilizingUnitTemplateFertilizerMeter_EventArgs>
        FertilizingUnitTemplateFertilizerMeter_Event = delegate { };

    /// <summary>
    /// Only the template id is sent. Meter links under it are raised separately by the method
    /// above.
    /// </summary>
    public void FertilizingUnitTemplate_Changed(Guid fertilizingUnitTemplateID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FertilizingUnitTemplate_EventArgs();
        args.FertilizingUnitTemplateID = fertilizingUnitTemplateID;
        args.EventTypeVerb = crEventTypeVerb;
        FertilizingUnitTemplate_Event(this, args);
    }

    public event EventHandler<FertilizingUnitTemplate_EventArgs> FertilizingUnitTemplate_Event = delegate { };

    /// <summary>
    /// Pairs the fertilizing unit with its EquipmentID, as AirCart_Changed and AirDrill_Changed do.
    /// </summary>
    public void FertilizingUnit_Changed(Guid FertilizingUnitID, Guid EquipmentID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FertilizingUnit_EventArgs();
        args.FertilizingUnitID = FertilizingUnitID;
        args.EquipmentID = EquipmentID;
        args.EventTypeVerb = crEventTypeVerb;
        FertilizingUnit_Event(this, args);
    }

    public event EventHandler<FertilizingUnit_EventArgs> FertilizingUnit_Event = delegate { };

    /// <summary>
    /// A catalog notification that sends only the manufacturer id and the verb.
    /// </summary>
    public void EquipmentManufacturer_Changed(Guid equipmentManufacturerID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new EquipmentManufacturer_EventArgs();
        args.EquipmentManufacturerID = equipmentManufacturerID;
        args.EventTypeVerb = crEventTypeVerb;
        EquipmentManufacturer_Event(this, args);
    }

    public event EventHandler<EquipmentManufacturer_EventArgs> EquipmentManufacturer_Event = delegate { };

    /// <summary>
    /// Sends only the equipment type id and the verb.
    /// </summary>
    public void EquipmentType_Changed(Guid equipmentTypeID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new EquipmentType_EventArgs();
        args.EquipmentTypeID = equipmentTypeID;
        args.EventTypeVerb = crEventTypeVerb;
        EquipmentType_Event(this, args);
    }

    public event EventHandler<EquipmentType_EventArgs> EquipmentType_Event = delegate { };

    /// <summary>
    /// Generic equipment rows are reported here. The specialised rows above carry an EquipmentID
    /// but raise their own events, not this one.
    /// </summary>
    public void Equipment_Changed(Guid EquipmentID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new Equipment_EventArgs();
        args.EquipmentID = EquipmentID;
        args.EventTypeVerb = crEventTypeVerb;
        Equipment_Event(this, args);
    }

    public event EventHandler<Equipment_EventArgs> Equipment_Event = delegate { };

    /// <summary>
    /// The parameter order is link row, equipment, farm, while the body assigns EquipmentID first.
    /// Callers must follow the parameter list, not the assignment order.
    /// </summary>
    public void FarmEquipment_Changed(Guid FarmEquipmentID, Guid EquipmentID, Guid FarmID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FarmEquipment_EventArgs();
        args.EquipmentID = EquipmentID;
        args.FarmEquipmentID = FarmEquipmentID;
        args.FarmID = FarmID;
        args.EventTypeVerb = crEventTypeVerb;
        FarmEquipment_Event(this, args);
    }

    public event EventHandler<FarmEquipment_EventArgs> FarmEquipment_Event = delegate { };

    public void MachineControllerType_Changed(Guid MachineControllerTypeID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new MachineControllerType_EventArgs();
        args.MachineControllerTypeID = MachineControllerTypeID;
        args.EventTypeVerb = crEventTypeVerb;
        MachineControllerType_Event(this, args);
    }

    public event EventHandler<MachineControllerType_EventArgs> MachineControllerType_Event = delegate { };

    public void PartCategory_Changed(Guid partCategoryID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new PartCategory_EventArgs();
        args.PartCategoryID = partCategoryID;
        args.EventTypeVerb = crEventTypeVerb;
        PartCategory_Event(this, args);
    }

    public event EventHandler<PartCategory_EventArgs> PartCategory_Event = delegate { };

    /// <summary>
    /// FarmID comes first here, before the role id and the farm contact id. Most other methods in
    /// this class lead with the row's own id.
    /// </summary>
    public void FarmContactRole_Changed(Guid FarmID, Guid FarmContactRoleID, Guid FarmContactID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FarmContactRole_EventArgs();
        args.FarmID = FarmID;
        args.FarmContactRoleID = FarmContactRoleID;
        args.FarmContactID = FarmContactID;
        args.EventTypeVerb = crEventTypeVerb;
        FarmContactRole_Event(this, args);
    }

    public event EventHandler<FarmContactRole_EventArgs> FarmContactRole_Event = delegate { };

    /// <summary>
    /// Carries the farm contact row id with its farm and contact. These are three Guids in row,
    /// farm, contact order.
    /// </summary>
    public void FarmContact_Changed(Guid FarmContactID,Guid FarmID,Guid ContactID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FarmContact_EventArgs();
        args.FarmContactID = FarmContactID;
        args.FarmID = FarmID;
        args.ContactID = ContactID;
        args.EventTypeVerb = crEventTypeVerb;
        FarmContact_Event(this, args);
    }

    public event EventHandler<FarmContact_EventArgs> FarmContact_Event = delegate { };

    /// <summary>
    /// Differs from every other method: it has no verb parameter and fills the args through a
    /// constructor that takes the whole request DTO. The event it raises has a _V1 suffix the
    /// method name lacks, so subscribers must attach to
    /// ServerSync_SetFarmContactPermissionsRequest_V1_Event.
    /// </summary>
    public void ServerSync_SetFarmContactPermissionsRequest_Changed(CropRecordsPCL.ServerConnection.SetFarmContactPermissionsRequestDTO requestDto)
    {
        // The requestDto reference is handed to the args constructor as it is. This method does
        // not check it for null before raising.
        ServerSync_SetFarmContactPermissionsRequest_V1_Event(this, new ServerSync_SetFarmContactPermissionsRequest_EventArgs(requestDto));
    }
    public event EventHandler<ServerSync_SetFarmContactPermissionsRequest_EventArgs> ServerSync_SetFarmContactPermissionsRequest_V1_Event = delegate { };

    /// <summary>
    /// Takes farm, then field, then the setting row id, so the row's own id comes last.
    /// </summary>
    public void FarmFieldSetting_Changed(Guid FarmID, Guid FieldID, Guid FarmFieldSettingID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FarmFieldSetting_EventArgs();
        args.FarmID = FarmID;
        args.FieldID = FieldID;
        args.FarmFieldSettingID = FarmFieldSettingID;
        args.EventTypeVerb = crEventTypeVerb;
        FarmFieldSetting_Event(this, args);
    }

    public event EventHandler<FarmFieldSetting_EventArgs> FarmFieldSetting_Event = delegate { };

    /// <summary>
    /// Two bools, AllowEdits then Initialized, follow the three Guids. Swapping them compiles, so a
    /// call such as (…, true, false, …) must keep edits before initialized.
    /// </summary>
    public void FarmSubscriber_Changed(Guid FarmSubscriberID, Guid FarmID, Guid ClientDeviceID, bool AllowEdits, bool Initialized, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FarmSubscriber_EventArgs();
        args.FarmSubscriberID = FarmSubscriberID;
        args.FarmID = FarmID;
        args.ClientDeviceID = ClientDeviceID;
        args.AllowEdits = AllowEdits;
        args.Initialized = Initialized;
        args.EventTypeVerb = crEventTypeVerb;
        FarmSubscriber_Event(this, args);
    }

    public event EventHandler<FarmSubscriber_EventArgs> FarmSubscriber_Event = delegate { };

    /// <summary>
    /// Only the farm id is sent. The many farm-scoped rows above carry FarmID but raise their own
    /// events, so a Farm_Event subscriber does not hear about them.
    /// </summary>
    public void Farm_Changed(Guid FarmID, CREventTypeVerb crEventTypeVerb)   
    {
        var args = new Farm_EventArgs();
        args.FarmID = FarmID;
        args.EventTypeVerb = crEventTypeVerb;
        Farm_Event(this, args);
    }

    public event EventHandler<Farm_EventArgs> Farm_Event = delegate { };

    /// <summary>
    /// The blend component row id comes first and its parent blend id second.
    /// </summary>
    public void BlendFertilizer_Changed(Guid blendFertilizerID, Guid blendID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new BlendFertilizer_EventArgs();
        args.BlendFertilizerID = blendFertilizerID;
        args.BlendID = blendID;
        args.EventTypeVerb = crEventTypeVerb;
        BlendFertilizer_Event(this, args);
    }

    public event EventHandler<BlendFertilizer_EventArgs> BlendFertilizer_Event = delegate { };

    /// <summary>
    /// Two positional bools, liquid then obsolete. Passing (id, farm, false, true, verb) marks the
    /// blend obsolete and not liquid, while swapping them still compiles.
    /// </summary>
    public void Blend_Changed(Guid blendID, Guid farmID, bool liquid, bool obsolete, CREventTypeVerb crEventTypeVerb)
    {
        var args = new Blend_EventArgs();
        args.BlendID = blendID;
        args.FarmID = farmID;
        args.Liquid = liquid;
        args.Obsolete = obsolete;
        args.EventTypeVerb = crEventTypeVerb;
        Blend_Event(this, args);
    }

    public event EventHandler<Blend_EventArgs> Blend_Event = delegate { };

    /// <summary>
    /// Four Guids, plan blend row, plan, blend, fertilizer, are copied one for one, so a handler
    /// can filter on any of the three parents.
    /// </summary>
    public void FertilityPlanBlend_Changed(Guid FertilityPlanBlendID, Guid FertilityPlanID, Guid BlendID,
        Guid FertilizerID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FertilityPlanBlend_EventArgs();
        args.FertilityPlanBlendID = FertilityPlanBlendID;
        args.FertilityPlanID = FertilityPlanID;
        args.BlendID = BlendID;
        args.FertilizerID = FertilizerID;
        args.EventTypeVerb = crEventTypeVerb;
        FertilityPlanBlend_Event(this, args);
    }

    public event EventHandler<FertilityPlanBlend_EventArgs> FertilityPlanBlend_Event = delegate { };

    /// <summary>
    /// Adds an ApplicationPeriod string to the ids. It is copied as given, with no check against
    /// any fixed set of values.
    /// </summary>
    public void FertilityPlanCropPlantingBlend_Changed(Guid FertilityPlanCropPlantingBlendID,
        Guid FertilityPlanCropPlantingID, Guid BlendID, Guid FertilizerID, string ApplicationPeriod,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new FertilityPlanCropPlantingBlend_EventArgs();
        args.FertilityPlanCropPlantingBlendID = FertilityPlanCropPlantingBlendID;
        args.FertilityPlanCropPlantingID = FertilityPlanCropPlantingID;
        args.BlendID = BlendID;
        args.FertilizerID = FertilizerID;
        args.ApplicationPeriod = ApplicationPeriod;
        args.EventTypeVerb = crEventTypeVerb;
        FertilityPlanCropPlantingBlend_Event(this, args);
    }

    public event EventHandler<FertilityPlanCropPlantingBlend_EventArgs> FertilityPlanCropPlantingBlend_Event =
        delegate { };

    /// <summary>
    /// Links a fertility plan to a crop planting through the link row id, plan id and planting id.
    /// </summary>
    public void FertilityPlanCropPlanting_Changed(Guid FertilityPlanCropPlantingID, Guid FertilityPlanID,
        Guid CropPlantingID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FertilityPlanCropPlanting_EventArgs();
        args.FertilityPlanCropPlantingID = FertilityPlanCropPlantingID;
        args.FertilityPlanID = FertilityPlanID;
        args.CropPlantingID = CropPlantingID;
        args.EventTypeVerb = crEventTypeVerb;
        FertilityPlanCropPlanting_Event(this, args);
    }

    public event EventHandler<FertilityPlanCropPlanting_EventArgs> FertilityPlanCropPlanting_Event = delegate { };

    /// <summary>
    /// The deleted flag is carried apart from the verb. A handler may receive any verb together
    /// with Deleted true or false, as the caller chose.
    /// </summary>
    public void FertilityPlan_Changed(Guid FertilityPlanID, Guid FarmID, bool deleted, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FertilityPlan_EventArgs();
        args.FertilityPlanID = FertilityPlanID;
        args.FarmID = FarmID;
        args.Deleted = deleted;
        args.EventTypeVerb = crEventTypeVerb;
        FertilityPlan_Event(this, args);
    }

    public event EventHandler<FertilityPlan_EventArgs> FertilityPlan_Event = delegate { };

    /// <summary>
    /// Sends only the rate unit id and the verb.
    /// </summary>
    public void FertilizerRateUnit_Changed(Guid fertilizerRateUnitID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FertilizerRateUnit_EventArgs();
        args.FertilizerRateUnitID = fertilizerRateUnitID;
        args.EventTypeVerb = crEventTypeVerb;
        FertilizerRateUnit_Event(this, args);
    }

    public event EventHandler<FertilizerRateUnit_EventArgs> FertilizerRateUnit_Event = delegate { };

    /// <summary>
    /// Sends only the fertilizer id and the verb. Blends and plan rows that use the fertilizer are
    /// reported on their own events.
    /// </summary>
    public void Fertilizer_Changed(Guid FertilizerID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new Fertilizer_EventArgs();
        args.FertilizerID = FertilizerID;
        args.EventTypeVerb = crEventTypeVerb;
        Fertilizer_Event(this, args);
    }

    public event EventHandler<Fertilizer_EventArgs> Fertilizer_Event = delegate { };

    /// <summary>
    /// Here the row's own id comes last, after FieldOperationID and BlendID. Callers used to
    /// row-id-first methods must not pass it first.
    /// </summary>
    public void FieldOperationBlend_Changed(Guid FieldOperationID, Guid BlendID, Guid FieldOperationBlendID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldOperationBlend_EventArgs();
        args.FieldOperationBlendID = FieldOperationBlendID;
        args.FieldOperationID = FieldOperationID;
        args.BlendID = BlendID;
        args.EventTypeVerb = crEventTypeVerb;
        FieldOperationBlend_Event(this, args);
    }

    public event EventHandler<FieldOperationBlend_EventArgs> FieldOperationBlend_Event = delegate { };

    /// <summary>
    /// Same ordering as FieldOperationBlend_Changed: operation, fertilizer, then the link row id.
    /// </summary>
    public void FieldOperationFertilizer_Changed(Guid FieldOperationID, Guid FertilizerID,
        Guid FieldOperationFertilizerID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldOperationFertilizer_EventArgs();
        args.FieldOperationFertilizerID = FieldOperationFertilizerID;
        args.FieldOperationID = FieldOperationID;
        args.FertilizerID = FertilizerID;
        args.EventTypeVerb = crEventTypeVerb;
        FieldOperationFertilizer_Event(this, args);
    }

    public event EventHandler<FieldOperationFertilizer_EventArgs> FieldOperationFertilizer_Event = delegate { };

    /// <summary>
    /// The work order version of FieldOperationBlend_Changed, with the same row-id-last order.
    /// </summary>
    public void FieldWorkOrderBlend_Changed(Guid FieldWorkOrderID, Guid BlendID, Guid FieldWorkOrderBlendID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldWorkOrderBlend_EventArgs();
        args.FieldWorkOrderBlendID = FieldWorkOrderBlendID;
        args.FieldWorkOrderID = FieldWorkOrderID;
        args.BlendID = BlendID;
        args.EventTypeVerb = crEventTypeVerb;
        FieldWorkOrderBlend_Event(this, args);
    }

    public event EventHandler<FieldWorkOrderBlend_EventArgs> FieldWorkOrderBlend_Event = delegate { };

    /// <summary>
    /// Work order id, fertilizer id, then the link row id last.
    /// </summary>
    public void FieldWorkOrderFertilizer_Changed(Guid FieldWorkOrderID, Guid FertilizerID,
        Guid FieldWorkOrderFertilizerID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldWorkOrderFertilizer_EventArgs();
        args.FieldWorkOrderFertilizerID = FieldWorkOrderFertilizerID;
        args.FieldWorkOrderID = FieldWorkOrderID;
        args.FertilizerID = FertilizerID;
        args.EventTypeVerb = crEventTypeVerb;
        FieldWorkOrderFertilizer_Event(this, args);
    }

    public event EventHandler<FieldWorkOrderFertilizer_EventArgs> FieldWorkOrderFertilizer_Event = delegate { };

    /// <summary>
    /// Five Guids in the order operation, crop planting, work order, field, source screen. The
    /// compiler cannot catch a swap among them, so each call must match this list.
    /// </summary>
    public void FieldOperation_Changed(Guid FieldOperationID, Guid CropPlantingID, Guid FieldWorkOrderID, Guid FieldID,
        Guid SourceScreen, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldOperation_EventArgs();
        args.FieldOperationID = FieldOperationID;
        args.CropPlantingID = CropPlantingID;
        args.FieldWorkOrderID = FieldWorkOrderID;
        args.FieldID = FieldID;
        args.SourceScreen = SourceScreen;
        args.EventTypeVerb = crEventTypeVerb;
        FieldOperation_Event(this, args);
    }

    public event EventHandler<FieldOperation_EventArgs> FieldOperation_Event = delegate { };

    /// <summary>
    /// FieldWorkOrderID is the only id sent; there is no separate priority row id.
    /// </summary>
    public void FieldWorkOrderPriority_Changed(Guid FieldWorkOrderID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldWorkOrderPriority_EventArgs();
        args.FieldWorkOrderID = FieldWorkOrderID;
        args.EventTypeVerb = crEventTypeVerb;
        FieldWorkOrderPriority_Event(this, args);
    }

    public event EventHandler<FieldWorkOrderPriority_EventArgs> FieldWorkOrderPriority_Event = delegate { };

    /// <summary>
    /// Sends only the role id and the verb.
    /// </summary>
    public void FieldWorkOrderRole_Changed(Guid FieldWorkOrderRoleID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldWorkOrderRole_EventArgs();
        args.FieldWorkOrderRoleID = FieldWorkOrderRoleID;
        args.EventTypeVerb = crEventTypeVerb;
        FieldWorkOrderRole_Event(this, args);
    }

    public event EventHandler<FieldWorkOrderRole_EventArgs> FieldWorkOrderRole_Event = delegate { };

    /// <summary>
    /// The Guids come in the order work order, crop planting, field, farm contact, source screen.
    /// Compare FieldOperation_Changed, where the work order id is third rather than first.
    /// </summary>
    public void FieldWorkOrder_Changed(Guid FieldWorkOrderID, Guid CropPlantingID, Guid FieldID, Guid FarmContactID,
        Guid SourceScreen, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldWorkOrder_EventArgs();
        args.FieldWorkOrderID = FieldWorkOrderID;
        args.CropPlantingID = CropPlantingID;
        args.FieldID = FieldID;
        args.FarmContactID = FarmContactID;
        args.SourceScreen = SourceScreen;
        args.EventTypeVerb = crEventTypeVerb;
        FieldWorkOrder_Event(this, args);
    }

    public event EventHandler<FieldWorkOrder_EventArgs> FieldWorkOrder_Event = delegate { };

    /// <summary>
    /// Sends only the work type id and the verb.
    /// </summary>
    public void FieldWorkType_Changed(Guid fieldWorkTypeID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldWorkType_EventArgs();
        args.FieldWorkTypeID = fieldWorkTypeID;
        args.EventTypeVerb = crEventTypeVerb;
        FieldWorkType_Event(this, args);
    }

    public event EventHandler<FieldWorkType_EventArgs> FieldWorkType_Event = delegate { };

    public void FieldHydrology_Changed(Guid FieldID, CREventTypeVerb crEventTypeVerb)
    {
        // Keyed only by FieldID, like the other field-level notifications below. A Field_Event
        // subscriber is not called for hydrology changes.
        var args = new FieldHydrology_EventArgs
        {
            FieldID = FieldID,
            EventTypeVerb = crEventTypeVerb
        };
        FieldHydrology_Event(this, args);
    }

    public event EventHandler<FieldHydrology_EventArgs> FieldHydrology_Event = delegate { };

    /// <summary>
    /// Field id first, owner row id second.
    /// </summary>
    public void FieldOwner_Changed(Guid fieldID, Guid fieldOwnerID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldOwner_EventArgs();
        args.FieldID = fieldID;
        args.FieldOwnerID = fieldOwnerID;
        args.EventTypeVerb = crEventTypeVerb;
        FieldOwner_Event(this, args);
    }

    public event EventHandler<FieldOwner_EventArgs> FieldOwner_Event = delegate { };

    /// <summary>
    /// The verb comes before sourceScreen in this signature, while most methods end with the verb.
    /// Callers passing arguments positionally must follow this order.
    /// </summary>
    public void FieldRegion_Changed(Guid fieldRegionID, Guid fieldID, CREventTypeVerb crEventTypeVerb, Guid sourceScreen)
    {
        var args = new FieldRegion_EventArgs();
        args.FieldRegionID = fieldRegionID;
        args.FieldID = fieldID;
        args.EventTypeVerb = crEventTypeVerb;
        args.SourceScreen = sourceScreen;
            
        FieldRegion_Event(this, args);
    }

    public event EventHandler<FieldRegion_EventArgs> FieldRegion_Event = delegate { };

    /// <summary>
    /// Keyed only by FieldID, so a handler knows which field's soil properties changed but not
    /// which values changed.
    /// </summary>
    public void FieldSoilProperties_Changed(Guid FieldID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldSoilProperties_EventArgs();
        args.FieldID = FieldID;
        args.EventTypeVerb = crEventTypeVerb;
        FieldSoilProperties_Event(this, args);
    }

    public event EventHandler<FieldSoilProperties_EventArgs> FieldSoilProperties_Event = delegate { };

    /// <summary>
    /// Keyed only by FieldID, reporting default settings separately from Field_Event.
    /// </summary>
    public void FieldVRDefault_Changed(Guid FieldID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldVRDefault_EventArgs();
        args.FieldID = FieldID;
        args.EventTypeVerb = crEventTypeVerb;
        FieldVRDefault_Event(this, args);
    }

    public event EventHandler<FieldVRDefault_EventArgs> FieldVRDefault_Event = delegate { };

    /// <summary>
    /// The field itself carries only its id. Child rows such as regions, owners and hydrology raise
    /// their own events.
    /// </summary>
    public void Field_Changed(Guid FieldID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new Field_EventArgs();
        args.FieldID = FieldID;
        args.EventTypeVerb = crEventTypeVerb;
        Field_Event(this, args);
    }

    public event EventHandler<Field_EventArgs> Field_Event = delegate { };

    /// <summary>
    /// Sends only the setting id and the verb.
    /// </summary>
    public void FileSyncSetting_Changed(Guid fileSyncSettingID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FileSyncSetting_EventArgs();
        args.FileSyncSettingID = fileSyncSettingID;
        args.EventTypeVerb = crEventTypeVerb;
        FileSyncSetting_Event(this, args);
    }

    public event EventHandler<FileSyncSetting_EventArgs> FileSyncSetting_Event = delegate { };

    /// <summary>
    /// Sends only the harvest operation type id and the verb.
    /// </summary>
    public void HarvestOperationType_Changed(Guid harvestOperationTypeID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new HarvestOperationType_EventArgs();
        args.HarvestOperationTypeID = harvestOperationTypeID;
        args.EventTypeVerb = crEventTypeVerb;
        HarvestOperationType_Event(this, args);
    }

    public event EventHandler<HarvestOperationType_EventArgs> HarvestOperationType_Event = delegate { };

    /// <summary>
    /// Sends only the group id. The catalog notifications through InsecticideGroup_Changed follow
    /// this same id-plus-verb pattern.
    /// </summary>
    public void HerbicideGroup_Changed(Guid herbicideGroupID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new HerbicideGroup_EventArgs();
        args.HerbicideGroupID = herbicideGroupID;
        args.EventTypeVerb = crEventTypeVerb;
        HerbicideGroup_Event(this, args);
    }

    public event EventHandler<HerbicideGroup_EventArgs> HerbicideGroup_Event = delegate { };

    /// <summary>
    /// Sends only the rate unit id and the verb.
    /// </summary>
    public void HerbicideRateUnit_Changed(Guid herbicideRateUnitID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new HerbicideRateUnit_EventArgs();
        args.HerbicideRateUnitID = herbicideRateUnitID;
        args.EventTypeVerb = crEventTypeVerb;
        HerbicideRateUnit_Event(this, args);
    }

    public event EventHandler<HerbicideRateUnit_EventArgs> HerbicideRateUnit_Event = delegate { };

    /// <summary>
    /// Parent herbicide id first, rate row id second.
    /// </summary>
    public void HerbicideRate_Changed(Guid herbicideID, Guid herbicideRateID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new HerbicideRate_EventArgs();
        args.HerbicideID = herbicideID;
        args.HerbicideRateID = herbicideRateID;
        args.EventTypeVerb = crEventTypeVerb;
        HerbicideRate_Event(this, args);
    }

    public event EventHandler<HerbicideRate_EventArgs> HerbicideRate_Event = delegate { };

    /// <summary>
    /// Herbicide changes arrive here. Rate rows under a herbicide arrive on HerbicideRate_Event
    /// instead.
    /// </summary>
    public void Herbicide_Changed(Guid herbicideID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new Herbicide_EventArgs();
        args.HerbicideID = herbicideID;
        args.EventTypeVerb = crEventTypeVerb;
        Herbicide_Event(this, args);
    }

    public event EventHandler<Herbicide_EventArgs> Herbicide_Event = delegate { };

    /// <summary>
    /// Sends only the inoculant id and the verb.
    /// </summary>
    public void Inoculant_Changed(Guid InoculantID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new Inoculant_EventArgs();
        args.InoculantID = InoculantID;
        args.EventTypeVerb = crEventTypeVerb;
        Inoculant_Event(this, args);
    }

    public event EventHandler<Inoculant_EventArgs> Inoculant_Event = delegate { };

    /// <summary>
    /// Sends only the insecticide group id and the verb.
    /// </summary>
    public void InsecticideGroup_Changed(Guid insecticideGroupID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new InsecticideGroup_EventArgs();
        args.InsecticideGroupID = insecticideGroupID;
        args.EventTypeVerb = crEventTypeVerb;
        InsecticideGroup_Event(this, args);
    }

    public event EventHandler<InsecticideGroup_EventArgs> InsecticideGroup_Event = delegate { };

    /// <summary>
    /// Parameters come as link row, storage location, farm, while the body assigns
    /// StorageLocationID first. The result is the same either way.
    /// </summary>
    public void FarmStorageLocation_Changed(Guid FarmStorageLocationID, Guid StorageLocationID, Guid FarmID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new FarmStorageLocation_EventArgs();
        args.StorageLocationID = StorageLocationID;
        args.FarmStorageLocationID = FarmStorageLocationID;
        args.FarmID = FarmID;
        args.EventTypeVerb = crEventTypeVerb;
        FarmStorageLocation_Event(this, args);
    }

    public event EventHandler<FarmStorageLocation_EventArgs> FarmStorageLocation_Event = delegate { };

    /// <summary>
    /// Storage locations themselves carry only their id. Their farm links are reported by
    /// FarmStorageLocation_Changed.
    /// </summary>
    public void StorageLocation_Changed(Guid StorageLocationID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new StorageLocation_EventArgs();
        args.StorageLocationID = StorageLocationID;
        args.EventTypeVerb = crEventTypeVerb;
        StorageLocation_Event(this, args);
    }

    public event EventHandler<StorageLocation_EventArgs> StorageLocation_Event = delegate { };

    // --ClinetDeviceUser

    public void ClientDeviceUser_Changed(System.Guid ClientDeviceUserID, CREventTypeVerb crEventTypeVerb)
    {
        {
            // The inner braces only open a nested scope and have no effect on behaviour. The
            // initializer sets both properties before the raise.
            var args = new ClientDeviceUser_EventArgs
            {
                ClientDeviceUserID = ClientDeviceUserID, EventTypeVerb = crEventTypeVerb
            };
            ClientDeviceUser_Event(this, args);
        }
    }

    public event EventHandler<ClientDeviceUser_EventArgs> ClientDeviceUser_Event = delegate { };

    public void Contact_Changed(Guid ContactID, CREventTypeVerb crEventTypeVerb)
    {
        // Sends only the contact id and the verb. Farm links to the contact raise
        // FarmContact_Event instead.
        var args = new Contact_EventArgs
        {
            ContactID = ContactID, EventTypeVerb = crEventTypeVerb
        };
        Contact_Event(this, args);
    }

    public event EventHandler<Contact_EventArgs> Contact_Event = delegate { };

    /// <summary>
    /// Map id first, then the field it belongs to.
    /// </summary>
    public void Map3D_Changed(Guid Map3DID, Guid FieldID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new Map3D_EventArgs();
        args.Map3DID = Map3DID;
        args.FieldID = FieldID;
        args.EventTypeVerb = crEventTypeVerb;
        Map3D_Event(this, args);
    }

    public event EventHandler<Map3D_EventArgs> Map3D_Event = delegate { };

    /// <summary>
    /// The post id comes first and its parent conversation id second.
    /// </summary>
    public void ConversationPost_Changed(Guid ConversationPostID, Guid ConversationID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new ConversationPost_EventArgs();
        args.ConversationPostID = ConversationPostID;
        args.ConversationID = ConversationID;
        args.EventTypeVerb = crEventTypeVerb;
        ConversationPost_Event(this, args);
    }

    public event EventHandler<ConversationPost_EventArgs> ConversationPost_Event = delegate { };

    /// <summary>
    /// Mixes a string between two bools: deleted, companyName, unsent. The two bools can still be
    /// swapped without a compile error because the string separates them only by position.
    /// </summary>
    public void ConversationShare_Changed(Guid conversationID, Guid companyID, bool deleted, string companyName,
        bool unsent, CREventTypeVerb crEventTypeVerb)
    {
        var args = new ConversationShare_EventArgs();
        args.ConversationID = conversationID;
        args.CompanyID = companyID;
        args.Deleted = deleted;
        args.CompanyName = companyName;
        args.Unsent = unsent;
        args.EventTypeVerb = crEventTypeVerb;
        ConversationShare_Event(this, args);
    }

    public event EventHandler<ConversationShare_EventArgs> ConversationShare_Event = delegate { };

    /// <summary>
    /// rowType is a string naming the kind of row that rowID refers to. It is copied without
    /// checking that it matches any known type.
    /// </summary>
    public void ConversationTag_Changed(Guid conversationID, Guid rowID, string rowType, bool deleted,
        string description, bool unsent, CREventTypeVerb crEventTypeVerb)
    {
        var args = new ConversationTag_EventArgs();
        args.ConversationID = conversationID;
        args.RowID = rowID;
        args.RowType = rowType;
        args.Deleted = deleted;
        args.Description = description;
        args.Unsent = unsent;
        args.EventTypeVerb = crEventTypeVerb;
        ConversationTag_Event(this, args);
    }

    public event EventHandler<ConversationTag_EventArgs> ConversationTag_Event = delegate { };

    /// <summary>
    /// Carries both userID and contactID together with fullName and the deleted flag, so a handler
    /// can show the name without a lookup.
    /// </summary>
    public void ConversationUser_Changed(Guid conversationID, Guid userID, Guid contactID, bool deleted,
        string fullName, CREventTypeVerb crEventTypeVerb)
    {
        var args = new ConversationUser_EventArgs();
        args.ConversationID = conversationID;
        args.UserID = userID;
        args.ContactID = contactID;
        args.Deleted = deleted;
        args.FullName = fullName;
        args.EventTypeVerb = crEventTypeVerb;
        ConversationUser_Event(this, args);
    }

    public event EventHandler<ConversationUser_EventArgs> ConversationUser_Event = delegate { };

    /// <summary>
    /// The Description string is sent with the id, copied as passed.
    /// </summary>
    public void Conversation_Changed(Guid ConversationID, string Description, CREventTypeVerb crEventTypeVerb)
    {
        var args = new Conversation_EventArgs();
        args.ConversationID = ConversationID;
        args.Description = Description;
        args.EventTypeVerb = crEventTypeVerb;
        Conversation_Event(this, args);
    }

    public event EventHandler<Conversation_EventArgs> Conversation_Event = delegate { };

    public void NoteCategory_Changed(Guid noteCategoryID, CREventTypeVerb crEventTypeVerb)
    {
        // Sends only the category id and the verb.
        var args = new NoteCategory_EventArgs();
        args.NoteCategoryID = noteCategoryID;
        args.EventTypeVerb = crEventTypeVerb;
        NoteCategory_Event(this, args);
    }

    public event EventHandler<NoteCategory_EventArgs> NoteCategory_Event = delegate { };

    /// <summary>
    /// Parent note id first, file row id second.
    /// </summary>
    public void NoteFile_Changed(Guid noteID, Guid noteFileID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new NoteFile_EventArgs();
        args.NoteID = noteID;
        args.NoteFileID = noteFileID;
        args.EventTypeVerb = crEventTypeVerb;
        NoteFile_Event(this, args);
    }

    public event EventHandler<NoteFile_EventArgs> NoteFile_Event = delegate { };

    /// <summary>
    /// noteType is a plain int copied into NoteType. No check ties it to a fixed range, so any
    /// value reaches handlers.
    /// </summary>
    public void Note_Changed(Guid noteID, Guid parentRowID, int noteType, CREventTypeVerb crEventTypeVerb)
    {
        var args = new Note_EventArgs();
        args.NoteID = noteID;
        args.ParentRowID = parentRowID;
        args.NoteType = noteType;
        args.EventTypeVerb = crEventTypeVerb;
        Note_Event(this, args);
    }

    public event EventHandler<Note_EventArgs> Note_Event = delegate { };

    /// <summary>
    /// The viewed flag is carried per note and user pair, so a handler can update one user's read
    /// state straight from the args.
    /// </summary>
    public void UserNote_Changed(Guid noteID, Guid userID, bool viewed, CREventTypeVerb crEventTypeVerb)
    {
        var args = new UserNote_EventArgs();
        args.NoteID = noteID;
        args.UserID = userID;
        args.Viewed = viewed;
        args.EventTypeVerb = crEventTypeVerb;
        UserNote_Event(this, args);
    }

    public event EventHandler<UserNote_EventArgs> UserNote_Event = delegate { };

    // end user note


    public void CropHealthObservationDetail_Changed(Guid weedObservationID, Guid cropHealthObservationDetailID,
        CREventTypeVerb crEventTypeVerb)
    {
        // The parent id property is WeedObservationID here, as it is in the disease and insect
        // detail methods that follow.
        var args = new CropHealthObservationDetail_EventArgs();
        args.WeedObservationID = weedObservationID;
        args.CropHealthObservationDetailID = cropHealthObservationDetailID;
        args.EventTypeVerb = crEventTypeVerb;
        CropHealthObservationDetail_Event(this, args);
    }

    public event EventHandler<CropHealthObservationDetail_EventArgs> CropHealthObservationDetail_Event = delegate { };

    public void DiseaseObservationDetail_Changed(Guid weedObservationID, Guid diseaseObservationDetailID,
        CREventTypeVerb crEventTypeVerb)
    {
        // Same parent-then-detail order as CropHealthObservationDetail_Changed, raised on its own
        // event.
        var args = new DiseaseObservationDetail_EventArgs();
        args.WeedObservationID = weedObservationID;
        args.DiseaseObservationDetailID = diseaseObservationDetailID;
        args.EventTypeVerb = crEventTypeVerb;
        DiseaseObservationDetail_Event(this, args);
    }

    public event EventHandler<DiseaseObservationDetail_EventArgs> DiseaseObservationDetail_Event = delegate { };

    public void InsectObservationDetail_Changed(Guid weedObservationID, Guid insectObservationDetailID,
        CREventTypeVerb crEventTypeVerb)
    {
        // Same parent-then-detail order, with the insect detail id second.
        var args = new InsectObservationDetail_EventArgs();
        args.WeedObservationID = weedObservationID;
        args.InsectObservationDetailID = insectObservationDetailID;
        args.EventTypeVerb = crEventTypeVerb;
        InsectObservationDetail_Event(this, args);
    }

    public event EventHandler<InsectObservationDetail_EventArgs> InsectObservationDetail_Event = delegate { };

    /// <summary>
    /// Adds cropPlantingVarietyID as a third Guid after the observation and crop stage ids.
    /// </summary>
    public void WeedObservationCropStage_Changed(Guid weedObservationID, Guid weedObservationCropStageID,
        Guid cropPlantingVarietyID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new WeedObservationCropStage_EventArgs();
        args.WeedObservationID = weedObservationID;
        args.WeedObservationCropStageID = weedObservationCropStageID;
        args.CropPlantingVarietyID = cropPlantingVarietyID;
        args.EventTypeVerb = crEventTypeVerb;
        WeedObservationCropStage_Event(this, args);
    }

    public event EventHandler<WeedObservationCropStage_EventArgs> WeedObservationCropStage_Event = delegate { };

    public void WeedObservationDetail_Changed(Guid weedObservationID, Guid weedObservationDetailID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new WeedObservationDetail_EventArgs();
        args.WeedObservationID = weedObservationID;
        args.WeedObservationDetailID = weedObservationDetailID;
        args.EventTypeVerb = crEventTypeVerb;
        WeedObservationDetail_Event(this, args);
    }

    public event EventHandler<WeedObservationDetail_EventArgs> WeedObservationDetail_Event = delegate { };

    /// <summary>
    /// FieldID comes first, then the observation id, then the field operation id.
    /// </summary>
    public void WeedObservation_Changed(Guid FieldID, Guid weedObservationID, Guid fieldOperationID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new WeedObservation_EventArgs();
        args.FieldID = FieldID;
        args.WeedObservationID = weedObservationID;
        args.FieldOperationID = fieldOperationID;
        args.EventTypeVerb = crEventTypeVerb;
        WeedObservation_Event(this, args);
    }

    public event EventHandler<WeedObservation_EventArgs> WeedObservation_Event = delegate { };

    /// <summary>
    /// FieldID comes first, then the plant stand observation id.
    /// </summary>
    public void PlantStandObservation_Changed(Guid FieldID, Guid plantStandObservationID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new PlantStandObservation_EventArgs();
        args.FieldID = FieldID;
        args.PlantStandObservationID = plantStandObservationID;
        args.EventTypeVerb = crEventTypeVerb;
        PlantStandObservation_Event(this, args);
    }

    public event EventHandler<PlantStandObservation_EventArgs> PlantStandObservation_Event = delegate { };

    /// <summary>
    /// Sends only the price id and the verb.
    /// </summary>
    public void CropRecordsPrice_Changed(System.Guid CropRecordsPriceID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CropRecordsPrice_EventArgs();
        args.CropRecordsPriceID = CropRecordsPriceID;
        args.EventTypeVerb = crEventTypeVerb;
        CropRecordsPrice_Event(this, args);
    }

    public event EventHandler<CropRecordsPrice_EventArgs> CropRecordsPrice_Event = delegate { };

    /// <summary>
    /// ownerID is copied into OwnerID. This class does not say what kind of row owns the list, so
    /// handlers must resolve that themselves.
    /// </summary>
    public void PriceList_Changed(Guid priceListID, Guid ownerID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new PriceList_EventArgs();
        args.PriceListID = priceListID;
        args.OwnerID = ownerID;
        args.EventTypeVerb = crEventTypeVerb;
        PriceList_Event(this, args);
    }

    public event EventHandler<PriceList_EventArgs> PriceList_Event = delegate { };

    /// <summary>
    /// The product price row id comes first and the product id second.
    /// </summary>
    public void ProductPrice_Changed(Guid productPriceID, Guid productID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new ProductPrice_EventArgs();
        args.ProductPriceID = productPriceID;
        args.ProductID = productID;
        args.EventTypeVerb = crEventTypeVerb;
        ProductPrice_Event(this, args);
    }

    public event EventHandler<ProductPrice_EventArgs> ProductPrice_Event = delegate { };

    /// <summary>
    /// Five Guids in the order report field row, report, weed observation, field, crop planting.
    /// All are copied one for one into same-named properties.
    /// </summary>
    public void FieldScoutingReportField_Changed(Guid FieldScoutingReportFieldID, Guid FieldScoutingReportID,
        Guid WeedObservationID, Guid FieldID, Guid CropPlantingID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldScoutingReportField_EventArgs();
        args.FieldScoutingReportFieldID = FieldScoutingReportFieldID;
        args.FieldScoutingReportID = FieldScoutingReportID;
        args.WeedObservationID = WeedObservationID;
        args.FieldID = FieldID;
        args.CropPlantingID = CropPlantingID;
        args.EventTypeVerb = crEventTypeVerb;
        FieldScoutingReportField_Event(this, args);
    }

    public event EventHandler<FieldScoutingReportField_EventArgs> FieldScoutingReportField_Event = delegate { };

    /// <summary>
    /// The report id is paired with its FarmID for farm-level filtering.
    /// </summary>
    public void FieldScoutingReport_Changed(Guid FieldScoutingReportID, Guid FarmID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldScoutingReport_EventArgs();
        args.FieldScoutingReportID = FieldScoutingReportID;
        args.FarmID = FarmID;
        args.EventTypeVerb = crEventTypeVerb;
        FieldScoutingReport_Event(this, args);
    }

    public event EventHandler<FieldScoutingReport_EventArgs> FieldScoutingReport_Event = delegate { };

    /// <summary>
    /// Same shape as BayMapReportField_Changed, for 3D map reports.
    /// </summary>
    public void Map3DReportField_Changed(Guid Map3DReportFieldID, Guid Map3DReportID, Guid Map3DID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new Map3DReportField_EventArgs();
        args.Map3DReportFieldID = Map3DReportFieldID;
        args.Map3DReportID = Map3DReportID;
        args.Map3DID = Map3DID;
        args.EventTypeVerb = crEventTypeVerb;
        Map3DReportField_Event(this, args);
    }

    public event EventHandler<Map3DReportField_EventArgs> Map3DReportField_Event = delegate { };

    /// <summary>
    /// The report id is paired with its FarmID.
    /// </summary>
    public void Map3DReport_Changed(Guid Map3DReportID, Guid FarmID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new Map3DReport_EventArgs();
        args.Map3DReportID = Map3DReportID;
        args.FarmID = FarmID;
        args.EventTypeVerb = crEventTypeVerb;
        Map3DReport_Event(this, args);
    }

    public event EventHandler<Map3DReport_EventArgs> Map3DReport_Event = delegate { };

    /// <summary>
    /// Same five-Guid shape as FieldScoutingReportField_Changed, with the plant stand observation
    /// id in the third position.
    /// </summary>
    public void PlantStandReportObservation_Changed(Guid PlantStandReportObservationID, Guid PlantStandReportID,
        Guid PlantStandObservationID, Guid FieldID, Guid CropPlantingID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new PlantStandReportObservation_EventArgs();
        args.PlantStandReportObservationID = PlantStandReportObservationID;
        args.PlantStandReportID = PlantStandReportID;
        args.PlantStandObservationID = PlantStandObservationID;
        args.FieldID = FieldID;
        args.CropPlantingID = CropPlantingID;
        args.EventTypeVerb = crEventTypeVerb;
        PlantStandReportObservation_Event(this, args);
    }

    public event EventHandler<PlantStandReportObservation_EventArgs> PlantStandReportObservation_Event = delegate { };

    /// <summary>
    /// The report id is paired with its FarmID.
    /// </summary>
    public void PlantStandReport_Changed(Guid PlantStandReportID, Guid FarmID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new PlantStandReport_EventArgs();
        args.PlantStandReportID = PlantStandReportID;
        args.FarmID = FarmID;
        args.EventTypeVerb = crEventTypeVerb;
        PlantStandReport_Event(this, args);
    }

    public event EventHandler<PlantStandReport_EventArgs> PlantStandReport_Event = delegate { };

    /// <summary>
    /// Four Guids in the order report prescription row, report, prescription, source screen.
    /// SourceScreen sits before the verb, as in most methods.
    /// </summary>
    public void VariableRateMapReportPrescription_Changed(Guid VariableRateMapReportPrescriptionID,
        Guid VariableRateMapReportID, Guid VariableRatePrescriptionID, Guid SourceScreen,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new VariableRateMapReportPrescription_EventArgs();
        args.VariableRateMapReportPrescriptionID = VariableRateMapReportPrescriptionID;
        args.VariableRateMapReportID = VariableRateMapReportID;
        args.VariableRatePrescriptionID = VariableRatePrescriptionID;
        args.SourceScreen = SourceScreen;
        args.EventTypeVerb = crEventTypeVerb;
        VariableRateMapReportPrescription_Event(this, args);
    }

    public event EventHandler<VariableRateMapReportPrescription_EventArgs> VariableRateMapReportPrescription_Event =
        delegate { };

    /// <summary>
    /// The report id, FarmID and SourceScreen are copied as given.
    /// </summary>
    public void VariableRateMapReport_Changed(Guid VariableRateMapReportID, Guid FarmID, Guid SourceScreen,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new VariableRateMapReport_EventArgs();
        args.VariableRateMapReportID = VariableRateMapReportID;
        args.FarmID = FarmID;
        args.SourceScreen = SourceScreen;
        args.EventTypeVerb = crEventTypeVerb;
        VariableRateMapReport_Event(this, args);
    }

    public event EventHandler<VariableRateMapReport_EventArgs> VariableRateMapReport_Event = delegate { };

    /// <summary>
    /// The report id comes first and the observation row id second, the reverse of most
    /// report-field methods above.
    /// </summary>
    public void VRZoneReportObservation_Changed(Guid vrZoneReportID, Guid vrZoneReportObservationID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new VRZoneReportObservation_EventArgs();
        args.VRZoneReportID = vrZoneReportID;
        args.VRZoneReportObservationID = vrZoneReportObservationID;
        args.EventTypeVerb = crEventTypeVerb;
        VRZoneReportObservation_Event(this, args);
    }

    public event EventHandler<VRZoneReportObservation_EventArgs> VRZoneReportObservation_Event = delegate { };

    /// <summary>
    /// parentRowType is a string naming the kind of row parentRowID belongs to, like
    /// ConversationTag_Changed's rowType.
    /// </summary>
    public void RowSpacing_Changed(Guid rowSpacingID, Guid parentRowID, string parentRowType,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new RowSpacing_EventArgs();
        args.RowSpacingID = rowSpacingID;
        args.ParentRowID = parentRowID;
        args.ParentRowType = parentRowType;
        args.EventTypeVerb = crEventTypeVerb;
        RowSpacing_Event(this, args);
    }

    public event EventHandler<RowSpacing_EventArgs> RowSpacing_Event = delegate { };

    /// <summary>
    /// Operation id, seed rate row id, then SourceScreen, followed by the verb.
    /// </summary>
    public void FieldOperationSeedRate_Changed(Guid fieldOperationID, Guid fieldOperationSeedRateID, Guid SourceScreen, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldOperationSeedRate_EventArgs();
        args.FieldOperationID = fieldOperationID;
        args.FieldOperationSeedRateID = fieldOperationSeedRateID;
        args.SourceScreen = SourceScreen;
        args.EventTypeVerb = crEventTypeVerb;
        FieldOperationSeedRate_Event(this, args);
    }

    public event EventHandler<FieldOperationSeedRate_EventArgs> FieldOperationSeedRate_Event = delegate { };

    /// <summary>
    /// The work order counterpart of FieldOperationSeedRate_Changed, with the same parameter order.
    /// </summary>
    public void FieldWorkOrderSeedRate_Changed(Guid FieldWorkOrderID, Guid FieldWorkOrderSeedRateID, Guid SourceScreen, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldWorkOrderSeedRate_EventArgs();
        args.FieldWorkOrderID = FieldWorkOrderID;
        args.FieldWorkOrderSeedRateID = FieldWorkOrderSeedRateID;
        args.SourceScreen = SourceScreen;
        args.EventTypeVerb = crEventTypeVerb;
        FieldWorkOrderSeedRate_Event(this, args);
    }

    public event EventHandler<FieldWorkOrderSeedRate_EventArgs> FieldWorkOrderSeedRate_Event = delegate { };

    /// <summary>
    /// Sends only the unit id and the verb.
    /// </summary>
    public void SeedRateUnit_Changed(Guid seedRateUnitID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new SeedRateUnit_EventArgs();
        args.SeedRateUnitID = seedRateUnitID;
        args.EventTypeVerb = crEventTypeVerb;
        SeedRateUnit_Event(this, args);
    }

    public event EventHandler<SeedRateUnit_EventArgs> SeedRateUnit_Event = delegate { };

    /// <summary>
    /// History row id, field, then SourceScreen.
    /// </summary>
    public void FieldSoilSamplePointsHistory_Changed(Guid FieldSoilSamplePointsHistoryID, Guid FieldID, Guid SourceScreen, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldSoilSamplePointsHistory_EventArgs();
        args.FieldSoilSamplePointsHistoryID = FieldSoilSamplePointsHistoryID;
        args.FieldID = FieldID;
        args.SourceScreen = SourceScreen;
        args.EventTypeVerb = crEventTypeVerb;
        FieldSoilSamplePointsHistory_Event(this, args);

    }

    public event EventHandler<FieldSoilSamplePointsHistory_EventArgs> FieldSoilSamplePointsHistory_Event = delegate { };

    /// <summary>
    /// The parameters list FieldID before FieldWorkOrderID, while the body assigns FieldWorkOrderID
    /// first. Callers must follow the parameter list.
    /// </summary>
    public void FieldWorkOrderSoilTest_Changed(Guid FieldWorkOrderSoilTestID, Guid FieldID, Guid FieldWorkOrderID, Guid SourceScreen, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldWorkOrderSoilTest_EventArgs();
        args.FieldWorkOrderSoilTestID = FieldWorkOrderSoilTestID;
        args.FieldWorkOrderID = FieldWorkOrderID;
        args.FieldID = FieldID;
        args.SourceScreen = SourceScreen;
        args.EventTypeVerb = crEventTypeVerb;
        FieldWorkOrderSoilTest_Event(this, args);
    }

    public event EventHandler<FieldWorkOrderSoilTest_EventArgs> FieldWorkOrderSoilTest_Event = delegate { };

    /// <summary>
    /// Sends only the field area id and the verb.
    /// </summary>
    public void SoilTestFieldArea_Changed(Guid soilTestFieldAreaID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new SoilTestFieldArea_EventArgs();
        args.SoilTestFieldAreaID = soilTestFieldAreaID;
        args.EventTypeVerb = crEventTypeVerb;
        SoilTestFieldArea_Event(this, args);
    }

    public event EventHandler<SoilTestFieldArea_EventArgs> SoilTestFieldArea_Event = delegate { };

    /// <summary>
    /// The sample name row id comes first, then FieldID.
    /// </summary>
    public void SoilTestSampleName_Changed(Guid SoilTestSampleNameID, Guid FieldID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new SoilTestSampleName_EventArgs();
        args.SoilTestSampleNameID = SoilTestSampleNameID;
        args.FieldID = FieldID;
        args.EventTypeVerb = crEventTypeVerb;
        SoilTestSampleName_Event(this, args);
    }

    public event EventHandler<SoilTestSampleName_EventArgs> SoilTestSampleName_Event = delegate { };

    /// <summary>
    /// Links an operation product to the work order product it came from through
    /// FieldWorkOrderProductID, alongside HerbicideID.
    /// </summary>
    public void FieldOperationProduct_Changed(Guid FieldOperationProductID, Guid FieldOperationID, Guid HerbicideID,
        Guid FieldWorkOrderProductID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldOperationProduct_EventArgs();
        args.FieldOperationProductID = FieldOperationProductID;
        args.FieldOperationID = FieldOperationID;
        args.HerbicideID = HerbicideID;
        args.FieldWorkOrderProductID = FieldWorkOrderProductID;
        args.EventTypeVerb = crEventTypeVerb;
        FieldOperationProduct_Event(this, args);
    }

    public event EventHandler<FieldOperationProduct_EventArgs> FieldOperationProduct_Event = delegate { };

    /// <summary>
    /// The row id comes last, after the work order and herbicide ids, as in
    /// FieldWorkOrderBlend_Changed.
    /// </summary>
    public void FieldWorkOrderProduct_Changed(Guid FieldWorkOrderID, Guid HerbicideID, Guid FieldWorkOrderProductID,
        CREventTypeVerb crEventTypeVerb)
    {
        var args = new FieldWorkOrderProduct_EventArgs();
        args.FieldWorkOrderProductID = FieldWorkOrderProductID;
        args.FieldWorkOrderID = FieldWorkOrderID;
        args.HerbicideID = HerbicideID;
        args.EventTypeVerb = crEventTypeVerb;
        FieldWorkOrderProduct_Event(this, args);
    }

    public event EventHandler<FieldWorkOrderProduct_EventArgs> FieldWorkOrderProduct_Event = delegate { };

    /// <summary>
    /// Carries CompanyID alongside the mix and herbicide, so company-scoped handlers can filter
    /// without loading the mix.
    /// </summary>
    public void ProductMixProduct_Changed(Guid ProductMixProductID, Guid ProductMixID, Guid HerbicideID, Guid CompanyID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new ProductMixProduct_EventArgs();
        args.ProductMixProductID = ProductMixProductID;
        args.ProductMixID = ProductMixID;
        args.HerbicideID = HerbicideID;
        args.CompanyID = CompanyID;
        args.EventTypeVerb = crEventTypeVerb;
        ProductMixProduct_Event(this, args);
    }

    public event EventHandler<ProductMixProduct_EventArgs> ProductMixProduct_Event = delegate { };

    /// <summary>
    /// Mix id, company, crop in the parameter list. The body assigns CompanyID first, which does
    /// not change the result.
    /// </summary>
    public void ProductMix_Changed(Guid ProductMixID, Guid CompanyID, Guid CropID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new ProductMix_EventArgs();
        args.CompanyID = CompanyID;
        args.ProductMixID = ProductMixID;
        args.CropID = CropID;
        args.EventTypeVerb = crEventTypeVerb;
        ProductMix_Event(this, args);
    }

    public event EventHandler<ProductMix_EventArgs> ProductMix_Event = delegate { };

    /// <summary>
    /// Same shape as BayMapReportField_Changed, for swath map reports.
    /// </summary>
    public void SwatMapReportField_Changed(Guid SwatMapReportFieldID, Guid SwatMapReportID, Guid SwatMapID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new SwatMapReportField_EventArgs();
        args.SwatMapReportFieldID = SwatMapReportFieldID;
        args.SwatMapReportID = SwatMapReportID;
        args.SwatMapID = SwatMapID;
        args.EventTypeVerb = crEventTypeVerb;
        SwatMapReportField_Event(this, args);
    }

    public event EventHandler<SwatMapReportField_EventArgs> SwatMapReportField_Event = delegate { };

    /// <summary>
    /// The report id is paired with its FarmID.
    /// </summary>
    public void SwatMapReport_Changed(Guid SwatMapReportID, Guid FarmID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new SwatMapReport_EventArgs();
        args.SwatMapReportID = SwatMapReportID;
        args.FarmID = FarmID;
        args.EventTypeVerb = crEventTypeVerb;
        SwatMapReport_Event(this, args);
    }

    public event EventHandler<SwatMapReport_EventArgs> SwatMapReport_Event = delegate { };

    /// <summary>
    /// The map id is paired with its FieldID, like BayMap_Changed.
    /// </summary>
    public void SwatMap_Changed(Guid SwatMapID, Guid FieldID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new SwatMap_EventArgs();
        args.SwatMapID = SwatMapID;
        args.FieldID = FieldID;
        args.EventTypeVerb = crEventTypeVerb;
        SwatMap_Event(this, args);
    }

    public event EventHandler<SwatMap_EventArgs> SwatMap_Event = delegate { };

    /// <summary>
    /// parentObjectType is a string copied as given. Unlike RowSpacing_Changed, this method also
    /// carries a SourceScreen.
    /// </summary>
    public void TaggedPoint_Changed(Guid taggedPointID, Guid parentObjectID, string parentObjectType, Guid sourceScreen, CREventTypeVerb crEventTypeVerb)
    {
        var args = new TaggedPoint_EventArgs();
        args.TaggedPointID = taggedPointID;
        args.ParentObjectID = parentObjectID;
        args.ParentObjectType = parentObjectType;
        args.EventTypeVerb = crEventTypeVerb;
        args.SourceScreen = sourceScreen;
        TaggedPoint_Event(this, args);

    }

    public event EventHandler<TaggedPoint_EventArgs> TaggedPoint_Event = delegate { };

    /// <summary>
    /// Sends only the field area id and the verb.
    /// </summary>
    public void TissueTestFieldArea_Changed(Guid tissueTestFieldAreaID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new TissueTestFieldArea_EventArgs();
        args.TissueTestFieldAreaID = tissueTestFieldAreaID;
        args.EventTypeVerb = crEventTypeVerb;
        TissueTestFieldArea_Event(this, args);
    }

    public event EventHandler<TissueTestFieldArea_EventArgs> TissueTestFieldArea_Event = delegate { };

    /// <summary>
    /// The sample name row id comes first, then FieldID.
    /// </summary>
    public void TissueTestSampleName_Changed(Guid TissueTestSampleNameID, Guid FieldID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new TissueTestSampleName_EventArgs();
        args.TissueTestSampleNameID = TissueTestSampleNameID;
        args.FieldID = FieldID;
        args.EventTypeVerb = crEventTypeVerb;
        TissueTestSampleName_Event(this, args);
    }

    public event EventHandler<TissueTestSampleName_EventArgs> TissueTestSampleName_Event = delegate { };

    /// <summary>
    /// The method name has no underscore before Changed, unlike the others, but it raises
    /// CompanyVRCropType_Event in the usual way.
    /// </summary>
    public void CompanyVRCropTypeChanged(Guid CompanyVRCropTypeID, Guid CompanyID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CompanyVRCropType_EventArgs();
        args.CompanyVRCropTypeID = CompanyVRCropTypeID;
        args.CompanyID = CompanyID;
        args.EventTypeVerb = crEventTypeVerb;
        CompanyVRCropType_Event(this, args);

    }

    public event EventHandler<CompanyVRCropType_EventArgs> CompanyVRCropType_Event = delegate { };

    /// <summary>
    /// FarmID comes first, before the rate limit row id.
    /// </summary>
    public void FarmFertilizerRateLimit_Changed(Guid FarmID, Guid FarmFertilizerRateLimitID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FarmFertilizerRateLimit_EventArgs();
        args.FarmID = FarmID;
        args.FarmFertilizerRateLimitID = FarmFertilizerRateLimitID;
        args.EventTypeVerb = crEventTypeVerb;
        FarmFertilizerRateLimit_Event(this, args);
    }

    public event EventHandler<FarmFertilizerRateLimit_EventArgs> FarmFertilizerRateLimit_Event = delegate { };

    /// <summary>
    /// FarmID comes first, before the seeding rate row id.
    /// </summary>
    public void FarmSeedingRate_Changed(Guid FarmID, Guid FarmSeedingRateID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new FarmSeedingRate_EventArgs();
        args.FarmID = FarmID;
        args.FarmSeedingRateID = FarmSeedingRateID;
        args.EventTypeVerb = crEventTypeVerb;
        FarmSeedingRate_Event(this, args);

    }

    public event EventHandler<FarmSeedingRate_EventArgs> FarmSeedingRate_Event = delegate { };

    /// <summary>
    /// The row id is paired with its CompanyID.
    /// </summary>
    public void LandFormMod_Changed(Guid LandFormModID, Guid CompanyID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new LandFormMod_EventArgs();
        args.LandFormModID = LandFormModID;
        args.CompanyID = CompanyID;
        args.EventTypeVerb = crEventTypeVerb;
        LandFormMod_Event(this, args);
    }

    public event EventHandler<LandFormMod_EventArgs> LandFormMod_Event = delegate { };

    /// <summary>
    /// The export row id comes first and its prescription id second.
    /// </summary>
    public void VariableRatePrescriptionExport_Changed(Guid VariableRatePrescriptionExportID, Guid VariableRatePrescriptionID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new VariableRatePrescriptionExport_EventArgs();
        args.VariableRatePrescriptionExportID = VariableRatePrescriptionExportID;
        args.VariableRatePrescriptionID = VariableRatePrescriptionID;
        args.EventTypeVerb = crEventTypeVerb;
        VariableRatePrescriptionExport_Event(this, args);
    }

    public event EventHandler<VariableRatePrescriptionExport_EventArgs> VariableRatePrescriptionExport_Event = delegate { };

    /// <summary>
    /// The verb comes before sourceScreen in this signature, as in FieldRegion_Changed. Positional
    /// callers must put the verb fifth and SourceScreen last.
    /// </summary>
    public void VariableRatePrescription_Changed(Guid variableRatePrescriptionID, Guid fieldID, Guid cropPlantingID,
        Guid fieldWorkOrderID, CREventTypeVerb crEventTypeVerb, Guid sourceScreen)
    {
        var args = new VariableRatePrescription_EventArgs();
        args.VariableRatePrescriptionID = variableRatePrescriptionID;
        args.FieldID = fieldID;
        args.CropPlantingID = cropPlantingID;
        args.FieldWorkOrderID = fieldWorkOrderID;
        args.EventTypeVerb = crEventTypeVerb;
        args.SourceScreen = sourceScreen;
        VariableRatePrescription_Event(this, args);
    }

    public event EventHandler<VariableRatePrescription_EventArgs> VariableRatePrescription_Event = delegate { };

    /// <summary>
    /// Sends only the yield default id and the verb.
    /// </summary>
    public void VariableRateYieldDefault_Changed(Guid VariableRateYieldDefaultID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new VariableRateYieldDefault_EventArgs();
        args.VariableRateYieldDefaultID = VariableRateYieldDefaultID;
        args.EventTypeVerb = crEventTypeVerb;
        VariableRateYieldDefault_Event(this, args);

    }

    public event EventHandler<VariableRateYieldDefault_EventArgs> VariableRateYieldDefault_Event = delegate { };

    /// <summary>
    /// The batch id is paired with its FarmID.
    /// </summary>
    public void VRCalcBatch_Changed(Guid VRCalcBatchID, Guid FarmID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new VRCalcBatch_EventArgs();
        args.VRCalcBatchID = VRCalcBatchID;
        args.FarmID = FarmID;
        args.EventTypeVerb = crEventTypeVerb;
        VRCalcBatch_Event(this, args);
    }

    public event EventHandler<VRCalcBatch_EventArgs> VRCalcBatch_Event = delegate { };

    /// <summary>
    /// FieldID comes first, then the observation id, as in the other field observation methods.
    /// </summary>
    public void VRZoneObservation_Changed(Guid FieldID, Guid vrZoneObservationID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new VRZoneObservation_EventArgs();
        args.FieldID = FieldID;
        args.VRZoneObservationID = vrZoneObservationID;
        args.EventTypeVerb = crEventTypeVerb;
        VRZoneObservation_Event(this, args);        
    }

    public event EventHandler<VRZoneObservation_EventArgs> VRZoneObservation_Event = delegate { };

    /// <summary>
    /// The weed catalog notifications from here to Weed_Changed each send only one id and the verb.
    /// </summary>
    public void WeedDistribution_Changed(Guid weedDistributionID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new WeedDistribution_EventArgs();
        args.WeedDistributionID = weedDistributionID;
        args.EventTypeVerb = crEventTypeVerb;
        WeedDistribution_Event(this, args);
    }

    public event EventHandler<WeedDistribution_EventArgs> WeedDistribution_Event = delegate { };

    /// <summary>
    /// Sends only the severity id and the verb.
    /// </summary>
    public void WeedSeverity_Changed(Guid weedSeverityID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new WeedSeverity_EventArgs();
        args.WeedSeverityID = weedSeverityID;
        args.EventTypeVerb = crEventTypeVerb;
        WeedSeverity_Event(this, args);
    }

    public event EventHandler<WeedSeverity_EventArgs> WeedSeverity_Event = delegate { };

    /// <summary>
    /// Sends only the stage id and the verb.
    /// </summary>
    public void WeedStage_Changed(Guid weedStageID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new WeedStage_EventArgs();
        args.WeedStageID = weedStageID;
        args.EventTypeVerb = crEventTypeVerb;
        WeedStage_Event(this, args);
    }

    public event EventHandler<WeedStage_EventArgs> WeedStage_Event = delegate { };

    /// <summary>
    /// Sends only the type id and the verb.
    /// </summary>
    public void WeedType_Changed(Guid weedTypeID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new WeedType_EventArgs();
        args.WeedTypeID = weedTypeID;
        args.EventTypeVerb = crEventTypeVerb;
        WeedType_Event(this, args);
    }

    public event EventHandler<WeedType_EventArgs> WeedType_Event = delegate { };

    /// <summary>
    /// Weed rows themselves carry only their id. Observations of weeds raise WeedObservation_Event
    /// instead.
    /// </summary>
    public void Weed_Changed(Guid weedID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new Weed_EventArgs();
        args.WeedID = weedID;
        args.EventTypeVerb = crEventTypeVerb;
        Weed_Event(this, args);

    }

    public event EventHandler<Weed_EventArgs> Weed_Event = delegate { };

    /// <summary>
    /// FieldID comes first, followed by the image's id.
    /// </summary>
    public void CropPlantingSummaryImage_Changed(Guid FieldID, Guid plantStandObservationID, CREventTypeVerb crEventTypeVerb)
    {
        var args = new CropPlantingSummaryImage_EventArgs();
        args.FieldID = FieldID;
        args.CropPlantingSummaryImageID = plantStandObservationID;
        args.EventTypeVerb = crEventTypeVerb;
        CropPlantingSummaryImage_Event(this, args);
    }

    public event EventHandler<CropPlantingSummaryImage_EventArgs> CropPlantingSummaryImage_Event = delegate { };

    public void FarmSummaryImage_Changed(System.Guid farmId, System.Guid farmSummaryImageId,
        CREventTypeVerb crEventTypeVerb)
    {
        // The properties here are spelled FarmId and FarmSummaryImageId with a lowercase d, so
        // handlers must use those exact names.
        var args = new FarmSummaryImage_EventArgs
        {
            FarmId = farmId, FarmSummaryImageId = farmSummaryImageId, EventTypeVerb = crEventTypeVerb
        };
        FarmSummaryImage_Event(this, args);
    }

    public event EventHandler<FarmSummaryImage_EventArgs> FarmSummaryImage_Event = delegate { };

    /// <summary>
    /// The only notification with neither an id nor a verb. The syncState string is forwarded as
    /// given, so null or an empty string reaches handlers unchanged.
    /// </summary>
    public void SyncState_Changed(string syncState)
    {
        var args = new Sync_EventArgs
        {
            SyncState = syncState
        };
        Sync_Event(this, args);
    }

    /// <summary>
    /// Like every other event here, it starts with an empty delegate, so SyncState_Changed can
    /// raise it before anything has subscribed.
    /// </summary>
    public event EventHandler<Sync_EventArgs> Sync_Event = delegate { };
}
