/*
 * Holds one row of a zone table: the zone number, an optional value, its units and the zone grid
 * type. The constructor seeds both ID and value from the zone number, so zone 3 starts with value
 * 3.0 and "nounits" units. ListColumn attributes order and caption the three visible columns.
 */
using CropRecordsClientDB;
using CropRecordsPCL.ZoneModel;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class ZonesAndValuesRow : ViewModelBase
    {
        private double? _zoneValue;
        private int _zoneID;
        private string _zoneUnits;
        private TypeOfZoneGrid _typeOfGrid;

        public ZonesAndValuesRow(int zone)
        {
            // Only the value is set through its property, so only ZoneValue raises a change event
            // here.
            ZoneValue = zone;
            _zoneID = zone;
            _zoneUnits = "nounits";
            _typeOfGrid = TypeOfZoneGrid.nounits;
        }

        [ListColumn(0, Caption = "\n\nZone", Width = 50, IsEditable = false)]
        public int ZoneID
        {
            get => _zoneID;
            set
            {
                _zoneID = value;
                RaisePropertyChanged(nameof(ZoneID));
            }
        }

        [ListColumn(1, Caption = "    Zone\n    Value:\nREQUIRED", Width = 86)]
        public double? ZoneValue
        {
            get => _zoneValue;
            set
            {
                _zoneValue = value;
                RaisePropertyChanged(nameof(ZoneValue));
            }
        }

        [ListColumn(2, Caption = "    Zone\n    Units:\nREQUIRED", Width = 86, IsEditable = false)]
        public string ZoneUnits
        {
            // Units and TypeOfGrid are stored separately; changing one does not update the other.
            get => _zoneUnits;
            set
            {
                _zoneUnits = value;
                RaisePropertyChanged(nameof(ZoneUnits));
            }
        }

        public TypeOfZoneGrid TypeOfGrid
        {
            get => _typeOfGrid;
            set
            {
                _typeOfGrid = value;
                RaisePropertyChanged(nameof(TypeOfGrid));
            }
        }
    }
}
