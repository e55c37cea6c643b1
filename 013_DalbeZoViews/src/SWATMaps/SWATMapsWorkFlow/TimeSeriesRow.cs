/*
 * Holds one row of a time-series grid list: grid number, source file name, a from and to date, the
 * file paths and the grid type. The ListColumn attributes give the first four properties their
 * column order, caption and width. Changing the start date always moves the end date to one day
 * later.
 */
using CropRecordsClientDB;
using CropRecordsPCL.WaterModel;
using System;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class TimeSeriesRow : ViewModelBase
    {
        private string _filename;
        private string _fullPath;
        private DateTime _dtFrom;
        private DateTime _dtTo;
        private int _gridNumber;
        private string _fullPNGPath;
        private TypeOfTimeSeriesGrid _typeOfTimeSeriesGrid;

        /// <summary>
        /// The start date is the first day of the current year and the end date the day after it.
        /// The fields are written directly, so no change events are raised here.
        /// </summary>
        public TimeSeriesRow(int grid_number_supplied)
        {
            GridNumber = grid_number_supplied;
            // A prompt shown in the column until a real file name is set.
            Filename = "Drag selected grid here";
            _dtFrom = new DateTime(DateTime.Now.Year, 1, 1);
            _dtTo = _dtFrom.AddDays(1);
        }

        /// <summary>
        /// For example, a start date of 10 March gives an end date of 11 March.
        /// </summary>
        public TimeSeriesRow(int grid_number_supplied, DateTime from)
        {
            GridNumber = grid_number_supplied;
            Filename = "Drag selected grid here";
            _dtFrom = from;
            _dtTo = from.AddDays(1);
        }

        /// <summary>
        /// GridNumber and Filename are marked not editable, so their values come from code; the two
        /// date columns carry no such flag.
        /// </summary>
        [ListColumn(0, Caption = "\nGrid", Width = 40, IsEditable = false)]
        public int GridNumber
        {
            get => _gridNumber;
            set
            {
                _gridNumber = value;
                RaisePropertyChanged(nameof(GridNumber));
            }
        }

        [ListColumn(1, Caption = "\nFilename:\nREQUIRED", Width = 370, IsEditable = false)]
        public string Filename
        {
            get => _filename;
            set
            {
                _filename = value;
                RaisePropertyChanged(nameof(Filename));
            }
        }

        [ListColumn(2, Caption = "\nDate From:\nREQUIRED", Width = 86)]
        public DateTime DTFrom
        {
            get => _dtFrom;
            set
            {
                _dtFrom = value;
                // Setting DTFrom to 15 June moves DTTo to 16 June and raises DTTo's change first.
                // A DTTo entered by hand lasts only until DTFrom changes again.
                DTTo = _dtFrom.AddDays(1);
                RaisePropertyChanged(nameof(DTFrom));
            }
        }

        [ListColumn(3, Caption = "\nDate To:\nREQUIRED", Width = 86)]
        public DateTime DTTo
        {
            get => _dtTo;
            set
            {
                _dtTo = value;
                RaisePropertyChanged(nameof(DTTo));
            }
        }

        public string FullPath
        {
            get => _fullPath;
            set
            {
                _fullPath = value;
                RaisePropertyChanged(nameof(FullPath));
            }
        }

        public string FullPNGPath
        {
            get => _fullPNGPath;
            set
            {
                _fullPNGPath = value;
                RaisePropertyChanged(nameof(FullPNGPath));
            }
        }

        public TypeOfTimeSeriesGrid TypeOfGrid
        {
            get => _typeOfTimeSeriesGrid;
            set
            {
                _typeOfTimeSeriesGrid = value;
                RaisePropertyChanged(nameof(TypeOfGrid));
            }
        }

        public enum HowThisWasEnteredIs
        {
            Manually, CalculatedInterpolated, CalculatedBestFitByDalvoria
        }
    }
}
