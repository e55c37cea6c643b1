/*
 * Implements the message box interface with Windows Forms dialogs; ShowYesNoBox returns true only
 * when the user clicks Yes.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper.MessageBox;
using System.Windows.Forms;

namespace DalbeZo.Helper
{
    [SRDISingletonAsInterfaces]
    public class MessageBoxWrapperWinForms : IMessageBoxWrapper
    {
        public void Show(string message)
        {
            MessageBox.Show(message);
        }

        public bool ShowYesNoBox(string message, string caption)
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.YesNo) == DialogResult.Yes;
        }
    }
}
