/*
 * Callback that takes a file name and returns a bool deciding whether to overwrite it.
 */
namespace CropRecordsPCL.GIS.SurferGrid
{
    public delegate bool SaveGridPromptBeforeOverwritingDelegate(string fileName);
}
