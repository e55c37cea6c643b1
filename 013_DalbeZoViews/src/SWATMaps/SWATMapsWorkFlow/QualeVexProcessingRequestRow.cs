/*
 * Holds one bindable row for a list of processing requests: the underlying request DTOs plus
 * selection, dates, completion and a day count. Each property setter stores the new value and then
 * raises a property-changed notification under the property's own name, so bound views refresh.
 * The notification is raised even when the new value equals the old one.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models.QualeVex;
using NodaTime;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class QualeVexProcessingRequestRow : ViewModelBase
    {
        /// <summary>
        /// Starts as an empty list rather than null. It raises no notification, so bindings do not
        /// see items being added or the list being replaced.
        /// </summary>
        public List<QualeVexProcessingRequestDto> requests { get; set; } = new List<QualeVexProcessingRequestDto>();

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// A NodaTime Instant is a point in time with no calendar or time zone, unlike the DateTime
        /// fields below.
        /// </summary>
        private Instant _requestDate;
        public Instant RequestDate
        {
            get { return _requestDate; }
            set
            {
                _requestDate = value;
                RaisePropertyChanged("RequestDate");
            }
        }

        private DateTime _modelDate;
        public DateTime ModelDate
        {
            get { return _modelDate; }
            set
            {
                _modelDate = value;
                RaisePropertyChanged("ModelDate");
            }
        }

        private DateTime _modelStartDate;
        public DateTime ModelStartDate
        {
            get { return _modelStartDate; }
            set
            {
                _modelStartDate = value;
                RaisePropertyChanged("ModelStartDate");
            }
        }

        private bool _completed;
        public bool Completed
        {
            get { return _completed; }
            set
            {
                _completed = value;
                RaisePropertyChanged("Completed");
            }
        }

        private int _dayCount;
        public int DayCount
        {
            get { return _dayCount; }
            set
            {
                _dayCount = value;
                RaisePropertyChanged("DayCount");
            }
        }
    }
}
