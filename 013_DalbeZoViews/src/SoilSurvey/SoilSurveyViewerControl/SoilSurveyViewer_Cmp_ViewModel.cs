/*
 * Turns one soil survey component record into properties ready for display. The constructor copies
 * the component's own codes and then the fields of its soil name record. For many codes it also
 * stores a _Formatted text, taken from the EntryClass of the matching entry in a shared soil
 * survey chart. It derives VRZone from two of those formatted values. It also wraps each layer of
 * the soil name in a layer view model held in SoilLayers, which Dispose clears.
 */
using System;
using System.ComponentModel;
using DalbeZo.Views.SoilSurvey.SoilSurveyViewerControl;
using CropRecordsPCL.Sync;
using CropRecordsWPF;

namespace DalbeZo.Views.SoilSurvey.SoilSurveyViewerControl
{
    public class SoilSurveyViewer_Cmp_ViewModel : ViewModelBase
    {
        private int polyID = 0;
        public String PolyID
        {
            get { return polyID.ToString(); }
        }

        /// <summary>
        /// Raw values are copied from the component or its soil name. Where a _Formatted partner
        /// exists, it holds the chart's EntryClass text for that raw code, not a reformatting of
        /// the raw string.
        /// </summary>
        public short CMP { set; get; } = 0;
        public short Percent { set; get; } = 0;
        public String Slope { set; get; } = "";
        public String Slope_Formatted { set; get; } = "";
        public String Stone { set; get; } = "";
        public String Stone_Formatted { set; get; } = "";
        public String LOCSF { set; get; } = "";
        public String Province { set; get; } = "";
        public String SoilCode { set; get; } = "";
        public String Modifier { set; get; } = "";
        public String Profile { set; get; } = "";
        public String SoilID { set; get; } = "";

        public String CMPID { set; get; } = "";
        public String SoilName { set; get; } = "";

        public String SoilName_Formatted { set; get; } = "";
        public String Kind { set; get; } = "";
        public String WaterTBL { set; get; } = "";
        public String WaterTBL_Formatted { set; get; } = "";

        public String RootRestri { set; get; } = "";
        public String RootRestri_Formatted { set; get; } = "";
        public String RestrType { set; get; } = "";
        public String RestrType_Formatted { set; get; } = "";

        public String Drainage { set; get; } = "";
        public String Drainage_Formatted { set; get; } = "";
        public String PMTex1 { set; get; } = "";
        public String PMTex1_Formatted { set; get; } = "";
        public String PMTex2 { set; get; } = "";
        public String PMTex2_Formatted { set; get; } = "";
        public String PMTex3 { set; get; } = "";
        public String PMChem1 { set; get; } = "";
        public String PMChem1_Formatted { set; get; } = "";
        public String PMChem2 { set; get; } = "";
        public String PMChem3 { set; get; } = "";
        public String MDep1 { set; get; } = "";
        public String MDep1_Formatted { set; get; } = "";
        public String MDep2 { set; get; } = "";
        public String MDep3 { set; get; } = "";
        public String Order2 { set; get; } = "";
        public String GGroup2 { set; get; } = "";
        public String SGroup2 { set; get; } = "";
        public String Order3 { set; get; } = "";
        public String Order3_Formatted { set; get; } = "";
        public String GGroup3 { set; get; } = "";
        public String GGroup3_Formatted { set; get; } = "";
        public String SGroup3 { set; get; } = "";
        public String SGroup3_Formatted { set; get; } = "";
        public String VRZone { set; get; } = "";

        public BindingList<SoilSurveyViewer_Layer_ViewModel> SoilLayers { set; get; } = new BindingList<SoilSurveyViewer_Layer_ViewModel>();

        /// <summary>
        /// A null component returns at once, so every property keeps its default: zero for numbers,
        /// empty strings for text and an empty layer list.
        /// </summary>
        public SoilSurveyViewer_Cmp_ViewModel(SoilSurvey_CMP_Obj_V1 component)
        {
            if (component is null)
                return;

            CMP = component.CMP;
            Percent = component.Percent;
            Slope = component.Slope;
            // Lookups use the raw code. For example, Slope_Formatted becomes whatever EntryClass
            // the Slope chart's table entry for component.Slope holds.
            Slope_Formatted = CropRecordsPCL.SoilSurvey.SoilSurvey_Charts.Slope.GetTableEntry(component.Slope).EntryClass;
            Stone = component.Stone;
            Stone_Formatted = CropRecordsPCL.SoilSurvey.SoilSurvey_Charts.Stone.GetTableEntry(component.Stone).EntryClass;
            LOCSF = component.LOCSF;
            Province = component.Province;
            SoilCode = component.SoilCode;
            Modifier = component.Modifier;
            Profile = component.Profile;
            SoilID = component.SoilID;
            // CMPID is stored as text, unlike CMP, which stays a short.
            CMPID = component.CMPID.ToString();

            // This local shadows the SoilName property, so the lines below reach the property
            // through this.SoilName.
            var SoilName = component.SoilName;
            // When the component has no soil name record, every soil-name field below falls back
            // to an empty string, and the chart lookups are then made with empty codes.
            this.SoilName = SoilName?.SoilName ?? "";
            // Works on the property just set, so an absent soil name is formatted from an empty
            // string.
            SoilName_Formatted = RenraTec.SoilSurvey.SoilSurvey_SoilName_Manager.ReplaceSoilNameAbbreviations(this.SoilName);
            Kind = SoilName?.Kind ?? "";
            WaterTBL = SoilName?.WaterTBL ?? "";
            WaterTBL_Formatted = CropRecordsPCL.SoilSurvey.SoilSurvey_Charts.WaterTable.GetTableEntry(WaterTBL).EntryClass;
            RootRestri = SoilName?.RootRestri ?? "";
            RootRestri_Formatted = CropRecordsPCL.SoilSurvey.SoilSurvey_Charts.RootRestriction.GetTableEntry(RootRestri).EntryClass;
            RestrType = SoilName?.RestrType ?? "";
            RestrType_Formatted = CropRecordsPCL.SoilSurvey.SoilSurvey_Charts.RootRestrictionType.GetTableEntry(RestrType).EntryClass;
            Drainage = SoilName?.Drainage ?? "";
            Drainage_Formatted = CropRecordsPCL.SoilSurvey.SoilSurvey_Charts.Drainage.GetTableEntry(Drainage).EntryClass;
            PMTex1 = SoilName?.PMTex1 ?? "";
            PMTex1_Formatted = CropRecordsPCL.SoilSurvey.SoilSurvey_Charts.PMTexture.GetTableEntry(PMTex1).EntryClass;
            PMTex2 = SoilName?.PMTex2 ?? "";
            PMTex2_Formatted = CropRecordsPCL.SoilSurvey.SoilSurvey_Charts.PMTexture.GetTableEntry(PMTex2).EntryClass;
            // PMTex3, PMChem2, PMChem3, MDep2, MDep3, Order2, GGroup2 and SGroup2 get no formatted
            // text. Only PMTex1, PMTex2, PMChem1, MDep1 and the level-three fields are looked up.
            PMTex3 = SoilName?.PMTex3 ?? "";
            PMChem1 = SoilName?.PMChem1 ?? "";
            PMChem1_Formatted = CropRecordsPCL.SoilSurvey.SoilSurvey_Charts.Chem.GetTableEntry(PMChem1).EntryClass;
            PMChem2 = SoilName?.PMChem2 ?? "";
            PMChem3 = SoilName?.PMChem3 ?? "";
            MDep1 = SoilName?.MDep1 ?? "";
            MDep1_Formatted = CropRecordsPCL.SoilSurvey.SoilSurvey_Charts.ModeOfDeposition.GetTableEntry(MDep1).EntryClass;
            MDep2 = SoilName?.MDep2 ?? "";
            MDep3 = SoilName?.MDep3 ?? "";
            Order2 = SoilName?.Order2 ?? "";
            GGroup2 = SoilName?.GGroup2 ?? "";
            SGroup2 = SoilName?.SGroup2 ?? "";
            Order3 = SoilName?.Order3 ?? "";
            Order3_Formatted = CropRecordsPCL.SoilSurvey.SoilSurvey_Charts.SoilOrder.GetTableEntry(Order3).EntryClass;
            GGroup3 = SoilName?.GGroup3 ?? "";
            GGroup3_Formatted = CropRecordsPCL.SoilSurvey.SoilSurvey_Charts.SoilGreatGroup.GetTableEntry(GGroup3).EntryClass;
            SGroup3 = SoilName?.SGroup3 ?? "";
            // This lookup takes the already formatted GGroup3 value along with the SGroup3 code,
            // so it must stay after GGroup3_Formatted is set.
            SGroup3_Formatted = CropRecordsPCL.SoilSurvey.SoilSurvey_Charts.SGroup3.GetTableEntry(GGroup3_Formatted, SGroup3).EntryClass;

            // Depends on both Order3_Formatted and SGroup3_Formatted, so it has to run after those
            // two lookups.
            VRZone = RenraTec.SoilSurvey.SoilSurvey_VRZone_Manager.VRZoneFromSoilOrderAndSubGroup(Order3_Formatted, SGroup3_Formatted);

            // Layers come only from a present soil name; without one, SoilLayers stays empty.
            if (SoilName != null)
            {
                foreach (var layer in SoilName.Layers)
                {
                    var addModel = new SoilSurveyViewer_Layer_ViewModel(layer);
                    SoilLayers.Add(addModel);
                }
            }
        }

        /// <summary>
        /// Clears the layer list before base disposal.
        /// </summary>
        public override void Dispose()
        {
            if (SoilLayers != null)
                ViewModelBase_Manager.ClearBindingList<SoilSurveyViewer_Layer_ViewModel>(SoilLayers);
            base.Dispose();
        }

    }
}
