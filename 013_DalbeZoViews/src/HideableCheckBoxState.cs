namespace DalbeZo.Views
{
    /// <summary>
    /// A selection check box of the spray report rows that may also be hidden.
    /// </summary>
    public enum HideableCheckBoxState
    {
        Hidden,
        UnChecked,
        Checked
    }
}
