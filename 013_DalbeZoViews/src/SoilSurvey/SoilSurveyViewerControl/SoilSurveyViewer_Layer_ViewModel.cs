/*
 * Turns one soil layer record into values for display. The constructor copies each field and looks
 * up a HorizonMasterCode class text from a chart. It builds text versions of VFSand, TSand, TSilt,
 * TClay, Vonpost and Wood, in which a reading of -9 shows as "N/A". When TSand, TSilt and TClay
 * are all present, it asks SoilTextureTriangle for a texture, and it derives OrgMatter from
 * Orgcarb.
 */
using System;
using DalbeZo.Views.SoilSurvey.SoilSurveyViewerControl;
using CropRecordsPCL.Sync;

namespace DalbeZo.Views.SoilSurvey.SoilSurveyViewerControl
{
    public class SoilSurveyViewer_Layer_ViewModel : ViewModelBase
    {
        /// <summary>
        /// If the constructor gets a null layer and returns early, LayerNo stays "0" and the
        /// numbers stay zero.
        /// </summary>
        public String LayerNo { set; get; } = "0";
        public short UDepth { set; get; } = 0;
        public short LDepth { set; get; } = 0;
        public String HznLit { set; get; } = "";
        public String HznMas { set; get; } = "";
        public String HznMas_Formatted { set; get; } = "";
        public String HznSuf { set; get; } = "";
        public String HznMod { set; get; } = "";
        public short Cofrag { set; get; } = 0;
        public String DOMSand { set; get; } = "";
        public short VFSand { set; get; } = 0;
        public String VFSand_Formatted { set; get; } = "";
        public short TSand { set; get; } = 0;
        public String TSand_Formatted { set; get; } = "";
        public short TSilt { set; get; } = 0;
        public String TSilt_Formatted { set; get; } = "";
        public short TClay { set; get; } = 0;
        public String TClay_Formatted { set; get; } = "";
        public String Texture { set; get; } = "";
        public double OrgCarb { set; get; } = 0;
        public String OrgMatter { set; get; } = "";
        public double PHCA { set; get; } = 0;
        public double PH2 { set; get; } = 0;
        public short Bases { set; get; } = 0;
        public short CEC { set; get; } = 0;
        public double KSat { set; get; } = 0;
        public short KP0 { set; get; } = 0;
        public short KP10 { set; get; } = 0;
        public short KP33 { set; get; } = 0;
        public short KP1500 { set; get; } = 0;
        public double BD { set; get; } = 0;
        public short EC { set; get; } = 0;
        public short CACO3 { set; get; } = 0;
        public short Vonpost { set; get; } = 0;
        public String Vonpost_Formatted { set; get; } = "";
        public short Wood { set; get; } = 0;
        public String Wood_Formatted { set; get; } = "";


        public SoilSurveyViewer_Layer_ViewModel(SoilSurvey_SoilLayer_Obj_V1 layer)
        {
            if (layer is null)
                return;

            // Shared sentinel for the short fields: a value equal to -9 is shown as "N/A". For
            // example, TSand 45 gives "45%", while TSand -9 gives "N/A".
            short noData = -9;

            LayerNo = layer.LayerNo;
            UDepth = layer.UDepth;
            LDepth = layer.LDepth;
            HznLit = layer.HznLit;
            HznMas = layer.HznMas;
            HznMas_Formatted = CropRecordsPCL.SoilSurvey.SoilSurvey_Charts.HorizonMasterCode.GetTableEntry(layer.HznMas).EntryClass;
            HznSuf = layer.HznSuf;
            HznMod = layer.HznMod;

            // Cofrag and the chemistry and moisture fields further down are copied without any -9
            // check or formatting.
            Cofrag = layer.Cofrag;

            DOMSand = layer.DOMSand;
            VFSand = layer.VFSand;
            VFSand_Formatted = layer.VFSand == noData ? "N/A" : $"{layer.VFSand}%";
            TSand = layer.TSand;
            TSand_Formatted = layer.TSand == noData ? "N/A" : $"{layer.TSand}%";
            TSilt = layer.TSilt;
            TSilt_Formatted = layer.TSilt == noData ? "N/A" : $"{layer.TSilt}%";
            TClay = layer.TClay;
            TClay_Formatted = layer.TClay == noData ? "N/A" : $"{layer.TClay}%";
            // Texture is requested only when none of the three fractions is -9; otherwise it stays
            // an empty string.
            if (TSand != noData && TSilt != noData && TClay != noData)
                Texture = RenraTec.SoilSurvey.SoilTextureTriangle.GetTexture(Convert.ToDouble(TSand), Convert.ToDouble(TSilt), Convert.ToDouble(TClay)).Texture;

            OrgCarb = layer.Orgcarb;
            // Orgcarb times 1.72, written with at most one decimal in the current culture. For
            // example, 2.0 gives 3.44, shown as "3.4", and 0 gives "0".
            OrgMatter = (layer.Orgcarb * 1.72).ToString("0.#");
            PHCA = layer.PHCA;
            PH2 = layer.PH2;
            Bases = layer.Bases;
            CEC = layer.CEC;
            KSat = layer.KSat;
            KP0 = layer.KP0;
            KP10 = layer.KP10;
            KP33 = layer.KP33;
            KP1500 = layer.KP1500;
            BD = layer.BD;
            EC = layer.EC;
            CACO3 = layer.CACO3;
            Vonpost = layer.Vonpost;
            // Vonpost and Wood text get no percent sign, unlike the sand, silt and clay fractions.
            Vonpost_Formatted = layer.Vonpost == noData ? "N/A" : layer.Vonpost.ToString();
            Wood = layer.Wood;
            Wood_Formatted = layer.Wood == noData ? "N/A" : layer.Wood.ToString();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
