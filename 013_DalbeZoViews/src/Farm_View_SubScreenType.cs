/*
 * Defines a closed set of named sub-screen values as static instances of a sealed class. Because
 * the constructor is private, no instances exist beyond the ten static fields, so callers can
 * compare values with == by reference, as RefreshData does. ToString returns the name given at
 * construction, and the view's click handlers pass that string to the parent's SubScreenName.
 */
namespace DalbeZo.Views
{
    public sealed class Farm_View_SubScreenType
    {
        public static readonly Farm_View_SubScreenType None = new Farm_View_SubScreenType("None");
        public static readonly Farm_View_SubScreenType Undefined = new Farm_View_SubScreenType("Undefined");
        public static readonly Farm_View_SubScreenType Crops = new Farm_View_SubScreenType("Crops");
        public static readonly Farm_View_SubScreenType Seed = new Farm_View_SubScreenType("Seed");
        public static readonly Farm_View_SubScreenType Spraying = new Farm_View_SubScreenType("Spraying");
        public static readonly Farm_View_SubScreenType Fertilizing = new Farm_View_SubScreenType("Fertilizing");

        public static readonly Farm_View_SubScreenType FieldWork = new Farm_View_SubScreenType("FieldWork");
        public static readonly Farm_View_SubScreenType VariableRate = new Farm_View_SubScreenType("VariableRate");
        public static readonly Farm_View_SubScreenType Harvest = new Farm_View_SubScreenType("Harvest");
        public static readonly Farm_View_SubScreenType Scouting = new Farm_View_SubScreenType("Scouting");


        /// <summary>
        /// Set once in the constructor and returned unchanged by ToString.
        /// </summary>
        private readonly string _name;

        private Farm_View_SubScreenType(string name)
        {
            this._name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
