/*
 * Base for farm sub-views; all three virtual hooks do nothing, and UpButtonPressed returns false
 * unless overridden.
 */
using System.Windows.Forms;

namespace DalbeZo.Views
{
    public class Farm_UserControl : UserControl
    {
        public virtual void SetAPP(CropRecordsApp App, CRUserControl ParentControl)
        {
        }

        public virtual void RefreshData()
        {
        }

        public virtual bool UpButtonPressed()
        {
            return false;
        }
    }
}
