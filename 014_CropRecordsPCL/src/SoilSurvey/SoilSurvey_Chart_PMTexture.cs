/*
 * Fills a lookup chart of parent material texture groups. Each code maps to a name and a
 * definition listing the USDA texture class abbreviations it covers. Load sets the name,
 * description and one link. It then adds mineral groups from very coarse to very fine, followed by
 * skeletal, fragmental, stratified, organic and undifferentiated groups, and finally the "-"
 * entry.
 */
using System;
using System.Linq;

namespace CropRecordsPCL.SoilSurvey
{
    /// <summary>
    /// Use to upgrade SoilSurvey_Chart_Texture to Parent Material Texture data (most based on texture_grp from Analytical database)
    /// http://sis.agr.gc.ca/cansis/nsdb/soil/v2/snt/pmtex3.html
    /// </summary>
    public class SoilSurvey_Chart_PMTexture : SoilSurvey_Chart
    {
        protected override void Load()
        {
			ChartName = "Parent material texture ";
			ChartDescription = "The texture class of the underlying parent material. First used in SLC 3.0";
			Links.Add(new Tuple<string, string>("Agriculture and Agri-Food Canada", "http://sis.agr.gc.ca/cansis/nsdb/soil/v2/snt/pmtex3.html"));

			// Mineral groups run from coarsest to finest. Some chart codes match abbreviations
			// used inside definitions: FS is the fine skeletal code here, while FS inside R's
			// definition is a USDA class.
			entries.Add(new SoilSurvey_Chart_Entry("VC", "Very Coarse", "Very Coarse (USDA Texture Classes: VCS,CS,S,GS,CBS)"));
			entries.Add(new SoilSurvey_Chart_Entry("R", "Coarse", "Coarse (USDA Texture Classes: FS,LCS,LS,LFS,GLS,CBLS)"));
			entries.Add(new SoilSurvey_Chart_Entry("MC", "Moderately Coarse", "Moderately Coarse (USDA Texture Classes: VFS,LVFS,CSL,SL,FSL,GSL,CBSL,GFSL)"));
			entries.Add(new SoilSurvey_Chart_Entry("M", "Medium", "Medium (USDA Texture Classes: VFSL,L,SIL,SI,GL,GSIL)"));
			entries.Add(new SoilSurvey_Chart_Entry("MF", "Moderately Fine", "Moderately Fine (USDA Texture Classes: SCL,FSCL,VFSCL,CL,SICL,GSCL,GL,CBCL)"));
			entries.Add(new SoilSurvey_Chart_Entry("F", "Fine", "Fine (USDA Texture Classes: SC,SIC,C,GSIC)"));
			entries.Add(new SoilSurvey_Chart_Entry("VF", "Very Fine", "Very Fine (USDA Texture Classes: HC (more than 60% clay)"));
			// The skeletal groups CS, MS and FS each list only a few USDA classes, and FS lists
			// just one.
			entries.Add(new SoilSurvey_Chart_Entry("CS", "Coarse Skeletal", "Coarse Skeletal (USDA Texture Classes: VGS, VGLS)"));
			entries.Add(new SoilSurvey_Chart_Entry("MS", "Medium Skeletal", "Medium Skeletal (USDA Texture Classes: VGSL, VGL)"));
			entries.Add(new SoilSurvey_Chart_Entry("FS", "Fine Skeletal", "Fine Skeletal (USDA Texture Classes: VGC)"));
			// FR, SM and SU have no USDA list; their definitions only repeat the name.
			entries.Add(new SoilSurvey_Chart_Entry("FR", "Fragmental", "Fragmental"));
			entries.Add(new SoilSurvey_Chart_Entry("SM", "Stratified (Mineral)", "Stratified (Mineral)"));
			entries.Add(new SoilSurvey_Chart_Entry("SU", "Stratified (Mineral and Organic)", "Stratified (Mineral and Organic)"));
			// FI, ME and HU are organic classes, and their definitions also only repeat the name.
			entries.Add(new SoilSurvey_Chart_Entry("FI", "Fibric", "Fibric"));
			entries.Add(new SoilSurvey_Chart_Entry("ME", "Mesic", "Mesic"));
			entries.Add(new SoilSurvey_Chart_Entry("HU", "Humic", "Humic"));
			entries.Add(new SoilSurvey_Chart_Entry("UD", "Undifferentiated", "Undifferentiated"));
			// The "-" entry marks a value that is not applicable and has an empty definition.
			entries.Add(new SoilSurvey_Chart_Entry("-", "N/A", ""));
		}

    }
}
