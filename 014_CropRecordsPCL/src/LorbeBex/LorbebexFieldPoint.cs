/*
 * Holds one field-survey point: its position, raw and compensated EC readings, GPS quality values,
 * border-generation flags with overridden twins, and farm labels. Clone builds a new point by
 * listing the properties one by one. CloneAndRemoveNaNsBecauseImJsoningThisObject starts from that
 * clone and swaps NaN doubles for a caller-chosen value before serialization, leaving the source
 * point unchanged.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.LorbeBex
{
    public class LorbebexFieldPoint
    {
        public string pointType { get; set; } = "";
        /// <summary>
        /// Double.MinValue marks a double that has not been set, so this and the other doubles that
        /// default to it can be tested against that sentinel.
        /// </summary>
        public double lat { get; set; } = Double.MinValue;
        public double lon { get; set; } = Double.MinValue;
        public double ec05 { get; set; } = Double.MinValue;
        public double ec10 { get; set; } = Double.MinValue;
        public double compensated_ec05 { get; set; } = Double.MinValue;
        public double compensated_ec10 { get; set; } = Double.MinValue;
        public Guid lorbebexpointid { get; set; }
        public DateTime dt { get; set; } = DateTime.MinValue;
        public bool point05Valid { get; set; }
        public bool point10Valid { get; set; }
        /// <summary>
        /// The offset as recorded in the field is kept apart from borderOffsetOverridden__feet, so
        /// storing an override leaves the field value in place.
        /// </summary>
        public double borderOffsetAsDefinedByDriverInField__feet { get; set; } = Double.MinValue;

        // if user commits a change to the border offset, it is stored here.
        public double borderOffsetOverridden__feet { get; set; } = Double.MinValue;

        public bool borderGenerationPaused { get; set; }
        public bool borderGenerationStart { get; set; }
        public bool borderGenerationEnd { get; set; }

        /// <summary>
        /// Paired by name with the three flags above; Clone copies both sets separately.
        /// </summary>
        public bool borderGenerationPausedOverridden { get; set; }
        public bool borderGenerationStartOverridden { get; set; }
        public bool borderGenerationEndOverridden { get; set; }

        public string originalBorderOffsetPassed { get; set; } = String.Empty;

        public string originalBorderOffsetPassedOverridden { get; set; } = String.Empty;


        public bool workWithThisPoint { get; set; } // used for manual calibration to determine if you should or should not use a given point
        public double speed { get; set; }
        public double satellites { get; set; }
        public double hdop { get; set; }
        public double vdop { get; set; }
        /// <summary>
        /// null! only silences nullable warnings; these strings are still null at runtime until
        /// something assigns them.
        /// </summary>
        public string rtk { get; set; } = null!;
        public double fix { get; set; }

        public string heightofgeoid { get; set; } = null!;
        public int gtk_idx { get; set; }
        public string rtkgmod { get; set; } = null!;


        public double trackingAngle { get; set; } = Double.MinValue;
        public string farmName { get; set; } = String.Empty;
        public string fieldName { get; set; } = String.Empty;
        public string landLocation { get; set; } = String.Empty;
        public string lorbebexName { get; set; } = String.Empty;
        /// <summary>
        /// Defaults to half of double.MinValue, so it differs from the Double.MinValue sentinel
        /// used by the other doubles.
        /// </summary>
        public double mySecretConvertedNaNValue { get; set; } = double.MinValue / 2;
        public string note { get; set; } = String.Empty;
        public double height { get; set; } = Double.MinValue;
        public string email { get; set; } = String.Empty;


        /// <summary>
        /// Builds a new point by naming each property in an object initializer, so a property added
        /// to the class is copied only once it is listed here. String properties refer to the same
        /// instances, and because .NET strings are immutable neither copy can change the other's
        /// text.
        /// </summary>
        public LorbebexFieldPoint Clone()
        {
            return new LorbebexFieldPoint()
            {
                lat = lat,
                lon = lon,
                ec05 = ec05,
                ec10 = ec10,
                lorbebexpointid = lorbebexpointid,
                compensated_ec05 = compensated_ec05,
                compensated_ec10 = compensated_ec10,
                dt = dt,
                point05Valid = point05Valid,
                point10Valid = point10Valid,
                borderOffsetAsDefinedByDriverInField__feet = borderOffsetAsDefinedByDriverInField__feet,
                borderGenerationPaused = borderGenerationPaused,
                borderGenerationStart = borderGenerationStart,
                borderGenerationEnd = borderGenerationEnd,
                borderOffsetOverridden__feet = borderOffsetOverridden__feet,
                borderGenerationPausedOverridden = borderGenerationPausedOverridden,
                borderGenerationStartOverridden = borderGenerationStartOverridden,
                borderGenerationEndOverridden = borderGenerationEndOverridden,
                workWithThisPoint = workWithThisPoint,
                originalBorderOffsetPassed = originalBorderOffsetPassed,
                originalBorderOffsetPassedOverridden = originalBorderOffsetPassedOverridden,
                trackingAngle = trackingAngle,
                farmName = farmName,
                fieldName = fieldName,
                landLocation = landLocation,
                lorbebexName = lorbebexName,
                 note = note,
                height = height,
                pointType = pointType,
                speed = speed,
                satellites = satellites,
                hdop = hdop,
                vdop = vdop,
                rtk = rtk,
                fix = fix,
                email = email,
                heightofgeoid = heightofgeoid,
                rtkgmod = rtkgmod
            };
        }

        /// <summary>
        /// JSON has no literal for NaN, so this returns a clone in which each of the ten checked
        /// doubles that is NaN becomes alternativeValue. For example, lat NaN with alternativeValue
        /// -1 gives lat -1, while a non-NaN value such as ec05 12.5 passes through unchanged.
        /// </summary>
        public LorbebexFieldPoint CloneAndRemoveNaNsBecauseImJsoningThisObject(double alternativeValue)
        {
            // Working on the clone leaves the caller's point holding its original NaN values.
            var result = Clone();

            // replace all the doubles that are NaN with the alternative value

            if(Double.IsNaN(result.lat)) { result.lat = alternativeValue; }
            if(Double.IsNaN(result.lon)) { result.lon = alternativeValue; }
            if(Double.IsNaN(result.ec05)) { result.ec05 = alternativeValue; }
            if(Double.IsNaN(result.ec10)) { result.ec10 = alternativeValue; }
            if(Double.IsNaN(result.compensated_ec05)) { result.compensated_ec05 = alternativeValue; }
            if(Double.IsNaN(result.compensated_ec10)) { result.compensated_ec10 = alternativeValue; }
            if(Double.IsNaN(result.borderOffsetAsDefinedByDriverInField__feet)) { result.borderOffsetAsDefinedByDriverInField__feet = alternativeValue; }
            if(Double.IsNaN(result.borderOffsetOverridden__feet)) { result.borderOffsetOverridden__feet = alternativeValue; }
            if(Double.IsNaN(result.trackingAngle)) { result.trackingAngle = alternativeValue; }
            if(Double.IsNaN(result.height)) { result.height = alternativeValue; }
            
            return result;
        }
    }
}
