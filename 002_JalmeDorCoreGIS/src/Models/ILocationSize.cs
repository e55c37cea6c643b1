/*
 * Declares a settable System.Drawing point location and an integer size.
 */
using System.Drawing;

namespace JalmeDor.Core.GIS.Models;

public interface ILocationSize
{
    Point Location { get; set; }
    int Size { get; set; }
}
