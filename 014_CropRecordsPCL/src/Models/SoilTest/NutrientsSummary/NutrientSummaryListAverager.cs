using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CropRecordsPCL.Models.SoilTest.NutrientsSummary
{
    /// <summary>
    /// Averages a list of nutrient summaries into one. Numeric nutrient values are clustered by their report date
    /// and the mean of the most recent cluster is used as the final value.
    /// </summary>
    [SRDISingleton]
    public class NutrientSummaryListAverager
    {
        /// <summary>
        /// Each sample name summary should have its ReportDate set, because values are clustered by
        /// that date. Returns an empty summary for an empty list.
        /// </summary>
        public static NutrientsSummaryList GetAverageOfNutrientSummaryListObjects(List<NutrientsSummaryList> sampleNameNutrients)
        {
            // Create a new NutrientsSummaryList to store the results
            NutrientsSummaryList averageOfReportDates = new NutrientsSummaryList();

            // Handle empty list case
            if (!sampleNameNutrients.Any())
                return averageOfReportDates;

            // Reflection over public fields only: nutrient values held in properties are neither
            // copied nor averaged.
            foreach (FieldInfo field in typeof(NutrientsSummaryList).GetFields())
            {
                // String fields are averaged as numbers. Other field types, such as ReportDate,
                // are copied from the first summary.
                if (field.FieldType == typeof(string))
                {
                    // Collect each numeric value with its report date and keep track of its decimal places
                    List<(DateTime, double)> datedValues = new List<(DateTime, double)>();
                    List<int> decimalPlaces = new List<int>();
                    IReadOnlyList<DatedValueClustering.ClusterSummary> clusters;

                    foreach (NutrientsSummaryList summary in sampleNameNutrients)
                    {
                        // Null gives a null value, which fails TryParse and is not string.Empty,
                        // so null is written back to the result.
                        string value = field.GetValue(summary)?.ToString();

                        // TryParse uses the current culture; the '.' search below assumes a dot
                        // decimal separator.
                        if (double.TryParse(value, out double numericValue))
                        {
                            datedValues.Add((summary.ReportDate, numericValue));

                            int decimalIndex = value.IndexOf('.');
                            if (decimalIndex != -1)
                            {
                                // Counts digits after the dot, for example "12.345" gives 3.
                                decimalPlaces.Add(value.Length - decimalIndex - 1);
                            }
                            else
                            {
                                decimalPlaces.Add(0);
                            }
                        }
                        else if (value != string.Empty)
                        {
                            // Non numeric values are copied across as they are
                            field.SetValue(averageOfReportDates, value);
                        }
                    }

                    // The 5 passed here is the clustering tolerance used by DatedValueClustering
                    // for report dates.
                    clusters = DatedValueClustering.ClusterAndAverage(datedValues, 5d);

                    // No numeric values means no clusters, so the field keeps any non-numeric
                    // value copied above, or its default.
                    if (clusters.Count > 0)
                    {
                        // Use the most recent cluster
                        DatedValueClustering.ClusterSummary latestCluster = clusters.OrderByDescending(c => c.StartDate).First();

                        // Uses the most decimals seen and caps at 15, the maximum Math.Round
                        // accepts. For example "1.2" and "3.45" give 2 places.
                        int maxDecimalPlaces = decimalPlaces.Max() > 15 ? 15 : decimalPlaces.Max();
                        // "0.##" drops trailing zeros, so a mean of 2.50 prints as "2.5" and 3.00
                        // prints as "3".
                        string format = "0." + new string('#', maxDecimalPlaces);
                        double roundedValue = Math.Round(latestCluster.MeanValue, maxDecimalPlaces);
                        string formattedValue = roundedValue.ToString(format);

                        field.SetValue(averageOfReportDates, formattedValue);
                    }
                }
                else
                {
                    field.SetValue(averageOfReportDates, field.GetValue(sampleNameNutrients[0]));
                }
            }

            return averageOfReportDates;
        }
    }
}
