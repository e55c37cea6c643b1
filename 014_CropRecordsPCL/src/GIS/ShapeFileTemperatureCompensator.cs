/*
 * Adds temperature-compensated copies of sensor columns to a shapefile's table in place and
 * returns the same object. For "EM38" it adds EC_Shal_Co and EC_Deep_Co, for "TSM" four TSMxx_Co
 * columns, and for "VERIS" or any other type it changes nothing. Each new value is raw + factor ×
 * (median column temperature − row temperature), so with a positive factor, rows colder than the
 * median are raised and warmer rows are lowered.
 */
using System;

namespace CropRecordsPCL.GIS
{
    public class ShapeFileTemperatureCompensator
    {
        /// <summary>
        /// Method for temperature compensating the data based on temperature shapefile compensation  factor
        /// 
        /// </summary>
        /// <param name="shp">The original shapefile, EC only.</param>
        /// <param name="TemperatureShapefileCompensationFactor">The factor to use on temperature shapefile compensation</param>
        /// <returns></returns>
        public static ShapeFile TemperatureCompensateAccordingToWellaTraCompensationMethod(ShapeFile shp, double TemperatureShapefileCompensationFactor)
        {
            // The type match uses string equality, so it is exact and case-sensitive.
            if (shp.TypeOfShapeFile == "EM38")
            {
                var EC_Shal_Co = "EC_Shal_Co";
                var EC_Deep_Co = "EC_Deep_Co";

                // The check runs before any column is appended, so a second call throws and leaves
                // the table as it was instead of adding duplicate columns.
                if (shp.DoesColumnExist(EC_Shal_Co) || shp.DoesColumnExist(EC_Deep_Co))
                {
                    throw new Exception("This shapefile has already been compensated. Not proceeding.");
                }
                // Both new columns are numeric, 20 characters wide with 8 decimals.
                CR_DBF_Column c = new CR_DBF_Column();
                c.ColumnType = CR_DBF_ColumnType.Number;
                c.DecimalCount = 8;
                c.FieldLength = 20;
                c.FieldName = "EC_Shal_Co";

                CR_DBF_Column c1 = new CR_DBF_Column();
                c1.ColumnType = CR_DBF_ColumnType.Number;
                c1.DecimalCount = 8;
                c1.FieldLength = 20;
                c1.FieldName = "EC_Deep_Co";


                // The columns must exist before the loop, because EditValue writes into them.
                shp.AppendColumn(c);
                shp.AppendColumn(c1);

                // Despite the ave_ names these are medians, and they are taken once so every row
                // is compared with the same reference.
                var ave_Temp_0_05 = shp.median("Temp05");
                var ave_Temp_1 = shp.median("Temp1");

                for (int i = 0; i < shp.RowCount(); i++)
                {
                    var x = shp.GetValue("Temp05", i);
                    var y = shp.GetValue("Temp1", i);
                    // Shallow EC pairs with Temp05 and deep EC with Temp1; e.g. factor 0.02,
                    // median Temp05 20, row Temp05 25 and EC_Shallow 30 give 30 + 0.02 × (20 − 25)
                    // = 29.9.
                    shp.EditValue("EC_Shal_Co", i, shp.GetValue("EC_Shallow", i) + TemperatureShapefileCompensationFactor * (ave_Temp_0_05 - x));
                    shp.EditValue("EC_Deep_Co", i, shp.GetValue("EC_Deep", i) + TemperatureShapefileCompensationFactor * (ave_Temp_1 - y));
                }
            }
            else if (shp.TypeOfShapeFile == "TSM")
            {
                var TSM05_Co = "TSM05_Co";
                var TSM07_Co = "TSM07_Co";
                var TSM09_Co = "TSM09_Co";
                var TSM11_Co = "TSM11_Co";
                if (shp.DoesColumnExist(TSM05_Co) || shp.DoesColumnExist(TSM07_Co) ||
                    shp.DoesColumnExist(TSM09_Co) ||
                    shp.DoesColumnExist(TSM11_Co))
                {
                    throw new Exception("This shapefile has already been compensated. Not proceeding.");
                }
                CR_DBF_Column tsm05 = new CR_DBF_Column();
                tsm05.ColumnType = CR_DBF_ColumnType.Number;
                tsm05.DecimalCount = 8;
                tsm05.FieldLength = 20;
                tsm05.FieldName = TSM05_Co;

                CR_DBF_Column tsm07 = new CR_DBF_Column();
                tsm07.ColumnType = CR_DBF_ColumnType.Number;
                tsm07.DecimalCount = 8;
                tsm07.FieldLength = 20;
                tsm07.FieldName = TSM07_Co;

                CR_DBF_Column tsm09 = new CR_DBF_Column();
                tsm09.ColumnType = CR_DBF_ColumnType.Number;
                tsm09.DecimalCount = 8;
                tsm09.FieldLength = 20;
                tsm09.FieldName = TSM09_Co;

                CR_DBF_Column tsm11 = new CR_DBF_Column();
                tsm11.ColumnType = CR_DBF_ColumnType.Number;
                tsm11.DecimalCount = 8;
                tsm11.FieldLength = 20;
                tsm11.FieldName = TSM11_Co;


                shp.AppendColumn(tsm05);
                shp.AppendColumn(tsm07);
                shp.AppendColumn(tsm09);
                shp.AppendColumn(tsm11);

                // One median of the Temp column serves all four TSM readings.
                var Temp = shp.median("Temp");
                for (int i = 0; i < shp.RowCount(); i++)
                {
                    var t = shp.GetValue("Temp", i);
                    // Each of TSMQP05 to TSMQP11 receives the same offset, factor × (Temp median −
                    // row Temp).
                    shp.EditValue("TSM05_Co", i, shp.GetValue("TSMQP05", i) + TemperatureShapefileCompensationFactor * (Temp - t));
                    shp.EditValue("TSM07_Co", i, shp.GetValue("TSMQP07", i) + TemperatureShapefileCompensationFactor * (Temp - t));
                    shp.EditValue("TSM09_Co", i, shp.GetValue("TSMQP09", i) + TemperatureShapefileCompensationFactor * (Temp - t));
                    shp.EditValue("TSM11_Co", i, shp.GetValue("TSMQP11", i) + TemperatureShapefileCompensationFactor * (Temp - t));
                }
            }
            else if (shp.TypeOfShapeFile == "VERIS")
            {
            }
            // The caller's instance is returned, now carrying any added columns.
            return shp;
        }
    }
}
