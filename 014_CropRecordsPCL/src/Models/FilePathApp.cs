/*
 * Wraps an application file path string as its own type, with value equality on the text and an
 * extension for null-or-empty checks.
 */
using System;

namespace CropRecordsPCL.Models;

public class FilePathApp : ExtendableString
{
    public FilePathApp(string s) : base(s)
    {
    }

    /// <summary>
    /// Hides the base Replace so that the result stays a FilePathApp.
    /// </summary>
    public new FilePathApp Replace(string oldValue, string newValue)
    {
        return new FilePathApp(_str.Replace(oldValue, newValue));
    }

    public FilePathApp Replace(string oldValue, string newValue, StringComparison comparison)
    {
        return new FilePathApp(_str.Replace(oldValue, newValue, comparison));
    }

    /// <summary>
    /// Two nulls are equal and one null is not; otherwise paths are equal when their text matches
    /// exactly, case included.
    /// </summary>
    public static bool operator ==(FilePathApp lhs, FilePathApp rhs)
    {
        if (lhs is null && rhs is null) return true;
        if (lhs is null || rhs is null) return false;

        return lhs.ToString() == rhs.ToString();
    }

    public static bool operator !=(FilePathApp lhs, FilePathApp rhs)
    {
        return !(lhs == rhs);
    }

    public override bool Equals(object obj)
    {
        return obj is FilePathApp fp && this == fp;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}

public static class FilePathApp_Manager
{
    /// <summary>
    /// True for a null reference or for an empty path text.
    /// </summary>
    public static bool IsNullOrEmpty(this FilePathApp filePathApp)
    {
        if (filePathApp == null) return true;

        if (filePathApp.ToString() == "") return true;

        return false;
    }
}
