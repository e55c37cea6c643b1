/*
 * Defines a fixed set of named sub-screen values for the crop planting view, in the type-safe enum
 * style. The constructor is private, so only the static readonly instances below exist. Because
 * Equals is not overridden, two values compare equal only when they are the same instance.
 * ToString returns the text given to each instance, and in a few cases that text differs from the
 * field name.
 */
namespace DalbeZo.Views
{
    public sealed class CropPlanting_View_SubScreenType
    {
        /// <summary>
        /// Set once in the constructor and returned as is by ToString.
        /// </summary>
        private readonly string name;

        /// <summary>
        /// Private, so no code outside this class can make new values; the set is fixed when the
        /// type is initialised.
        /// </summary>
        private CropPlanting_View_SubScreenType(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Returns the text passed to the constructor, not the field name; code that matches on
        /// this text must use the text in quotes below.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// None and Undefined are separate instances, so a check against one does not match the
        /// other.
        /// </summary>
        public static readonly CropPlanting_View_SubScreenType None = new CropPlanting_View_SubScreenType("None");
        public static readonly CropPlanting_View_SubScreenType Undefined = new CropPlanting_View_SubScreenType("Undefined");
        /// <summary>
        /// The text of each instance in this group matches its field name.
        /// </summary>
        public static readonly CropPlanting_View_SubScreenType CurrentCrop = new CropPlanting_View_SubScreenType("CurrentCrop");
        public static readonly CropPlanting_View_SubScreenType EditCrop = new CropPlanting_View_SubScreenType("EditCrop");

        /// <summary>
        /// Field-level screens; each ToString matches its field name.
        /// </summary>
        public static readonly CropPlanting_View_SubScreenType FieldNotes = new CropPlanting_View_SubScreenType("FieldNotes");
        public static readonly CropPlanting_View_SubScreenType FieldOverview = new CropPlanting_View_SubScreenType("FieldOverview");
        public static readonly CropPlanting_View_SubScreenType FieldVRDefaults = new CropPlanting_View_SubScreenType("FieldVRDefaults");

        public static readonly CropPlanting_View_SubScreenType FieldHistory = new CropPlanting_View_SubScreenType("FieldHistory");
        public static readonly CropPlanting_View_SubScreenType CropHistory = new CropPlanting_View_SubScreenType("CropHistory");

        /// <summary>
        /// Seeding-related values: new and edit variants for work orders and operations, plus a
        /// menu variant and the Seeding screen itself.
        /// </summary>
        public static readonly CropPlanting_View_SubScreenType NewSeedWorkOrder = new CropPlanting_View_SubScreenType("NewSeedWorkOrder");
        public static readonly CropPlanting_View_SubScreenType NewSeedOperation = new CropPlanting_View_SubScreenType("NewSeedOperation");

        public static readonly CropPlanting_View_SubScreenType NewSeedOperationMenu = new CropPlanting_View_SubScreenType("NewSeedOperationMenu");

        public static readonly CropPlanting_View_SubScreenType Seeding = new CropPlanting_View_SubScreenType("Seeding");

        public static readonly CropPlanting_View_SubScreenType EditSeedOperation = new CropPlanting_View_SubScreenType("EditSeedOperation");
        public static readonly CropPlanting_View_SubScreenType EditSeedWorkOrder = new CropPlanting_View_SubScreenType("EditSeedWorkOrder");

        /// <summary>
        /// Field-work values follow the same new, edit and menu pattern, split between operation
        /// and work-order forms.
        /// </summary>
        public static readonly CropPlanting_View_SubScreenType FieldOperationFieldWorks = new CropPlanting_View_SubScreenType("FieldOperationFieldWorks");

        public static readonly CropPlanting_View_SubScreenType EditFieldOperationFieldWork = new CropPlanting_View_SubScreenType("EditFieldOperationFieldWork");
        public static readonly CropPlanting_View_SubScreenType EditFieldWorkOrderFieldWork = new CropPlanting_View_SubScreenType("EditFieldWorkOrderFieldWork");

        public static readonly CropPlanting_View_SubScreenType NewFieldWorkOrderFieldWork = new CropPlanting_View_SubScreenType("NewFieldWorkOrderFieldWork");
        public static readonly CropPlanting_View_SubScreenType NewFieldOperationFieldWork = new CropPlanting_View_SubScreenType("NewFieldOperationFieldWork");

        public static readonly CropPlanting_View_SubScreenType NewFieldOperationFieldWorkMenu = new CropPlanting_View_SubScreenType("NewFieldOperationFieldWorkMenu");

        /// <summary>
        /// Harvesting values follow the same pattern; the harvest group has no separate
        /// new-operation menu beyond NewHarvestOperationMenu.
        /// </summary>
        public static readonly CropPlanting_View_SubScreenType Harvesting = new CropPlanting_View_SubScreenType("Harvesting");

        public static readonly CropPlanting_View_SubScreenType NewHarvestWorkOrder = new CropPlanting_View_SubScreenType("NewHarvestWorkOrder");

        public static readonly CropPlanting_View_SubScreenType EditHarvestWorkOrder = new CropPlanting_View_SubScreenType("EditHarvestWorkOrder");

        public static readonly CropPlanting_View_SubScreenType EditHarvestOperation = new CropPlanting_View_SubScreenType("EditHarvestOperation");
        public static readonly CropPlanting_View_SubScreenType NewHarvestOperation = new CropPlanting_View_SubScreenType("NewHarvestOperation");

        public static readonly CropPlanting_View_SubScreenType NewHarvestOperationMenu = new CropPlanting_View_SubScreenType("NewHarvestOperationMenu");

        /// <summary>
        /// Spraying values; SprayingFast is a separate instance from Spraying, so code that handles
        /// one must handle the other on its own.
        /// </summary>
        public static readonly CropPlanting_View_SubScreenType Spraying = new CropPlanting_View_SubScreenType("Spraying");

        public static readonly CropPlanting_View_SubScreenType NewSprayWorkOrder = new CropPlanting_View_SubScreenType("NewSprayWorkOrder");
        public static readonly CropPlanting_View_SubScreenType NewSprayApplication = new CropPlanting_View_SubScreenType("NewSprayApplication");

        public static readonly CropPlanting_View_SubScreenType NewSprayApplicationMenu = new CropPlanting_View_SubScreenType("NewSprayApplicationMenu");

        public static readonly CropPlanting_View_SubScreenType EditSprayWorkOrder = new CropPlanting_View_SubScreenType("EditSprayWorkOrder");
        public static readonly CropPlanting_View_SubScreenType EditSprayApplication = new CropPlanting_View_SubScreenType("EditSprayApplication");

        public static readonly CropPlanting_View_SubScreenType SprayingFast = new CropPlanting_View_SubScreenType("SprayingFast");

        /// <summary>
        /// Fertilizing values follow the same new, edit and menu pattern as spraying.
        /// </summary>
        public static readonly CropPlanting_View_SubScreenType Fertilizing = new CropPlanting_View_SubScreenType("Fertilizing");

        public static readonly CropPlanting_View_SubScreenType NewFertilizerWorkOrder = new CropPlanting_View_SubScreenType("NewFertilizerWorkOrder");
        public static readonly CropPlanting_View_SubScreenType NewFertilizerApplication = new CropPlanting_View_SubScreenType("NewFertilizerApplication");

        public static readonly CropPlanting_View_SubScreenType NewFertilizerApplicationMenu = new CropPlanting_View_SubScreenType("NewFertilizerApplicationMenu");

        public static readonly CropPlanting_View_SubScreenType EditFertilizerWorkOrder = new CropPlanting_View_SubScreenType("EditFertilizerWorkOrder");
        public static readonly CropPlanting_View_SubScreenType EditFertilizerApplication = new CropPlanting_View_SubScreenType("EditFertilizerApplication");

        /// <summary>
        /// Three separate variable-rate editor values, each with text equal to its field name.
        /// </summary>
        public static readonly CropPlanting_View_SubScreenType VariableRateEditor = new CropPlanting_View_SubScreenType("VariableRateEditor");
        public static readonly CropPlanting_View_SubScreenType VariableRatePrescriptionsEditor = new CropPlanting_View_SubScreenType("VariableRatePrescriptionsEditor");
        public static readonly CropPlanting_View_SubScreenType VariableRateMapReportEditor = new CropPlanting_View_SubScreenType("VariableRateMapReportEditor");

        public static readonly CropPlanting_View_SubScreenType Scouting = new CropPlanting_View_SubScreenType("Scouting");

        public static readonly CropPlanting_View_SubScreenType NewScoutingWorkOrder = new CropPlanting_View_SubScreenType("NewScoutingWorkOrder");
        /// <summary>
        /// ToString of NewScoutingOperation returns "NewScoutingApplication", so matching by text
        /// needs that spelling.
        /// </summary>
        public static readonly CropPlanting_View_SubScreenType NewScoutingOperation = new CropPlanting_View_SubScreenType("NewScoutingApplication");

        public static readonly CropPlanting_View_SubScreenType EditScoutingWorkOrder = new CropPlanting_View_SubScreenType("EditScoutingWorkOrder");
        public static readonly CropPlanting_View_SubScreenType EditScoutingOperation = new CropPlanting_View_SubScreenType("EditScoutingOperation");

        /// <summary>
        /// These observation values drop the "View" suffix in their text; for example
        /// WeedObservationsView.ToString() gives "WeedObservations".
        /// </summary>
        public static readonly CropPlanting_View_SubScreenType WeedObservationsView = new CropPlanting_View_SubScreenType("WeedObservations");
        public static readonly CropPlanting_View_SubScreenType PlantStandObservationsView = new CropPlanting_View_SubScreenType("PlantStandObservations");
        public static readonly CropPlanting_View_SubScreenType VRZoneObservationsView = new CropPlanting_View_SubScreenType("VRZoneObservations");
        /// <summary>
        /// SwatMapsView's text is "SwatMapViews", which differs from the field name in more than
        /// the suffix.
        /// </summary>
        public static readonly CropPlanting_View_SubScreenType SwatMapsView = new CropPlanting_View_SubScreenType("SwatMapViews");

        /// <summary>
        /// The text here also omits the "View" suffix: "FieldFileSyncFiles".
        /// </summary>
        public static readonly CropPlanting_View_SubScreenType FieldFileSyncFilesView = new CropPlanting_View_SubScreenType("FieldFileSyncFiles");
    }
}
