namespace CropRecordsWPF;

/// <summary>
/// Item model of an UnLinkedComboBox that is only its display text.
/// </summary>
public class UnLinkedComboBoxTextViewModel : ViewModelBaseWPF
{
    private string _text;

    public string Text
    {
        get { return _text; }
        set
        {
            _text = value;
            RaisePropertyChanged(nameof(Text));
        }
    }

    public UnLinkedComboBoxTextViewModel(string text)
    {
        Text = text;
    }
}
