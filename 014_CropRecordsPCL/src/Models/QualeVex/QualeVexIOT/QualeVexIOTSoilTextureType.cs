/*
 * Soil texture codes, numbered 1 to 12 in declared order.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT
{
    public enum QualeVexIOTSoilTextureType
    {
        s = 1, ls = 2, sl = 3, sil = 4, si = 5, l = 6, scl = 7, sicl = 8, cl = 9, sc = 10, sic = 11, c = 12
    }
}
