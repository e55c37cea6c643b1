namespace DalbeZo.Views.Login
{
    /// <summary>
    /// Where the login database notes that the sign-in method changed, for the login screen to
    /// warn about it.
    /// </summary>
    public static partial class LoginView_WPF
    {
        public static class AuthMethodChangedGlobal
        {
            public static bool AuthMethodChanged { get; set; }
        }
    }
}
