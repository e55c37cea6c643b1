namespace CropRecordsWPF
{
    /// <summary>
    /// Kind of input a CRTextBox takes.
    /// </summary>
    public enum CRTextBoxType
    {
        Text
    }
}
