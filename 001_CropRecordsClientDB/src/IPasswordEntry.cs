/*
 * Contract for prompting the user for a password under a caption.
 */
using CropRecordsClientDB;

namespace CropRecordsClientDB
{
    public interface IPasswordEntry
    {
        string GetUserToEnterPassword(string caption);
    }
}
