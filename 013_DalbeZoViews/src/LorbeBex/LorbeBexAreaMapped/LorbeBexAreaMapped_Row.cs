/*
 * Holds one row of the area table: a name, its mapped area, and that area formatted with grouping
 * and one decimal.
 */
namespace DalbeZo.Views.LorbeBex.LorbeBexAreaMapped
{
    public class LorbebexAreaMapped_Row
    {
        public string LorbebexName { get; set; } = string.Empty;
        public double AreaMapped { get; set; }
        public string AreaMappedString => AreaMapped.ToString("0,0.0");
    }
}
