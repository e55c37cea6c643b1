/*
 * Holds the in-memory fields of a ProductPrice row and the logic that derives values from them.
 * Setters only store values and nothing here writes to the database. Getters that return related
 * objects construct them from DBInfo on each access. The price can be derived from the list price
 * and a percentage discount. The start and end dates double as mode flags: years before 1901 mean
 * no start, years from 2100 on mean no end, and the SpringFertilizer and FallFertilizer mode
 * strings mark season boundaries. The selection-mode properties read and rewrite these dates, and
 * DateRangeString turns them into display text.
 */
using System;
using System.Diagnostics;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public partial class ProductPrice : BaseRow, IProductPrice, IProductPriceProperties
    {
        public string PriceUnit { get; set; } = "";

        private double _Price;
        private double _Discount;
        private double _ListPrice;

        /// <summary>
        /// Each read builds a new Fertilizer from DBInfo and _ProductID, and a null assignment is
        /// ignored. The attribute hides the property from the debugger, so inspecting the object
        /// does not evaluate this getter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IFertilizer IFertilizer
        {
            get
            {
                return new Fertilizer(DBInfo, _ProductID);
            }
            set
            {
                if (value != null)
                {
                    _ProductID = value.FertilizerID;
                }
            }
        }
        /// <summary>
        /// Shares _ProductID with IFertilizer, so setting either one changes the product both
        /// return. Each read builds a new BlendFertilizer, and a null assignment is ignored.
        /// </summary>
        public IBlendFertilizer IBlendFertilizer
        {
            get
            {
                return new BlendFertilizer(DBInfo, _ProductID);
            }
            set
            {
                if (value != null)
                {
                    _ProductID = value.BlendFertilizerID;
                }
            }
        }

        /// <summary>
        /// These initial values apply under every constructor. The DBInfo constructors do not chain
        /// to the parameterless one, so their dates stay at the current UTC time rather than
        /// whole-day bounds until Load or ClearObject replaces them.
        /// </summary>
        private Guid _ProductPriceID = Guid.Empty;
        private Guid _ProductID = Guid.Empty;
        private DateTime _DateFrom = DateTime.UtcNow;
        private DateTime _DateTo = DateTime.UtcNow;
        private Guid _PriceListID = Guid.Empty;
        private string _DateFromMode = "";
        private string _DateToMode = "";
        private string _Description = "";
        private string _ProductCategory = "";
        private bool _CalculatePrice = true;
        private string productGroup = "";

        /// <summary>
        /// Sets the range to the whole of today, taking the date parts from the local clock and
        /// labelling them UTC.
        /// </summary>
        public ProductPrice()
        {
            DateTime n = DateTime.Now;
            _DateFrom = new DateTime(n.Year, n.Month, n.Day, 0, 0, 0, DateTimeKind.Utc);
            _DateTo = new DateTime(n.Year, n.Month, n.Day, 23, 59, 59, DateTimeKind.Utc);
        }

        public override Guid RowID()
        {
            return _ProductPriceID;
        }

        public Guid ProductPriceID { get { return _ProductPriceID; } set { _ProductPriceID = value; } }
        public Guid ProductID { get { return _ProductID; } set { _ProductID = value; } }
        public string Description { get { return _Description; } set { _Description = value; } }
        public double Price { get { return _Price; } set { _Price = value; } }
        public DateTime DateFrom { get { return _DateFrom; } set { _DateFrom = value; } }
        public string DateFromMode { get { return _DateFromMode; } set { _DateFromMode = value; } }
        /// <summary>
        /// Always empty; no season text is kept for the start date.
        /// </summary>
        public string DateFromSeason { get { return ""; } }
        public DateTime DateTo { get { return _DateTo; } set { _DateTo = value; } }
        public string DateToMode { get { return _DateToMode; } set { _DateToMode = value; } }
        public Guid PriceListID { get { return _PriceListID; } set { _PriceListID = value; } }
        /// <summary>
        /// Builds a new PriceList from PriceListID on each read; a null assignment is ignored.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public PriceList PriceList { get { return new PriceList(DBInfo, this.PriceListID); } set { if (value != null) { _PriceListID = value.PriceListID; } } }
        public double Discount { get { return _Discount; } set { _Discount = value; } }
        public double ListPrice { get { return _ListPrice; } set { _ListPrice = value; } }
        public string ProductCategory { get { return _ProductCategory; } set { _ProductCategory = value; } }
        public bool CalculatePrice { get { return _CalculatePrice; } set { _CalculatePrice = value; } }

        /// <summary>
        /// Treats Discount as a percentage off ListPrice and applies it only when CalculatePrice is
        /// true. For example, ListPrice 200 with Discount 15 gives 200 × 85 / 100 = 170. When
        /// CalculatePrice is false, Price is left as set. Save does not call this method.
        /// </summary>
        public void Recalculateprice()
        {
            if (_CalculatePrice)
            {
                _Price = _ListPrice * (100.0 - _Discount) / 100.0;
            }
        }

        public string ProductGroup { get { return productGroup; } set { productGroup = value; } }

        /// <summary>
        /// Only the category "Fertilizer" resolves a name, by building a Fertilizer from
        /// _ProductID; every other category returns an empty string.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public String ProductName
        {
            get
            {
                if (_ProductCategory == "Fertilizer")
                {
                    Fertilizer p = new Fertilizer(DBInfo, _ProductID);
                    return p.FertilizerName;
                }
                return "";
            }
        }

        /// <summary>
        /// Equal dates print a single long date. Otherwise a start year before 1920 counts as no
        /// start and an end year after 2099 as no end, and both together read "indefinitely".
        /// Season modes print the season and year, and other modes print "MMM d, yyyy" in the
        /// current culture. A bounded range joins its two parts with a dash and no spaces, so a
        /// FallFertilizer start with a plain end prints as "Fall yyyy-Dec 31, yyyy".
        /// </summary>
        public string DateRangeString
        {
            get
            {
                string date_range = "";
                // This is exact DateTime equality, ticks included, so a start at 00:00:00 and an
                // end at 23:59:59 on the same day do not take this branch.
                if (this.DateFrom == this.DateTo)
                {

                    date_range = this.DateFrom.ToLongDateString();
                }
                else if (this.DateFrom.Year < 1920)
                {
                    if (this.DateTo.Year > 2099)
                    {
                        date_range = "indefinitely";
                    }
                    else if (this.DateToMode == "FallFertilizer")
                    {
                        date_range = "until Fall " + this.DateTo.ToString("yyyy");
                    }
                    else if (this.DateToMode == "SpringFertilizer")
                    {
                        date_range = "Until Spring " + this.DateTo.ToString("yyyy");
                    }
                    else
                    {
                        date_range = "Until " + this.DateTo.ToString("MMM d, yyyy");
                    }

                }
                else if (this.DateTo.Year > 2099)
                {
                    if (this.DateFromMode == "FallFertilizer")
                    {
                        date_range = "Fall " + this.DateFrom.ToString("yyyy") + " - no end date";
                    }
                    else if (this.DateFromMode == "SpringFertilizer")
                    {
                        date_range = "Spring " + this.DateFrom.ToString("yyyy") + " - no end date";
                    }
                    else
                    {
                        date_range = this.DateFrom.ToString("MMM d, yyyy") + " - no end date";
                    }
                }
                else
                {
                    string datefrom_string = "";
                    if (this.DateFromMode == "FallFertilizer")
                    {
                        datefrom_string = "Fall " + DateFrom.ToString("yyyy");
                    }
                    else if (this.DateFromMode == "SpringFertilizer")
                    {
                        datefrom_string = "Spring " + this.DateFrom.ToString("yyyy");
                    }
                    else
                    {
                        datefrom_string = this.DateFrom.ToString("MMM d, yyyy");
                    }

                    string dateto_string = "";
                    if (this.DateToMode == "FallFertilizer")
                    {
                        dateto_string = "Fall " + DateTo.ToString("yyyy");
                    }
                    else if (this.DateToMode == "SpringFertilizer")
                    {
                        dateto_string = "Spring " + this.DateTo.ToString("yyyy");
                    }
                    else
                    {
                        dateto_string = this.DateTo.ToString("MMM d, yyyy");
                    }

                    date_range = datefrom_string + "-" + dateto_string;
                }
                return date_range;
            }
        }

        public ProductPriceDateTypeEnum DateFromSelectionMode
        {
            get
            {
                // The year alone decides: any year before 1901 reads as NoStartDate whatever the
                // mode string says, so the 1900-01-01 value written below reads back as
                // NoStartDate.
                if (_DateFrom.Year < 1901)
                {
                    return ProductPriceDateTypeEnum.NoStartDate;
                }

                // An empty or unrecognized mode falls through to Date.
                switch (_DateFromMode)
                {
                    case "SpringFertilizer":
                        {
                            return ProductPriceDateTypeEnum.SpringFertilizer;
                        }
                    case "FallFertilizer":
                        {
                            return ProductPriceDateTypeEnum.FallFertilizer;
                        }
                }

                return ProductPriceDateTypeEnum.Date;

            }
            set
            {
                // Enum values without a case here, such as NoEndDate, leave the start date and
                // mode unchanged.
                switch (value)
                {
                    case ProductPriceDateTypeEnum.Date:
                        {
                            _DateFromMode = "";

                            if (_DateFrom.Year < 1901)
                            {
                                // Leaving the no-start value moves the date to 1 January of the
                                // current year; a real date is kept.
                                _DateFrom = new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                            }
                            break;
                        }
                    case ProductPriceDateTypeEnum.SpringFertilizer:
                        {
                            // Spring starts January 1. The date is rewritten only when it is not
                            // already January 1 or is the no-start sentinel. The mode is always
                            // set.
                            if (!((_DateFrom.Month == 1) && (_DateFrom.Day == 1)) || (_DateFrom.Year < 1901))
                            {
                                int year = _DateFrom.Year < 1901 ? DateTime.Now.Year : _DateFrom.Year;
                                _DateFrom = new DateTime(year, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                            }
                            _DateFromMode = "SpringFertilizer";
                            break;
                        }
                    case ProductPriceDateTypeEnum.FallFertilizer:
                        {
                            // Fall starts August 1. The same skip rule applies to the date; the
                            // mode is always set.
                            if (!((_DateFrom.Month == 8) && (_DateFrom.Day == 1)) || (_DateFrom.Year < 1901))
                            {
                                int year = _DateFrom.Year < 1901 ? DateTime.Now.Year : _DateFrom.Year;
                                _DateFrom = new DateTime(year, 8, 1, 0, 0, 0, DateTimeKind.Utc);
                            }
                            _DateFromMode = "FallFertilizer";
                            break;
                        }
                    case ProductPriceDateTypeEnum.NoStartDate:
                        {
                            // A date that already reads as no start is left untouched, mode string
                            // included. Otherwise the date becomes 1900-01-01 and the mode is
                            // cleared.
                            if (_DateFrom.Year > 1900)
                            {
                                _DateFrom = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                                _DateFromMode = "";
                            }
                            break;
                        }
                }


            }
        }

        public ProductPriceDateTypeEnum DateToSelectionMode
        {
            get
            {
                // Years from 2100 on read as NoEndDate regardless of mode, which matches the
                // 2100-01-01 value that NoEndDate writes.
                if (_DateTo.Year >= 2100)
                {
                    return ProductPriceDateTypeEnum.NoEndDate;
                }

                switch (_DateToMode)
                {
                    case "SpringFertilizer":
                        {
                            return ProductPriceDateTypeEnum.SpringFertilizer;
                        }
                    case "FallFertilizer":
                        {
                            return ProductPriceDateTypeEnum.FallFertilizer;
                        }
                }

                return ProductPriceDateTypeEnum.Date;

            }
            set
            {
                // Values without a case here, such as NoStartDate, change nothing.
                switch (value)
                {
                    case ProductPriceDateTypeEnum.Date:
                        {
                            // Clears the mode. A no-end date is replaced with 1 January of the
                            // current year at midnight, while a real date is kept.
                            _DateToMode = "";
                            if (_DateTo.Year >= 2100)
                            {
                                _DateTo = new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                            }
                            break;
                        }
                    case ProductPriceDateTypeEnum.SpringFertilizer:
                        {
                            // The spring end is 31 July at 23:59:59 and the fall end below is 31
                            // December at 23:59:59. A date already on that day, with a year before
                            // 2100, keeps its year and time.
                            if (!(_DateTo.Month == 7 && _DateTo.Day == 31) || _DateTo.Year >= 2100)
                            {
                                // A sentinel year (before 1901 or 2100 and later) is swapped for
                                // the current year.
                                int year = (_DateTo.Year < 1901 || _DateTo.Year >= 2100) ? DateTime.Now.Year : _DateTo.Year;
                                _DateTo = new DateTime(year, 7, 31, 23, 59, 59, DateTimeKind.Utc);
                            }
                            _DateToMode = "SpringFertilizer";
                            break;
                        }
                    case ProductPriceDateTypeEnum.FallFertilizer:
                        {
                            if (!(_DateTo.Month == 12 && _DateTo.Day == 31) || _DateTo.Year >= 2100)
                            {
                                int year = (_DateTo.Year < 1901 || _DateTo.Year >= 2100) ? DateTime.Now.Year : _DateTo.Year;
                                _DateTo = new DateTime(year, 12, 31, 23, 59, 59, DateTimeKind.Utc);
                            }
                            _DateToMode = "FallFertilizer";
                            break;
                        }
                    case ProductPriceDateTypeEnum.NoEndDate:
                        {
                            // Only a date before 2100 is moved to 2100-01-01 with its mode
                            // cleared; an existing no-end date keeps its mode string.
                            if (_DateTo.Year < 2100)
                            {
                                _DateTo = new DateTime(2100, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                                _DateToMode = "";
                            }
                            break;
                        }
                }

            }
        }

    }
}
