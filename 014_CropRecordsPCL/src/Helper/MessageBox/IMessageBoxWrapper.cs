/*
 * Shows a plain message, or asks a captioned yes/no question and returns the answer as a bool.
 */
namespace CropRecordsPCL.Helper.MessageBox
{
    public interface IMessageBoxWrapper
    {
        void Show(string message);

        bool ShowYesNoBox(string message, string caption);
    }
}
