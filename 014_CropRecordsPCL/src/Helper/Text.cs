/*
 * Upper-cases only the first character with current-culture rules and leaves the rest unchanged;
 * an empty string returns empty.
 */
namespace CropRecordsPCL.Helper;

public class Text
{
    public static string CapitalizeWord(string word)
    {
        if (word == "") return "";
        if (word.Length == 1) return word.Substring(0, 1).ToUpper();
        return word.Substring(0, 1).ToUpper() + word.Substring(1);
    }
}
