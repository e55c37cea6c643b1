/*
 * Collects timing for a sync request. Each timing point stores its UTC creation time and the
 * milliseconds since the previous point, while general timings hold durations supplied by the
 * caller. The first point records 0 elapsed because there is no earlier stamp.
 */
namespace CropRecordsPCL.FileSync;

public class CRFileSyncRequestTiming {
	public List<CRFleSyncRequestTimingPoint> TimingPoints = [];
	public List<CRFleSyncRequestGeneralTiming> GeneralTiming = [];
	public void AddTimingPoint(string description) {
		var timingPoint = new CRFleSyncRequestTimingPoint(description, previousTimeStamp);
		TimingPoints.Add(timingPoint);
		// The stamp is kept after adding, so the next point measures from this one.
		previousTimeStamp = timingPoint.TimeStamp;
	}
	public void AddGeneralTiming(string description, double elapsedMilliseconds) {
		var timingPoint = new CRFleSyncRequestGeneralTiming(description, elapsedMilliseconds);
		GeneralTiming.Add(timingPoint);
	}
	DateTime? previousTimeStamp = null;
}
public class CRFleSyncRequestTimingPoint {
	public CRFleSyncRequestTimingPoint(string description, DateTime? previousTimeStamp) {
		Description = description;
		if (previousTimeStamp != null) {
			// The TimeStamp initializer runs before the constructor body, so it is already set
			// here. For example, points at 10.000 s and 10.250 s give 250 for the second point.
			ElapsedMilliseconds = (TimeStamp - previousTimeStamp).GetValueOrDefault().TotalMilliseconds;
		}
	}
	public string Description { get; }
	public double ElapsedMilliseconds {  get; }
	public DateTime TimeStamp { get; } = DateTime.UtcNow;
}
public class CRFleSyncRequestGeneralTiming(string description, double elapsedMilliseconds) {
	public string Description { get; } = description;
	public double ElapsedMilliseconds { get; } = elapsedMilliseconds;
}
