/*
 * Base for crop planting screens, whose virtual hooks the derived views override; the defaults do
 * nothing on setup or refresh, leave the up button unhandled, allow leaving and return an empty
 * screen name.
 */
using System.Windows.Forms;
namespace DalbeZo.Views;

public class CropPlanting_UserControl : UserControl
{
    public CropPlanting_UserControl()
    {
    }

    public virtual void SetAPP(CropRecordsApp App)
    {
    }

    public virtual void RefreshData()
    {
    }

    public virtual bool UpButtonPressed()
    {
        return false;
    }

    public virtual bool OkToLeave(bool RequireClose)
    {
        return true;
    }

    private void InitializeComponent()
    {
        SuspendLayout();
        Name = "CropPlanting_UserControl";
        ResumeLayout(false);
    }

    public virtual string ScreenToLoadWhenSwitchingFields()
    {
        return "";
    }
}
