using CropRecordsPCL;
using DalbeZo.Views;
using System.Threading.Tasks;

namespace DalbeZo.Login
{
    /// <summary>
    /// Signs the user in on the desktop when a token is needed: a one-time password is sent to the
    /// user's address and the user types it in.
    /// </summary>
    public class JalmeDorLoginLauncher_Desktop : IJalmeDorLoginLauncher
    {
        private readonly CropRecordsApp _app;

        public JalmeDorLoginLauncher_Desktop(CropRecordsApp app)
        {
            _app = app;
        }

        public async Task<bool> Login(JalmeDorLoginLauncherArgs args)
        {
            if (args.RequireUserToPressSendOTP && !Ask(() => System.Windows.Forms.MessageBox.Show(_app.MainForm, $"Send a one-time password to {args.UserName}?", "Sign In", System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK))
                return false;

            if (!await args.JalmeDorLogin.RequestOtp(args.UserName))
                return false;

            string otp = "";
            Ask(() =>
            {
                otp = Microsoft.VisualBasic.Interaction.InputBox($"Enter the one-time password sent to {args.UserName}.", "Sign In");
                return true;
            });
            if (otp == "")
                return false;

            return await args.JalmeDorLogin.ExchangeOtpForAccessToken(args.UserName, otp);
        }

        /// <summary>
        /// Asks on the main form's thread.
        /// </summary>
        private bool Ask(System.Func<bool> question)
        {
            if (_app.MainForm != null && _app.MainForm.InvokeRequired)
                return _app.MainForm.Invoke(question);
            return question();
        }
    }
}
