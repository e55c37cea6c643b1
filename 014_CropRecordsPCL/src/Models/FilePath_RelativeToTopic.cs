/*
 * Wraps a path relative to a sync topic as its own type, in the same way as FilePathApp: Replace
 * returns the same type, equality compares the text exactly, and an extension checks for null or
 * empty.
 */
using System;

namespace CropRecordsPCL.Models
{
    public class FilePathRelativeToTopic : ExtendableString
    {
        public FilePathRelativeToTopic(string s) : base(s)
        {
        }

        /// <summary>
        /// Hides the base Replace so that chained calls keep the FilePathRelativeToTopic type.
        /// </summary>
        public new FilePathRelativeToTopic Replace(string oldValue, string newValue)
        {
            return new FilePathRelativeToTopic(_str.Replace(oldValue, newValue));
        }

        public FilePathRelativeToTopic Replace(string oldValue, string newValue, StringComparison comparison)
        {
            return new FilePathRelativeToTopic(_str.Replace(oldValue, newValue, comparison));
        }

        /// <summary>
        /// Both null gives true and one null gives false; otherwise this is an exact,
        /// case-sensitive text comparison.
        /// </summary>
        public static bool operator==(FilePathRelativeToTopic lhs, FilePathRelativeToTopic rhs)
        {
            if(lhs is null && rhs is null) return true;
            if(lhs is null || rhs is null) return false;

            return lhs.ToString() == rhs.ToString();
        }


        public static bool operator!= (FilePathRelativeToTopic lhs, FilePathRelativeToTopic rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object obj)
        {
            var fp = obj as ExtendableString;

            return fp is not null && this == fp;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public static class FilePathRelativeToTopic_Manager
    {
        /// <summary>
        /// True for a null reference or empty text; e.g. a path of "Yield\2023" returns false.
        /// </summary>
        public static bool IsNullOrEmpty(this FilePathRelativeToTopic filePathRelativeToTopic)
        {
            if (filePathRelativeToTopic == null) return true;
			
            if (filePathRelativeToTopic.ToString() == "") return true;

            return false;
        }
    }
}
