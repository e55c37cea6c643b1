/*
 * Returns one soil-moisture percentage for a field at 12, 24, 36 or 48 inches, taken from the
 * newest weather record fetched for the farming season. The injected
 * WeatherDetailsServerDataRetriever supplies the records. The method reads the SoilMoisture
 * percentage columns of the newest record and, for the deeper depths, blends two neighbouring
 * columns by a fixed fraction.
 */
using CropRecordsPCL.WaterModel;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    [CropRecordsPCL.SRDISingleton]
    public class SoilMoisturePercentageRetriever
    {
        private WeatherDetailsServerDataRetriever weatherDetailsServerDataRetriever;

        public SoilMoisturePercentageRetriever(WeatherDetailsServerDataRetriever weatherDetailsServerDataRetriever)
        {
            this.weatherDetailsServerDataRetriever = weatherDetailsServerDataRetriever;
        }

        public async System.Threading.Tasks.Task<double> WhatIsTheMoisturePercentageAt(
                int depthInInches,
                CropRecordsPCL.Models.IField field,
                CropRecordsPCL.Models.IFieldHydrology fieldHydrology,
                System.DateTime farmingSeasonStart,
                System.DateTime farmingSeasonEnd)
        {

            // An end no more than one hour after the start throws, so a season running from 08:00
            // to 09:00 is rejected while 08:00 to 09:01 passes.
            if (farmingSeasonEnd <= farmingSeasonStart.AddHours(1))
            {
                throw new System.Exception("Error 87SA8m62amk5eeiR7V: Please make the farming season end date at least one hour after the farming season start date by modifying one of the values to suit. It is not possible to model the water before the season start at the moment.");
            }

            var weatherDetails =
                await weatherDetailsServerDataRetriever.GetNewWeatherDetails_V2(
                    field.FieldID,
                    fieldHydrology,
                    farmingSeasonStart,
                    farmingSeasonEnd);

            System.DateTime curDT = System.DateTime.MinValue;
            double retVal = double.MinValue;

            // Only a record strictly newer than the current one replaces retVal. Among records
            // sharing the latest ObservationDT the first one in the list wins, and list order does
            // not otherwise matter.
            foreach (var d in weatherDetails)
            {
                if (curDT < d.ObservationDT)
                {
                    curDT = d.ObservationDT;
                    if (depthInInches == 12)
                    {
                        retVal =
                            d.SoilMoisture03__percentage;
                    }
                    else
                    {
                        if (depthInInches == 24)
                        {
                            // At 24 inches the value takes one fifth of the step from column 04 to
                            // column 05: with 04 = 30 and 05 = 40 the result is 30 + 10 / 5 = 32.
                            double twelveToSixteenInches = (d.SoilMoisture05__percentage - d.SoilMoisture04__percentage) / 5;
                            retVal = d.SoilMoisture04__percentage + twelveToSixteenInches;
                        }
                        else
                        {
                            if (depthInInches == 36)
                            {
                                // At 36 inches the value takes four fifths of the same step,
                                // giving 30 + 8 = 38 for the numbers above.
                                double twentyToTwentySixInches = ((d.SoilMoisture05__percentage - d.SoilMoisture04__percentage) / 5) * 4;
                                retVal = d.SoilMoisture04__percentage + twentyToTwentySixInches;
                            }
                            else
                            {
                                if (depthInInches == 48)
                                {
                                    // At 48 inches the value starts from column 05 and adds two
                                    // fifths of the step to column 06: with 05 = 40 and 06 = 35
                                    // the result is 40 + (-5 / 5) * 2 = 38.
                                    double twentyTwoToThirtySixInches = ((d.SoilMoisture06__percentage - d.SoilMoisture05__percentage) / 5) * 2;
                                    retVal = d.SoilMoisture05__percentage + twentyTwoToThirtySixInches;
                                }
                                else
                                {
                                    // Any other depth throws here on the first record processed.
                                    // If no records come back, the loop never runs and the
                                    // no-values error below is thrown instead.
                                    throw new System.Exception("Error F5X2257b32GfcNWpBR: depth in inches not specified as 12,24,36,48 inches.");
                                }
                            }
                        }
                    }
                }
            }
            // retVal still holding double.MinValue means no record set a value, as when the query
            // returns no records.
            if (retVal == double.MinValue)
            {
                throw new System.Exception("Error K2cToeJ92J9J8vDM5J: There were no soil moisture values returned from the weather query - either no weather data available or date range was wrong/too small.");
            }
            return retVal;
        }
    }
}
