/*
 * Base class for report rows that share a description, a report date and a farm, and that must
 * implement Save and Delete.
 */
using System;
using System.Diagnostics;

namespace CropRecordsClientDB
{
    public abstract class ReportBaseRow : BaseRow
    {
        protected string _Description = "";
        /// <summary>
        /// Defaults to the UTC time at which the object is created.
        /// </summary>
        protected DateTime _ReportDate = System.DateTime.UtcNow;
        protected Guid _FarmID = Guid.Empty;
        public abstract bool Save();

        public abstract bool Delete();

        #region Properties
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }
        }
        public DateTime ReportDate
        {
            get
            {
                return _ReportDate;
            }
            set
            {
                _ReportDate = value;
            }
        }
        public Guid FarmID
        {
           get
            {
                return _FarmID;
            }
            set
            {
                _FarmID = value;
            }
        }
        /// <summary>
        /// Each read builds a new Farm_Desktop from DBInfo and the farm ID. Assigning null keeps
        /// the current FarmID.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Farm_Desktop Farm
        {
            get
            {
                return new Farm_Desktop(DBInfo, _FarmID);
            }
            set
            {
                if (value != null)
                {
                    _FarmID = value.FarmID;
                }
            }
        }
        #endregion
    }
}
