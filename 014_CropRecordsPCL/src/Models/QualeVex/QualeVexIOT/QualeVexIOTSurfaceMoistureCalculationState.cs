/*
 * Holds the moisture and drying-stage state that the surface moisture calculator carries from one
 * step to the next. A state comes from Initial or Restore; the calculator changes only a Copy,
 * calling UpdateStage before UpdateTheta, and exposes that copy. While StageTwoDays is zero the
 * surface is in stage one, and stage two accumulates time, evaporation and rain until rain catches
 * up.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT
{
    public class QualeVexIOTSurfaceMoistureCalculationState
    {
        /// <summary>
        /// New states start at 80% of field capacity, e.g. 0.30 → 0.24.
        /// </summary>
        private const double InitialThetaFactor = 0.8;

        private const double RainfallReplenishThreshold = 0.9;

        public bool StageOne => StageTwoDays == 0;

        public double StageTwoDays => _stageTwoDays;

        public double StageTwoEvapAccum => _stageTwoEvapAccum;

        public double StageTwoRainAccum => _stageTwoRainAccum;

        /// <summary>
        /// Starts with no stage-two history and a threshold, _esu, derived from the profile's Tau.
        /// </summary>
        public static QualeVexIOTSurfaceMoistureCalculationState Initial
        (
            IQualeVexIOTSoilProfileProperties profile
        )
        {
            var state = new QualeVexIOTSurfaceMoistureCalculationState
            {
                _theta = InitialThetaFactor * profile.FieldCapacity,
                _esu = 0.009 * Math.Pow(profile.Tau, 0.42),
                _stageTwoDays = 0,
                _stageTwoEvapAccum = 0,
                _stageTwoRainAccum = 0
            };

            return state;
        }

        /// <summary>
        /// A non-null previousTheta replaces the initial theta, _esu is recomputed from Tau, and
        /// the counters come from persistedState.
        /// </summary>
        public static QualeVexIOTSurfaceMoistureCalculationState Restore
        (
            IQualeVexIOTSoilProfileProperties profile,
            double? previousTheta,
            IQualeVexIOTSurfaceEstimationStateProperties persistedState
        )
        {
            var state = new QualeVexIOTSurfaceMoistureCalculationState
            {
                _theta = previousTheta ?? (InitialThetaFactor * profile.FieldCapacity),
                _esu = 0.009 * Math.Pow(profile.Tau, 0.42),
                _stageTwoDays = persistedState.StageTwoDays,
                _stageTwoEvapAccum = persistedState.StageTwoEvapAccum,
                _stageTwoRainAccum = persistedState.StageTwoRainAccum
            };

            return state;
        }

        /// <summary>
        /// Field-by-field copy, so a calculation can change its own state without touching the one
        /// it was given.
        /// </summary>
        public QualeVexIOTSurfaceMoistureCalculationState Copy
        ()
        {
            var copy = new QualeVexIOTSurfaceMoistureCalculationState
            {
                _theta = _theta,
                _esu = _esu,
                _stageTwoDays = _stageTwoDays,
                _stageTwoEvapAccum = _stageTwoEvapAccum,
                _stageTwoRainAccum = _stageTwoRainAccum
            };

            return copy;
        }

        /// <summary>
        /// Water stored in the layer, e.g. theta 0.25 over 0.2 m → 0.05.
        /// </summary>
        public double GetSwcPrev
        (
            double depthMeters
        )
        {
            return _theta * depthMeters;
        }

        public void UpdateStage
        (
            double timestepDays,
            double evap,
            double rainMeters,
            double swcPrevMinusEvap
        )
        {
            // Stage one clears the totals every step. Stage two starts, seeded with this step's
            // values, only when the water left after evaporation is at or below _esu.
            if (StageOne)
            {
                _stageTwoEvapAccum = 0;
                _stageTwoRainAccum = 0;

                if (swcPrevMinusEvap <= _esu)
                {
                    _stageTwoDays = timestepDays;
                    _stageTwoEvapAccum = evap;
                    _stageTwoRainAccum = rainMeters;
                }

                return;
            }

            _stageTwoDays += timestepDays;
            _stageTwoEvapAccum += evap;
            _stageTwoRainAccum += rainMeters;

            // Rain reaching 90% of the accumulated evaporation resets all three counters, e.g.
            // 0.0036 of rain against 0.004 of evaporation.
            if (_stageTwoRainAccum >= RainfallReplenishThreshold * _stageTwoEvapAccum)
            {
                _stageTwoDays = 0;
                _stageTwoEvapAccum = 0;
                _stageTwoRainAccum = 0;
            }
        }

        public void UpdateTheta
        (
            double newTheta
        )
        {
            _theta = newTheta;
        }

        private double _theta;

        private double _esu;

        private double _stageTwoDays;

        private double _stageTwoEvapAccum;

        private double _stageTwoRainAccum;
    }
}
