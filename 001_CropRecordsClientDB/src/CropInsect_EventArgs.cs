/*
 * Event data that names the changed crop insect and its crop.
 */
using System;

namespace CropRecordsClientDB
{
  public class CropInsect_EventArgs : CR_EventArgs
  {
    public Guid CropID = Guid.Empty;
    public Guid CropInsectID = Guid.Empty;
  }
}
