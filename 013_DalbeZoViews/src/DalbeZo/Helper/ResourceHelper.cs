/*
 * Decodes an image frame from a resource name given as either a relative or an absolute URI.
 */
using System;
using System.Windows.Media.Imaging;

namespace DalbeZo.Helper
{
    public static class ResourceHelper
    {
        public static BitmapFrame GetIconResource(string resourcename)
        {
            var uriSource = new Uri(resourcename, UriKind.RelativeOrAbsolute);
            return BitmapFrame.Create(uriSource);
        }
    }
}
