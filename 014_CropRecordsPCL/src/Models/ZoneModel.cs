/*
 * Stores a zone's name and photo bytes, and exposes the same bytes as base64 text, so setting
 * either one changes what the other returns.
 */
using System;

namespace CropRecordsPCL.Models
{
    public class ZoneModel
    {
        public string Name { get; set; }
        public byte[] PhotoData { get; set; }
        public string PhotoDataBase64
        {
            get
            {
                if (PhotoData == null)
                {
                    return null;
                }

                // The text is computed on every read; the bytes {1, 2, 3} give "AQID".
                return Convert.ToBase64String(PhotoData);
            }
            set
            {
                // A null string clears the bytes. Text that is not valid base64 makes
                // Convert.FromBase64String throw a FormatException, and PhotoData keeps its old
                // value.
                PhotoData = value != null
                    ? Convert.FromBase64String(value)
                    : null;
            }
        }
    }
}
