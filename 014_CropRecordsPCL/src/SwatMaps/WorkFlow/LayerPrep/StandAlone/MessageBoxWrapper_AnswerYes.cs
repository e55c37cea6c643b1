/*
 * Shows nothing and answers yes to every yes/no question, so any confirmation routed through it is
 * accepted.
 */
using CropRecordsPCL.Helper.MessageBox;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.StandAlone
{
    public class MessageBoxWrapper_AnswerYes : IMessageBoxWrapper
    {
        public void Show(string message)
        {

        }

        public bool ShowYesNoBox(string message, string caption)
        {
            return true;
        }
    }
}
