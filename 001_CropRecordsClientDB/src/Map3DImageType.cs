/*
 * Defines an enum of three values with fixed integer codes 0, 1 and 2.
 */
namespace CropRecordsClientDB
{
  public enum Map3DImageType
  {
    Map1=0,
    Map2=1,
    Map3=2
  }
}
