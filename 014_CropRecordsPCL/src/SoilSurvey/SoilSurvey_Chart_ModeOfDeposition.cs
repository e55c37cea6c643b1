/*
 * Fills a lookup chart of the ways the uppermost parent material was laid down, keyed by
 * four-letter codes. Load sets the chart name, a description and one reference link, then adds
 * entries to the inherited entries list. Deposit types come first in alphabetical order, then
 * bedrock kinds whose codes start with RK, then the "-" entry. Each entry holds a code, a short
 * name and a definition, and several definitions just repeat the name. Nothing here parses or
 * validates codes; the chart only stores them.
 */
using System;
using System.Linq;

namespace CropRecordsPCL.SoilSurvey
{
    /// <summary>
    /// http://sis.agr.gc.ca/cansis/nsdb/soil/v2/snt/mdep1.html
    /// </summary>
    public class SoilSurvey_Chart_ModeOfDeposition : SoilSurvey_Chart
    {
        protected override void Load()
        {
			// The name here is a readable phrase, and the description notes the survey release in
			// which the field first appears.
			ChartName = "Mode of deposition";
			ChartDescription = "The mode of deposition of the uppermost underlying parent material. First used in SLC 3.0";
			// This chart adds a single reference link, where the horizon suffix chart adds two.
			Links.Add(new Tuple<string, string>("Agriculture and Agri-Food Canada", "http://sis.agr.gc.ca/cansis/nsdb/soil/v2/snt/mdep1.html"));

			// Deposit codes run alphabetically from ANTH to VOLC. The code is the first argument,
			// the readable name the second and the definition the third.
			entries.Add(new SoilSurvey_Chart_Entry("ANTH", "Anthropogenic", "Materials modified by people,including those associated with mineral exploitation and waste disposal. They include materials deposited as a result of human activities or geological materials modified artificially so that their physical properties (structure, cohesion, compaction) have been drastically altered. Examples are areas of landfill, spoil heaps, open-pit mines and levelled irrigated areas."));
			entries.Add(new SoilSurvey_Chart_Entry("COLL", "Colluvial", "Massive to moderately-well stratified, nonsorted to poorly sorted sediments with any range of particle sizes from clay to boulders that have reached their present position only by direct, gravity-induced movement. Processes include slow displacements such as creep and solifluction and rapid movements such as earth flows."));
			entries.Add(new SoilSurvey_Chart_Entry("EOLI", "Eolian", "Eolian material deposited by wind: uniform deposit of very fine sand and silt."));
			// FLEO, FLLC, GLMA and LATL have no separate definition; their third argument is the
			// name again.
			entries.Add(new SoilSurvey_Chart_Entry("FLEO", "Fluvioeolian", "Fluvioeolian"));
			entries.Add(new SoilSurvey_Chart_Entry("FLLC", "Fluviolacustrine", "Fluviolacustrine"));
			entries.Add(new SoilSurvey_Chart_Entry("FLUV", "Fluvial", "These sediments generally consist of gravel and sand with a minor fraction of silt and rarely of clay. The gravels are typically rounded and contain interstitial sand."));
			// The peat codes FNPT, FOPT, SEPT and SPPT sit among the mineral deposit codes because
			// entries are ordered by spelling, not grouped by kind of material.
			entries.Add(new SoilSurvey_Chart_Entry("FNPT", "Fen Peat", "These deposits consist of sedge peat derived primarily from sedges with inclusions of partially decayed stems of shrubs formed in a eutrophic environment due to the close association of the material with mineral-rich waters."));
			entries.Add(new SoilSurvey_Chart_Entry("FOPT", "Forest Peat", "This class is used for forest peatcovered or forest peat-filled areas where the water table is at or above the peat surface. The dominant peat materials are shallow to deep mesic to humic forest and fen peat formed in a eutrophic environment resulting from strong water movement from the margins or other mineral sources."));
			entries.Add(new SoilSurvey_Chart_Entry("GLFL", "Glaciofluvial", "Material moved by glaciers and subsequently sorted and deposited by streams flowing from the melting ice. The deposits are stratified and may occur in the form of outwash plains, deltas, kames eskers, and kame terraces. See also glacial drift and till."));
			// The GLLC definition starts each alternative condition on a new line beginning with
			// "\n- ". The text says any one of them is enough, so a display should keep the line
			// breaks.
			entries.Add(new SoilSurvey_Chart_Entry("GLLC", "Glaciolacustrine", "Used where there is evidence that the lacustrine materials were deposited in contact with glacial ice. One of the following characteristics must be present:" +
				"\n- kettles or an otherwise irregular surface that is neither simply the result of normal settling and compaction in silt nor the result of piping" +
				"\n- slump structures resulting from loss of support caused by melting of retaining ice" +
				"\n- presence of numerous ice - rafted stones in the lacustrine silts."));
			entries.Add(new SoilSurvey_Chart_Entry("GLMA", "Glaciomarine", "Glaciomarine"));
			entries.Add(new SoilSurvey_Chart_Entry("LACU", "Lacustrine", "Sediment, generally consisting of either stratified fine sand, silt, and clay deposited on the lake bed, or moderately-well sorted, stratified sand and coarse materials that consist of near lake shore or beach deposits. These materials have either settled from suspension in bodies of standing fresh water or accumulated at their margins through wave action."));
			entries.Add(new SoilSurvey_Chart_Entry("LATL", "Lacustro-Till", "Lacustro-Till"));
			entries.Add(new SoilSurvey_Chart_Entry("MARI", "Marine", "Unconsolidated deposits of clay, silt, sand, or gravel that are well to moderately well sorted and well to moderately well stratified (in some places containing shells). The deposits have settled from suspension in salt or brackish water bodies or have accumulated at their margins through shoreline processes such as wave action and longshore drift. Nonfossiliferous deposits may be judged marine if they are located in an area that may reasonably be considered to have contained salt water at the time the deposits were formed."));
			entries.Add(new SoilSurvey_Chart_Entry("RESD", "Residual", "Unconsolidated, weathered, or partly weathered mineral soil material that accumulates by in situ disintegration of bedrock."));
			// The SAPR definition contains a single line break, placed after its first sentence.
			entries.Add(new SoilSurvey_Chart_Entry("SAPR", "Saprolite", "This material is rock and contains a high proportion of residual silts and clays formed by alteration, chiefly by chemical weathering." +
				"\n"+
				"The rock remains in a coherent state, interstitial grain relationships are undisturbed, and no downhill movement due to gravity has occurred." +
				"The process is assumed to be active." +
				"Examples: rotten rock containing corestones."));
			// SEPT's definition describes coprogenous earth and gives its pyrophosphate index and
			// color value limits as text only.
			entries.Add(new SoilSurvey_Chart_Entry("SEPT", "Sedimentary Peat", "Coprogenous earth is composed of aquatic plant debris modified by aquatic animals. It makes slightly viscous water suspensions and is slightly plastic but not sticky. The material shrinks upon drying to form clods that are difficult to rewet and commonly crack along horizontal planes. It has very few or no plant fragments recognizable to the naked eye, a pyrophosphate index of 5 or more, and a dry color value of less than 5."));
			entries.Add(new SoilSurvey_Chart_Entry("SPPT", "Sphagnum Peat", "These deposits consist of sphagnum or forest peat formed in an ombrotrophic environment caused by the slightly elevated nature of the bog. They tend to be disassociated from nutrient-rich ground water or surrounding mineral soils."));
			entries.Add(new SoilSurvey_Chart_Entry("TILL", "Till (Morainal)", "Morainal material (till) deposited by glacial ice: a mixture of boulders, sand, silt, and clay."));
			// UNDM and UNDO are catch-all codes for sequences of more than three mineral or
			// organic material types that cannot be mapped separately.
			entries.Add(new SoilSurvey_Chart_Entry("UNDM", "Undifferentiated mineral", "A sequence of more than three types of genetic mineral materials outcropping on a steep erosional escarpment. This complex class is to be used where units relating to individual genetic materials cannot be delimited separately at the scale of mapping. It may include colluvium derived from the various genetic materials and resting upon the scarp slope."));
			entries.Add(new SoilSurvey_Chart_Entry("UNDO", "Undifferentiated organic", "cA layered sequence of more than three undifferentiated types of organic material (>30% organic matter by weight)."));
			entries.Add(new SoilSurvey_Chart_Entry("VOLC", "Volcanic", "Volcanic pumice and ash."));
			// Each bedrock code is RK followed by two letters for the rock kind. RKUD covers
			// bedrock of no stated kind, and RKIA, RKIB, RKIC and RKIF split igneous rock by
			// acidity and grain size.
			entries.Add(new SoilSurvey_Chart_Entry("RKUD", "Undifferentiated", "Bedrock, undifferentiated"));
			entries.Add(new SoilSurvey_Chart_Entry("RKIA", "Igneous, acidic", "Igneous, acidic bedrock (dominantly granite)"));
			entries.Add(new SoilSurvey_Chart_Entry("RKIB", "Igneous, basic", "Igneous, basic bedrock (dominantly basalt)"));
			entries.Add(new SoilSurvey_Chart_Entry("RKIC", "Igneous, basic coarse", "Igneous, basic coarse bedrock (coarse grained basalts)"));
			entries.Add(new SoilSurvey_Chart_Entry("RKIC", "Igneous, basic coarse", "Igneous, basic coarse bedrock (coarse grained basalts)"));
			entries.Add(new SoilSurvey_Chart_Entry("RKIF", "Igneous, basic fine grained", "Igneous, basic fine grained bedrock (dominantly andesites)"));
			// The sedimentary and metamorphic bedrock codes follow, and most of their definitions
			// only add the word bedrock to the name.
			entries.Add(new SoilSurvey_Chart_Entry("RKCA", "Calcareous", "Calcareous bedrock (dominantly sandstone and shale)"));
			entries.Add(new SoilSurvey_Chart_Entry("RKLS", "Limestone", "Limestone bedrock (limestone and dolomite)"));
			entries.Add(new SoilSurvey_Chart_Entry("RKSH", "Shale", "Shale bedrock"));
			entries.Add(new SoilSurvey_Chart_Entry("RKSS", "Sandstone", "Sandstone bedrock"));
			entries.Add(new SoilSurvey_Chart_Entry("RKSM", "Siltstone and mudstone", "Siltstone and mudstone bedrock"));
			entries.Add(new SoilSurvey_Chart_Entry("RKSP", "Schist and phyllite", "Schist and phyllite bedrock"));
			entries.Add(new SoilSurvey_Chart_Entry("RKSA", "Slate", "Slate bedrock"));
			entries.Add(new SoilSurvey_Chart_Entry("RKQU", "Quartzite", "Quartzite bedrock"));
			entries.Add(new SoilSurvey_Chart_Entry("RKGN", "Gneiss", "Gneiss bedrock"));
			// The closing "-" entry stands for not applicable and carries an empty definition.
			entries.Add(new SoilSurvey_Chart_Entry("-", "N/A", ""));
		}
    }
}
