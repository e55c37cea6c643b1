/*
 * Holds one soil component of a survey result as a read-only grid row. The constructor fills every
 * column except bulk density. Each property setter stores its value and then raises a
 * property-changed notification under the property's own name, so a bound list can refresh that
 * cell. The ListColumn attributes give each property its column position, a caption stacked over
 * several lines by newline characters, a pixel width and a non-editable flag.
 */
using CropRecordsClientDB;
using CropRecordsPCL.WaterModel;
using System.ComponentModel;


namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// Derives from ViewModelBase, which supplies RaisePropertyChanged; CansisDataLoader creates
    /// these rows and adds them to a binding list.
    /// </summary>
    public class CANSISRow : ViewModelBase
    {
        string _soilName;

        double _totalClay;
        double _totalSilt;
        double _totalSand;
        double _organicMatter;
        double _bulkDensity;

        double _percentage;

        int _component;

        string _texture;

        /// <summary>
        /// The zone argument becomes the Component column; every other argument maps to the
        /// property of the same meaning.
        /// </summary>
        public CANSISRow(int zone, double percentage, string soilName, double sand, double silt, double clay, double om, string texture)
        {
            _component = zone;
            _percentage = percentage;
            _soilName = soilName;
            _totalSand = sand;
            _totalSilt = silt;
            _totalClay = clay;
            _organicMatter = om;
            _texture = texture;
        }

        /// <summary>
        /// Column indexes 0 to 8 follow the same order in which the properties are declared here.
        /// </summary>
        [ListColumn(0, Caption = "Component\n   Number", Width = 68, IsEditable=false)]
        public int Component
        {
            get { return _component; }
            set
            {
                _component = value;
                // The name passed must match the property name, because listeners identify the
                // changed property by this string.
                RaisePropertyChanged("Component");
            }
        }

        [ListColumn(1, Caption = "Percentage\n       of\n Occurance", Width = 68, IsEditable = false)]
        public double Percentage
        {
            get { return _percentage; }
            set
            {
                _percentage = value;
                RaisePropertyChanged("Percentage");
            }
        }

        [ListColumn(2, Caption = "Soil Name", Width = 128, IsEditable = false)]
        public string SoilName
        {
            get { return _soilName; }
            set
            {
                _soilName = value;
                RaisePropertyChanged("SoilName");
            }
        }
        [ListColumn(3, Caption = "    Sand\nPercentage", Width = 68, IsEditable = false)]
        public double TotalSand
        {
            get { return _totalSand; }
            set
            {
                _totalSand = value;
                RaisePropertyChanged("TotalSand");
            }
        }

        [ListColumn(4, Caption = "     Silt\nPercentage", Width = 66, IsEditable = false)]
        public double TotalSilt
        {
            get { return _totalSilt; }
            set
            {
                _totalSilt = value;
                RaisePropertyChanged("TotalSilt");
            }
        }
        [ListColumn(5, Caption = "     Clay\nPercentage", Width = 82, IsEditable = false)]
        public double TotalClay
        {
            get { return _totalClay; }
            set
            {
                _totalClay = value;
                RaisePropertyChanged("TotalClay");
            }
        }
        /// <summary>
        /// When CansisDataLoader builds the row, this column receives the chosen layer's organic
        /// carbon figure through the om parameter.
        /// </summary>
        [ListColumn(6, Caption = "Organic\n Matter", Width = 72, IsEditable = false)]
        public double OrganicMatter
        {
            get { return _organicMatter; }
            set
            {
                _organicMatter = value;
                RaisePropertyChanged("OrganicMatter");
            }
        }

        /// <summary>
        /// No constructor argument feeds this column, so rows built only through the constructor
        /// show the double default of 0 here.
        /// </summary>
        [ListColumn(7, Caption = "  Bulk\nDensity", Width = 82, IsEditable = false)]
        public double BulkDensity
        {
            get { return _bulkDensity; }
            set
            {
                _bulkDensity = value;
                RaisePropertyChanged("BulkDensity");
            }
        }

        [ListColumn(8, Caption = "Declared\n Texture", Width = 88, IsEditable = false)]
        public string Texture
        {
            get { return _texture; }
            set
            {
                _texture = value;
                RaisePropertyChanged("Texture");
            }
        }


    }
}
