namespace CropRecordsPCL.Models;

public static class IContact_Manager
{
    // Return contacts first name with last name initial for privacy.
    public static string FirstNameAndInitial(this IContact contact)
    {
        string lastNameInitial = "";
        if (contact.LastName.Length > 0)
        {
            lastNameInitial = " " + contact.LastName.Substring(0, 1);
        }
        return contact.FirstName + lastNameInitial;
    }
}
