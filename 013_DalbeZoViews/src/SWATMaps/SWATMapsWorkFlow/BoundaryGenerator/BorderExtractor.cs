/*
 * Turns a recorded sequence of field points into closed border rings. GetBorders walks the points
 * once as a three-state machine (idle, recording, paused) driven by each point's start, end and
 * paused flags. While recording, each added point is moved sideways by its border offset through
 * LorbebexFieldPointTranslator and appended to the current ring. An end point closes the ring by
 * appending its own translated point and then the ring's first point again, and the ring is added
 * to the result. Points not marked to work with are skipped, and input that finishes while a ring
 * is still open throws.
 */
using CoordinateSharp;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.LorbeBex;
using System.Reflection;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.BoundaryGenerator
{
    public class BorderExtractor
    {
        public static List<List<LorbebexFieldPoint>> GetBorders(List<LorbebexFieldPoint> masterPoints)
        {
            List<List<LorbebexFieldPoint>> borders = new List<List<LorbebexFieldPoint>>();

            var workingBorder = new List<LorbebexFieldPoint>();

            // Exactly one of these three flags is true at any time. endedLastTime means idle,
            // startedNotPausedLastTime means recording, and startedPausedLastTime means paused;
            // the walk begins idle.
            bool endedLastTime = true;
            bool startedNotPausedLastTime = false;
            bool startedPausedLastTime = false;
            // Zero-based position of the current point in masterPoints, used only in log lines. It
            // is advanced before the skip check, so skipped points still count.
            int pointDebugLinesLastPointIndex = -1;
            // Holds the translated first point of the open ring so it can be appended again when
            // the ring ends.
            var borderDebugLinesStartPoint = new LorbebexFieldPoint();

            foreach (var point in masterPoints)
            {
                pointDebugLinesLastPointIndex++;
                // Points with workWithThisPoint false are skipped in every state and never change
                // the state.
                if (!point.workWithThisPoint)
                {
                    continue;
                }

                // Only a start-flagged point leaves the idle state; while idle, every other point
                // falls through all branches and is dropped. A point flagged both start and end
                // while idle starts a ring and does not end it.
                if (endedLastTime &&
                    point.borderGenerationStart)
                {
                    endedLastTime = false;
                    startedNotPausedLastTime = true;
                    TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
                                          MethodBase.GetCurrentMethod().Name +
                                          ": Starting border at point " + pointDebugLinesLastPointIndex +
                                          ": " + point.lat + "," + point.lon + ".");

                    LorbebexFieldPoint borderDebugLinePoint;
                    // The overridden offset wins unless it is NaN or double.MinValue, both of
                    // which mean no override; in that case the driver's in-field offset is used.
                    // The same choice repeats for every translated point below.
                    if (double.IsNaN(point.borderOffsetOverridden__feet) ||
                        point.borderOffsetOverridden__feet == double.MinValue)
                    {
                        borderDebugLinePoint = LorbebexFieldPointTranslator.TranslatePoint(point.lat, point.lon,
                          point.borderOffsetAsDefinedByDriverInField__feet, point.trackingAngle);
                    }
                    else
                    {
                        borderDebugLinePoint = LorbebexFieldPointTranslator.TranslatePoint(point.lat, point.lon,
                          point.borderOffsetOverridden__feet, point.trackingAngle);
                    }

                    borderDebugLinesStartPoint = borderDebugLinePoint;
                    // Example: points S, A, B, E (end) give the ring S', A', B', E', S', where '
                    // marks the translated point, so the first and last vertices match and the
                    // ring is closed.
                    workingBorder.Add(borderDebugLinePoint);
                }
                else
                if (startedPausedLastTime)
                {
                    // While paused, points still flagged as paused are dropped, so the ring gets
                    // no vertices from the paused stretch.
                    if (point.borderGenerationPaused)
                    {
                        TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
                                              MethodBase.GetCurrentMethod().Name + ": Ignoring paused point at " +
                                              pointDebugLinesLastPointIndex +
                                              ": " + point.lat + "," + point.lon + ".");
                        continue;
                    }

                    // An end point while paused both ends the pause and closes the ring, the same
                    // as an end while recording.
                    if (point.borderGenerationEnd)
                    {
                        startedPausedLastTime = false;
                        startedNotPausedLastTime = false;
                        endedLastTime = true;

                        LorbebexFieldPoint borderDebugLinePoint;
                        if (double.IsNaN(point.borderOffsetOverridden__feet) ||
                            point.borderOffsetOverridden__feet == double.MinValue)
                        {
                            borderDebugLinePoint = LorbebexFieldPointTranslator.TranslatePoint(point.lat, point.lon,
                              point.borderOffsetAsDefinedByDriverInField__feet, point.trackingAngle);
                        }
                        else
                        {
                            borderDebugLinePoint = LorbebexFieldPointTranslator.TranslatePoint(point.lat, point.lon,
                              point.borderOffsetOverridden__feet, point.trackingAngle);
                        }

                        TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
                                              MethodBase.GetCurrentMethod().Name +
                                              ": Ending pause and Ending border at point " +
                                              pointDebugLinesLastPointIndex +
                                              ": " + point.lat + "," + point.lon + ".");
                        workingBorder.Add(borderDebugLinePoint);
                        // A fresh LorbebexFieldPoint is taken to have NaN coordinates, which means
                        // no start was recorded. The start is re-added only when at least one
                        // coordinate is set.
                        if (!double.IsNaN(borderDebugLinesStartPoint.lat) ||
                            !double.IsNaN(borderDebugLinesStartPoint.lon))
                        {
                            TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
                                                  MethodBase.GetCurrentMethod().Name + ": Adding start point " +
                                                  pointDebugLinesLastPointIndex + ": " +
                                                  borderDebugLinesStartPoint.lat + "," + borderDebugLinesStartPoint.lon +
                                                  ".");
                            workingBorder.Add(borderDebugLinesStartPoint);
                        }

                        // The finished ring is stored and fresh working state is created, so later
                        // rings never share a list with this one.
                        borders.Add(workingBorder);
                        workingBorder = new List<LorbebexFieldPoint>();
                        borderDebugLinesStartPoint = new LorbebexFieldPoint();
                        endedLastTime = true;
                        startedNotPausedLastTime = false;
                    }
                    else
                    {
                        // Any point that is neither paused nor an end resumes recording and is
                        // added, including one flagged as a start.
                        startedNotPausedLastTime = true;
                        startedPausedLastTime = false;

                        LorbebexFieldPoint borderDebugLinePoint;
                        if (double.IsNaN(point.borderOffsetOverridden__feet) ||
                            point.borderOffsetOverridden__feet == double.MinValue)
                        {
                            borderDebugLinePoint = LorbebexFieldPointTranslator.TranslatePoint(point.lat, point.lon,
                              point.borderOffsetAsDefinedByDriverInField__feet, point.trackingAngle);
                        }
                        else
                        {
                            borderDebugLinePoint = LorbebexFieldPointTranslator.TranslatePoint(point.lat, point.lon,
                              point.borderOffsetOverridden__feet, point.trackingAngle);
                        }

                        TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
                                              MethodBase.GetCurrentMethod().Name + ": Resumed border at point " +
                                              pointDebugLinesLastPointIndex +
                                              ": " + point.lat + "," + point.lon + ".");
                        workingBorder.Add(borderDebugLinePoint);
                    }
                }
                else
                if (startedNotPausedLastTime)
                {
                    // End is tested before pause, so a point flagged both end and paused closes
                    // the ring rather than pausing it.
                    if (point.borderGenerationEnd)
                    {
                        startedNotPausedLastTime = false;
                        endedLastTime = true;

                        LorbebexFieldPoint borderDebugLinePoint;
                        if (double.IsNaN(point.borderOffsetOverridden__feet) ||
                            point.borderOffsetOverridden__feet == double.MinValue)
                        {
                            borderDebugLinePoint = LorbebexFieldPointTranslator.TranslatePoint(point.lat, point.lon,
                              point.borderOffsetAsDefinedByDriverInField__feet, point.trackingAngle);
                        }
                        else
                        {
                            borderDebugLinePoint = LorbebexFieldPointTranslator.TranslatePoint(point.lat, point.lon,
                              point.borderOffsetOverridden__feet, point.trackingAngle);
                        }

                        TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
                                              MethodBase.GetCurrentMethod().Name + ": Ending border at point " +
                                              pointDebugLinesLastPointIndex +
                                              ": " + point.lat + "," + point.lon + ".");
                        workingBorder.Add(borderDebugLinePoint);
                        if (!double.IsNaN(borderDebugLinesStartPoint.lat) ||
                            !double.IsNaN(borderDebugLinesStartPoint.lon))
                        {
                            TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
                                                  MethodBase.GetCurrentMethod().Name + ": Adding start point " +
                                                  pointDebugLinesLastPointIndex + ": " +
                                                  borderDebugLinesStartPoint.lat + "," + borderDebugLinesStartPoint.lon +
                                                  ".");
                            workingBorder.Add(borderDebugLinesStartPoint);
                        }

                        borders.Add(workingBorder);
                        workingBorder = new List<LorbebexFieldPoint>();
                        borderDebugLinesStartPoint = new LorbebexFieldPoint();
                        endedLastTime = true;
                        startedNotPausedLastTime = false;
                    }
                    else
                    {
                        // The pausing point itself is not added to the ring. Example: points S, A,
                        // P (paused), Q (paused), R, E (end) give the ring S', A', R', E', S'.
                        if (point.borderGenerationPaused)
                        {
                            TimeStamped.WriteLine(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
                                                  MethodBase.GetCurrentMethod().Name + ": Pausing border at point " +
                                                  pointDebugLinesLastPointIndex + ".");
                            startedNotPausedLastTime = false;
                            startedPausedLastTime = true;
                        }
                        else
                        {
                            LorbebexFieldPoint borderDebugLinePoint;
                            if (double.IsNaN(point.borderOffsetOverridden__feet) ||
                                point.borderOffsetOverridden__feet == double.MinValue)
                            {
                                borderDebugLinePoint = LorbebexFieldPointTranslator.TranslatePoint(point.lat, point.lon,
                                    point.borderOffsetAsDefinedByDriverInField__feet, point.trackingAngle);
                            }
                            else
                            {
                                borderDebugLinePoint = LorbebexFieldPointTranslator.TranslatePoint(point.lat, point.lon,
                                  point.borderOffsetOverridden__feet, point.trackingAngle);
                            }

                            // A start flag seen while already recording is not checked, so such a
                            // point is added as an ordinary vertex.
                            workingBorder.Add(borderDebugLinePoint);
                        }
                    }
                }
            }

            // Reaching the end while recording or paused throws, and the partly built ring is not
            // returned. Input with no start points, including an empty list, returns an empty
            // list.
            if (endedLastTime == false)
            {
                throw new Exception(
                  "Border has not finished being recorded in the points above. You might want to increase the end time to catch all the points.");
            }

            return borders;
        }
    }
}
