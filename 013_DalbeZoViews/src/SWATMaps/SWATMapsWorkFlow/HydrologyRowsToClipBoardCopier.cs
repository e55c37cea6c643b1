/*
 * Turns a list of hydrology rows into tab-separated text and places it on the clipboard. The text
 * has a header line, a units line and one line per row.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class HydrologyRowsToClipBoardCopier
    {
        /// <summary>
        /// Clipboard.SetText from System.Windows needs to be called on an STA thread, such as the
        /// UI thread.
        /// </summary>
        public static void CopyToClipBoard(BindingList<HydrologyRow> hydrologyRows)
        {
            string gridtype = "nounit";

            var streamOfRows = string.Empty;
            for (int i = 0; i < hydrologyRows.Count; i++)
            {
                if (i > 0)
                    streamOfRows += "\n";
                if (gridtype == "") gridtype = "nounit";
                // The zone cell is the row's position (i + 1), not its Zone property. Silt is 100
                // - sand - clay, so 40 and 20 give 40, and a null sand or clay leaves the cell
                // empty. Unit suffixes are stripped so calculated cells hold only the number,
                // while texts such as NeedSand pass through as they are.
                streamOfRows +=
                    $"{i + 1}\t{hydrologyRows.ElementAt(i).Sand}\t" +
                    $"{100 - hydrologyRows.ElementAt(i).Sand - hydrologyRows.ElementAt(i).Clay}\t{hydrologyRows.ElementAt(i).Clay}\t" +
                    $"{hydrologyRows.ElementAt(i).OrganicMatter}\t" +
                    $"{hydrologyRows.ElementAt(i).Gravels}\t" +
                    $"{hydrologyRows.ElementAt(i).DensityFactor}\t" +
                    $"{hydrologyRows.ElementAt(i).Salinity}\t" +
                    $"{hydrologyRows.ElementAt(i).StartingMoisture}\t" +
                    $"{hydrologyRows.ElementAt(i).SoilClassification}\t" +
                    $"{hydrologyRows.ElementAt(i).AvailableWater.Replace(" cm/cm", "")}\t" +
                    $"{hydrologyRows.ElementAt(i).FieldCapacity.Replace(" %Vol", "")}\t" +
                    $"{hydrologyRows.ElementAt(i).WiltPoint.Replace(" %Vol", "")}\t" +
                    $"{hydrologyRows.ElementAt(i).StartingMoistureFraction}\t" +
                    $"{hydrologyRows.ElementAt(i).AssumedMoistureIfCalculatingMOPOrMP}\t" +
                    $"{hydrologyRows.ElementAt(i).MatricPotential}\t" +
                    $"{hydrologyRows.ElementAt(i).MatricPlusOsmoticPotential}";
                
            }
            // The header and units lines come first, then the rows; the last row has no trailing
            // newline.
            Clipboard.SetText("Zone\tSand\tSilt\tClay\tOrganicMatter\tGravels\tDensityFactor\tSalinity\tStartingMoisture\tSoilClassification\tAvailableWater\tFieldCapacity\tWiltPoint\tStartingMoisture\tAssumedMoisture\tMatricPotential\tMatricAndOsmoticPotential" +
                "\nunit\t2-96%\t2-96%\t2-96%\t0-8%\t0-65%\t0.9-1.3\t0-20dS/m\tmm\ttext\tcm/cm\t%Vol\t%Vol\tfraction\t%Vol\tkPa\tkPa"
                + "\n" + streamOfRows);
        }
    }
}
