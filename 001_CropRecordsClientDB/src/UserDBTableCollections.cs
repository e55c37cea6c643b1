/*
 * Lists the user database tables by name and splits them into two groups by each entry's
 * GeneralInformation flag.
 */
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsClientDB
{
    /// <summary>
    /// All members are static, so callers read the table lists without making an instance.
    /// </summary>
    public class UserDBTableCollections
    {
        /// <summary>
        /// Builds a new list on every call. Each caller therefore gets its own list objects and can
        /// change them without affecting other callers.
        /// </summary>
        private static List<UserDBTable> AllTables()
        {
            // The order of entries here is the order callers receive, because the filters below
            // keep it. To add a table, add one entry; it then shows up in exactly one of the two
            // filtered lists, depending on its GeneralInformation flag. Some entries pass true as
            // a second constructor argument and others omit it; the filters look only at
            // GeneralInformation, as UserDBTable sets it.
            return new List<UserDBTable>()
            {
                new UserDBTable("farms"),
                new UserDBTable("crops", true),
                new UserDBTable("cropvarieties", true),
                new UserDBTable("herbiciderates", true),
                new UserDBTable("herbiciderateunits", true),
                new UserDBTable("herbicides", true),
                new UserDBTable("cropplantings"),
                new UserDBTable("cropplantingvarieties"),
                new UserDBTable("fields"),

                new UserDBTable("contacts"),
                new UserDBTable("farmcontacts"),
                new UserDBTable("crophealths", true),
                new UserDBTable("sprayworkorders"),
                new UserDBTable("fieldworkorderproducts"),
                new UserDBTable("sprayapplications"),
                new UserDBTable("fieldoperationproducts"),
                new UserDBTable("sprayreports"),
                new UserDBTable("sprayreportworkorders"),
                new UserDBTable("sprayworkordertasks"),

                new UserDBTable("sprayworkorderoperations"),
                new UserDBTable("farmfieldsettings"),
                new UserDBTable("fieldmaps"),
                new UserDBTable("fieldowners"),

               
                new UserDBTable("filereferences"),
                new UserDBTable("notes"),
                new UserDBTable("notefiles"),
                new UserDBTable("adjacentcroptypes", true),
                new UserDBTable("cropinsects", true),
                new UserDBTable("cropinsectseveritys", true),
                new UserDBTable("cropdiseases", true),
                new UserDBTable("cropdiseaseseverities", true),
                new UserDBTable("cropgroups", true),
                new UserDBTable("plantgroups", true),
                new UserDBTable("weeds", true),
                new UserDBTable("weedtypes", true),
                new UserDBTable("weedstages", true),
                new UserDBTable("weeddistributions", true),
                new UserDBTable("weedseverities", true),
                new UserDBTable("cropstages", true),
                new UserDBTable("overallratings", true),
                new UserDBTable("weedobservations"),
                new UserDBTable("weedobservationdetails"),
                new UserDBTable("insectobservationdetails"),
                new UserDBTable("crophealthobservationdetails"),
                new UserDBTable("diseaseobservationdetails"),
                new UserDBTable("weedobservationcropstages"),
                new UserDBTable("cropdevelopmentstages"),
                new UserDBTable("notetypes", true),
                new UserDBTable("soiltests"),
                new UserDBTable("soiltestsamplenames"),
                new UserDBTable("gpslocations"),
                new UserDBTable("farmcontactnotifications"),
                new UserDBTable("herbicidegroups", true),
                new UserDBTable("farmmaps"),
                new UserDBTable("tissuetests"),
                new UserDBTable("tissuetestsamplenames"),
                new UserDBTable("tissuetestfieldareas"),
                new UserDBTable("soiltestfieldareas"),
                new UserDBTable("fieldscoutingreports"),
                new UserDBTable("fieldscoutingreportfields"),


                new UserDBTable("companies"),
                new UserDBTable("companycontactroles"),
                new UserDBTable("companyfarmpermissions"),
                new UserDBTable("fieldworkorders"),
                new UserDBTable("fieldworkorderseedrates"),
                new UserDBTable("fieldoperations"),
                new UserDBTable("fieldoperationseedrates"),

                new UserDBTable("fieldoperationfieldworks"),
                new UserDBTable("fieldworkorderfieldworks"),
                new UserDBTable("harvestoperations"),
                new UserDBTable("harvestworkorders"),
                new UserDBTable("blends"),
                new UserDBTable("fertilizers", true),
                new UserDBTable("equipment"),
                new UserDBTable("companyequipment"),
                new UserDBTable("farmequipment"),
                new UserDBTable("equipmenttypes"),
                new UserDBTable("equipmentmachinecontrollers"),
                new UserDBTable("variablerateprescriptions"),
                new UserDBTable("fieldoperationfertilizers"),
                new UserDBTable("fieldoperationblends"),
                new UserDBTable("fieldworkorderfertilizers"),
                new UserDBTable("fieldworkorderblends"),
                new UserDBTable("fertilityplans"),
                new UserDBTable("fertilityplanfields"),
                new UserDBTable("fertilityplanblends"),
                new UserDBTable("fertilityplanfieldworkorders"),
                new UserDBTable("fertilityplanreportpdfs"),
                new UserDBTable("adjacentcropreportpdfs"),
                new UserDBTable("adjacentcropreportfiles"),
                new UserDBTable("adjacentcropreports"),
                new UserDBTable("fieldhistoryreportpdfs"),
                new UserDBTable("fieldhistoryreportfiles"),
                new UserDBTable("fieldhistoryreports"),
                new UserDBTable("fieldhistoryreportfields"),
                new UserDBTable("productprices"),
                new UserDBTable("cropreports"),
                new UserDBTable("cropreportfields"),
                new UserDBTable("cropreportfiles"),
                new UserDBTable("cropreportpdfs"),
                new UserDBTable("generalfarmreports"),
                new UserDBTable("generalfarmreportfiles"),
                new UserDBTable("generalfarmreportpdfs"),
                new UserDBTable("variableratemapreports"),
                new UserDBTable("variableratemapreportprescriptions"),
                new UserDBTable("variableratemapreportfiles"),
                new UserDBTable("variableratemapreportpdfs"),
                new UserDBTable("addresses"),
                new UserDBTable("companyaddresses"),
                new UserDBTable("machinecontrollertypes",true),
                new UserDBTable("variableratelayerdefaults"),
                new UserDBTable("variablerateyielddefaults"),
                new UserDBTable("equipmentvariablerateprescriptions"),
                new UserDBTable("harvestworkorderfarmequipment"),
                new UserDBTable("surfactants",true),
                new UserDBTable("tissuetestreports"),
                new UserDBTable("tissuetestreporttissuetests"),
                new UserDBTable("tissuetestreportpdfs"),
                new UserDBTable("soiltestreports"),
                new UserDBTable("soiltestreportsoilfields"),
                new UserDBTable("soiltestreportpdfs"),
                new UserDBTable("variableratesummaryreports"),
                new UserDBTable("variableratesummaryreportfields"),
                new UserDBTable("userdata"),
                new UserDBTable("farmsubscribers"),
                new UserDBTable("cropplantingyields"),
                new UserDBTable("pricelists"),
                new UserDBTable("pricelistpermissions"),
                new UserDBTable("companycrophealths"),
                new UserDBTable("fieldvrdefaults"),
                new UserDBTable("zoneconfigs",true),
                new UserDBTable("cropvarietyzoneconfigs",true),
                new UserDBTable("cropzoneconfigs",true),
                new UserDBTable("weedzoneconfigs",true),
                new UserDBTable("herbicidezoneconfigs",true),
                new UserDBTable("equipmentmanufacturers",true),
                new UserDBTable("partcategories",true),
                new UserDBTable("equipmentmaintenance"),
                new UserDBTable("insecticidegroups",true),
                new UserDBTable("airdrilltemplates",true),
                new UserDBTable("aidrilltemplatedrillwidths",true),
                new UserDBTable("airdrilltemplaterowspacings",true),
                new UserDBTable("airdrilltypes",true),
                new UserDBTable("airdrillopenertypes",true),
                new UserDBTable("aridrillopenerwidths",true),
                new UserDBTable("airdrillpackertypes",true),
                new UserDBTable("airdrillfertplacements",true),
                new UserDBTable("aircarttemplates",true),
                new UserDBTable("aircarttemplatemachinecontrollers",true),
                new UserDBTable("aircarttemplatetankconfigurations",true),
                new UserDBTable("fertilizingunittempltes",true),
                new UserDBTable("fertilizingunitteplatemachinecontrollers",true),
                new UserDBTable("fertilizingunittemplatefertilizermeters",true),
                new UserDBTable("fertilizermeters",true),
                new UserDBTable("fertilizermetertypes",true),
                new UserDBTable("fertilizerapplicatortypes",true),
                new UserDBTable("airdrills"),
                new UserDBTable("airdrillconfigs"),
                new UserDBTable("aircarts"),
                new UserDBTable("aircartmachinecontrollers"),
                new UserDBTable("aircarttankconfigurations"),
                new UserDBTable("fertilizingunits"),
                new UserDBTable("fertilizingunitconfigs"),
                new UserDBTable("farmseedratecalcs"),
                new UserDBTable("plantstandobservations"),
                new UserDBTable("plantstandreports"),
                new UserDBTable("plantstandreportobservations"),
                new UserDBTable("swatmapreports"),
                new UserDBTable("swatmapreportfields"),
                new UserDBTable("swatmaps"),
                new UserDBTable("baymapreports"),
                new UserDBTable("baymapreportfields"),
                new UserDBTable("baymaps"),
                new UserDBTable("landformmods"),
                new UserDBTable("vrcalcs"),
                new UserDBTable("vrcalcbatches"),
                new UserDBTable("variablerateprescriptionexports"),
                new UserDBTable("productmixes"),
                new UserDBTable("productmixproducts"),
                new UserDBTable("inoculants",true),
                new UserDBTable("conversations"),
                new UserDBTable("conversationposts"),
                new UserDBTable("conversationtags"),
                new UserDBTable("conversationusers"),
                new UserDBTable("conversationshares"),
                new UserDBTable("messagingsettings"),
                new UserDBTable("companycropsettings"),
                new UserDBTable("fieldworkordersoiltests"),
                new UserDBTable("fieldsoilsamplepointshistories"),
                new UserDBTable("fieldsoilsamplinghistories"),
                new UserDBTable("companyfarmresponsibilities"),
                new UserDBTable("companysoilsamplepackages"),
                new UserDBTable("companyfarmsoilsamplingnotes"),
                new UserDBTable("companygrowergroups"),
                new UserDBTable("companygrowergroupgrowers"),
                new UserDBTable("companyfarmrxandreportsnotes"),
                new UserDBTable("companyfarmrxoperations"),
                new UserDBTable("companyfarmresponsibilitynotes"),
                new UserDBTable("companyvrlegends"),
                new UserDBTable("companysalesregions"),
                new UserDBTable("companysalesregioncontacts"),
                new UserDBTable("companyfarmmappingnotes"),
                new UserDBTable("taggedpoints"),
                new UserDBTable("storagelocations"),
                new UserDBTable("farmstoragelocations"),
                new UserDBTable("companystoragelocations"),
                new UserDBTable("multiplekmzexportsettings"),
                new UserDBTable("croprecordsprices",true),

                new UserDBTable("pricelistdiscounts"),
                new UserDBTable("companyfarmsettings"),
                new UserDBTable("companyfarmrxoperationfielddetails"),
                new UserDBTable("companyfarmswatmapsnotes"),
                new UserDBTable("companyinvoices"),
                new UserDBTable("seasonalcharges"),

                new UserDBTable("fieldsoilproperties"),
                new UserDBTable("fieldlandlocations"),
                new UserDBTable("fieldhyrdologies"),
                new UserDBTable("cropplantinghyrdologies"),
                new UserDBTable("fieldoperationmappingdata"),
                new UserDBTable("fieldworkorderroles"),
                new UserDBTable("companymapsettings"),
                new UserDBTable("fieldoperationswatmapsdata"),
                new UserDBTable("companydefaultmapbuilders"),
                new UserDBTable("fieldoperationgroundtruthdata"),

                new UserDBTable("cropplantingsummaryimage"),

                new  UserDBTable("cropplantingzoneyield")

            };
        }

        /// <summary>
        /// Returns the entries whose GeneralInformation is true, in declaration order. It is
        /// internal, so only code in this assembly can call it.
        /// </summary>
        internal static List<UserDBTable> GeneralInformationTables()
        {
            // Calls AllTables again, so this list shares no list object with
            // NonGeneralInformationTables.
            return AllTables().Where(t => t.GeneralInformation).ToList();
        }

        /// <summary>
        /// The counterpart of GeneralInformationTables. Because its predicate is the exact
        /// negation, the two results together hold every entry of AllTables, each exactly once.
        /// </summary>
        internal static List<UserDBTable> NonGeneralInformationTables()
        {
            // Where keeps source order: an entry declared before another in AllTables also comes
            // before it here.
            return AllTables().Where(t => !t.GeneralInformation).ToList();
        }
    }
}
