/*
 * Plain holder for farm, field, location and source strings, each starting empty rather than null.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Helper.GenericClassObjects;

public class FarmField
{
    public string Farm = string.Empty;
    public string Field = string.Empty;
    public string Country = string.Empty;
    public string State = string.Empty;
    public string Source = string.Empty;
    public string Lorbebex = string.Empty;
}
