namespace DalbeZo.Views
{
    /// <summary>
    /// Raised by a screen's view model when the user asks to go back from it.
    /// </summary>
    public delegate void ViewModelBackEvent();
}
