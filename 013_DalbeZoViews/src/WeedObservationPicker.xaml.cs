/*
 * Plain data holders: a crop planting carries a crop name and a list of weed observations, and
 * each observation carries a date and a contact name stored as text.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views
{
    public class WeedObservationPicker_CropPlanting
    {
        #region Properties

        public string CropName
        {
            get { return _CropName; }
            set { _CropName = value; }
        }

        public List<WeedObservationPicker_WeedObservation> WeedObservations
        {
            get { return _WeedObservations; }
            set { _WeedObservations = value; }
        }

        #endregion
        #region Fields

        private string _CropName = "";
        /// <summary>
        /// Starts as an empty list, so callers can add observations without a null check. The
        /// setter can still replace it with any list, or with null.
        /// </summary>
        private List<WeedObservationPicker_WeedObservation> _WeedObservations = new List<WeedObservationPicker_WeedObservation>();

        #endregion
    }

    public class WeedObservationPicker_WeedObservation
    {
        #region Properties

        /// <summary>
        /// The date is kept as a string, so nothing here parses or checks its format.
        /// </summary>
        public string WeedObservationDate
        {
            get { return _WeedObservationDate; }
            set { _WeedObservationDate = value; }
        }
        public string ContactName
        {
            get { return _ContactName; }
            set { _ContactName = value; }
        }

        #endregion
        #region Fields
        /// <summary>
        /// Both fields start as empty strings rather than null.
        /// </summary>
        private string _WeedObservationDate = "";
        private string _ContactName = "";

        #endregion
    }
}
