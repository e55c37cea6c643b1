/*
 * Declares a class holding no state, with only an empty parameterless constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.StewardshipReport
{
    public class FarmNitrogenDonutChart
    {
        public FarmNitrogenDonutChart()
        {
        }
    }
}
