namespace DalbeZo.Views
{
    /// <summary>
    /// A selection check box of the WPF spray report rows that may also be hidden.
    /// </summary>
    public enum HideableCheckBoxStateWPF
    {
        Hidden,
        UnChecked,
        Checked
    }
}
