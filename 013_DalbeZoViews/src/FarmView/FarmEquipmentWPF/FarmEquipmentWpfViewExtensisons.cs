/*
 * Maps an equipment type name to a FarmEquipmentCatergory by matching it, without regard to case,
 * against a fixed set of uppercase names, with Other for anything unlisted.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using CropRecordsPCL.Models;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using DalbeZo.Views.MainWPF.TabbedView;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.FarmView.FarmEquipmentWPF;

/// <summary>
/// The kind of work a piece of equipment does, as the equipment editor groups it.
/// </summary>
public enum FarmEquipmentCatergory
{
    Seeder,
    Fertlizer,
    Other
}

public static class FarmEquipmentWpfViewExtensisons
{
    /// <summary>
    /// These names are compared with the uppercased input, so they must stay uppercase to ever
    /// match.
    /// </summary>
    const string AirSeeder = "AIR SEEDER";
    const string AirDrill = "AIR DRILL";
    const string Planter = "PLANTER";
    const string FertilizerApplicator = "FERTILIZER APPLICATOR";
    const string Sprayer = "SPRAYER";
    const string Spreader = "SPREADER";
    const string Tillage = "TILLAGE";

    public static FarmEquipmentCatergory GetEquipmentCategory(this string equipmentType)
    {
        // ToUpperInvariant makes the match culture-independent, so "Air Drill" and "air drill"
        // both become "AIR DRILL" and map to Seeder. A null equipmentType throws a
        // NullReferenceException here.
        switch (equipmentType.ToUpperInvariant())
        {
            case AirSeeder:
            case AirDrill:
            case Planter:
                {
                    return FarmEquipmentCatergory.Seeder;
                }

            // Sprayer and Tillage fall into the Fertlizer category along with fertilizer
            // applicators and spreaders.
            case Sprayer:
            case Tillage:
            case FertilizerApplicator:
            case Spreader:
                {
                    return FarmEquipmentCatergory.Fertlizer;
                }
            // Any unlisted name returns Other, because spaces are not trimmed. That includes an
            // empty string and " PLANTER" with a leading space.
            default:
                {
                    return FarmEquipmentCatergory.Other;
                }

        }
    }
                
}
