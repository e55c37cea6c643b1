/*
 * Event data that names the changed severity and its parent crop insect.
 */
using System;

namespace CropRecordsClientDB
{
  public class CropInsectSeverity_EventArgs : CR_EventArgs
  {
    public Guid CropInsectID = Guid.Empty;
    public Guid CropInsectSeverityID = Guid.Empty;
  }
}
