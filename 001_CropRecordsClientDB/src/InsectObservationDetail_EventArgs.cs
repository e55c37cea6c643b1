/*
 * Event data carrying the parent weed observation ID and the detail row's ID.
 */
namespace CropRecordsClientDB;
public class InsectObservationDetail_EventArgs : CR_EventArgs {
  public InsectObservationDetail_EventArgs() {
  }
  public Guid WeedObservationID = System.Guid.Empty;
  public Guid InsectObservationDetailID = System.Guid.Empty;
}
