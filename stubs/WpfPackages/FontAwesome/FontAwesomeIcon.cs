// Stand-in for FontAwesome.WPF's FontAwesome.WPF.FontAwesomeIcon: the icons that the program names.
namespace FontAwesome.WPF
{
    public enum FontAwesomeIcon
    {
        CheckCircle,
        ExclamationTriangle,
        InfoCircle,
        QuestionCircle,
        TimesCircle
    }
}
