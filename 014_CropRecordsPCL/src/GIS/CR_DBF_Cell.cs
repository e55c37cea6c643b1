/*
 * Holds one field value of a dBASE record, with a subclass per column type that CR_DBF_Row builds.
 * Number and Character cells carry the field text; any other column type gets an Unknown cell that
 * holds nothing.
 */
namespace CropRecordsPCL.GIS
{
    /// <summary>
    /// Base type of the Cells list of a row; ToString gives "?" unless a subclass overrides it.
    /// </summary>
    public class CR_DBF_Cell
    {
        #region Constructors
        public CR_DBF_Cell()
        {


        }
        #endregion

        #region Public Methods
        public override string ToString()
        {
            return "?";
        }

        #endregion
        #region Protected Methods
        #endregion
        #region Public Properties
        #endregion
        #region Private Properties
        #endregion
    }
    public class CR_DBF_Unknown_Cell : CR_DBF_Cell
    {

        #region Constructors
        public CR_DBF_Unknown_Cell()
        {

        }
        #endregion

        #region Public Methods

        public override string ToString()
        {
            return "?";
        }

        #endregion
        #region Protected Methods
        #endregion
        #region Public Properties
        #endregion
        #region Private Properties
        #endregion
    }

    public class CR_DBF_Character_Cell : CR_DBF_Cell
    {
        #region Constructors
        /// <summary>
        /// Starts empty so ToString never returns null for a fresh cell.
        /// </summary>
        public CR_DBF_Character_Cell()
        {
            Value = "";
        }
        #endregion

        #region Public Methods
        public override string ToString()
        {
            return Value;
        }
        #endregion
        #region Protected Methods
        #endregion
        #region Public Properties
        public string Value { get; set; }
        #endregion
        #region Private Properties
        #endregion
    }

    /// <summary>
    /// Keeps the number as text, not parsed, so it is written back as read, after the filtering in
    /// CR_DBF_Row.
    /// </summary>
    public class CR_DBF_Number_Cell : CR_DBF_Cell
    {
        #region Constructors
        /// <summary>
        /// Defaults to "0"; CR_DBF.AppendColumn(col) adds this cell to each existing row when a
        /// Number column is added.
        /// </summary>
        public CR_DBF_Number_Cell()
        {
            Value = "0";
        }
        #endregion

        #region Public Methods
        public override string ToString()
        {
            return Value;
        }
        #endregion
        #region Protected Methods
        #endregion
        #region Public Properties
        public string Value { get; set; }
        #endregion
        #region Private Properties
        #endregion
    }
}
