/*
 * Looks up built-in soil textures by name. The table of thirteen entries is built on the first
 * lookup and kept in a static list shared by every caller. The match ignores letter case, and a
 * name not in the table yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.WaterModel;

public class SoilTexturesLoader
{
    /// <summary>
    /// Null until the first call to GetSoilTextureFromSoilTypeName fills it.
    /// </summary>
    private static List<SoilTexture> _soilTextures;

    public static SoilTexture GetSoilTextureFromSoilTypeName(string soilType)
    {

        if (_soilTextures == null)
        {
            _soilTextures = LoadSoilTextures();
        }

        // Both sides are lower-cased, so "SILTY LOAM" finds "Silty Loam", while "Silty  Loam" with
        // two spaces finds nothing.
        return _soilTextures.FirstOrDefault(t => t.SoilType.ToLower() == soilType.ToLower());
    }

    private static List<SoilTexture> LoadSoilTextures()
    {
        var retval = new List<SoilTexture>();

        // Every value in this entry is NaN, so a lookup of "invalid" returns an entry, and any
        // arithmetic on its values yields NaN.
        var INVALID = new SoilTexture("INVALID", double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN);
        // Each row passes a name and nineteen numbers in the constructor's order; changing a
        // number changes every result that uses that soil.
        var SAND = new SoilTexture("Sand", 0.12, 0.05, 4.5, 0.09, 1.65, 0.453310936999996, 0.100211517203059, 0.0418236972439673, 0.0583878199590921, 0.582645803483652, 1.44872601695001, 107.833912291274, 0.437, 0.417, 49.5, 4.95, 0.346, 0.272718, 762.0);
        var LOAMY_SAND = new SoilTexture("Loamy Sand", 0.15, 0.07, 6.0, 0.1125, 1.6, 0.455431623625243, 0.117969171895144, 0.0500658038053961, 0.0679033680897481, 0.575602651090095, 1.4431061973931, 94.6620439864127, 0.437, 0.401, 61.3, 6.13, 0.312, 0.275888, 338.0);
        var SANDY_LOAM = new SoilTexture("Sandy Loam", 0.23, 0.11, 8.0, 0.1725, 1.55, 0.45050262847423, 0.184431534508874, 0.0827297235074833, 0.101701811001391, 0.551433957713437, 1.45616803454329, 48.0097508602948, 0.453, 0.412, 110.1, 11.01, 0.246, 0.310648, 666.0);
        var LOAM = new SoilTexture("Loam", 0.25, 0.12, 9.0, 0.1875, 1.5, 0.473565830054955, 0.277329185654249, 0.132644091430848, 0.144685094223401, 0.521708863357003, 1.39505055035437, 19.9783542347130, 0.463, 0.434, 88.9, 8.89, 0.193, 0.350238, 383.0);
        var SILTY_LOAM = new SoilTexture("Silty Loam", 0.29, 0.15, 10.0, 0.2175, 1.5, 0.504825816360702, 0.331376659009245, 0.128628665412827, 0.202747993596418, 0.611835469047811, 1.31221158664414, 15.5494693204442, 0.501, 0.486, 166.8, 16.68, 0.171, 0.402894, 206.0);
        var SILT = new SoilTexture("Silt", 0.32, 0.18, 10.0, 0.24, 1.5, 0.462658683657447, 0.323530049479288, 0.0808484255194930, 0.242681623959795, 0.750105359147887, 1.42395448830776, 10.6420922365474, 0.398, 0.330, 218.5, 21.85, 0.143, 0.282810, 98.0);
        // Its last seven values are the same as those in the Silt row, while its earlier ones
        // differ.
        var SANDY_CLAY_LOAM = new SoilTexture("Sandy Clay Loam", 0.33, 0.19, 10.0, 0.25, 1.5, 0.437898995168495, 0.282575014142893, 0.170869377209909, 0.111705636932984, 0.395313213632174, 1.48956766280349, 9.24417200858804, 0.398, 0.330, 218.5, 21.85, 0.143, 0.282810, 98.0);
        var CLAY_LOAM = new SoilTexture("Clay Loam", 0.34, 0.20, 10.0, 0.25, 1.39, 0.496750664956246, 0.351964665780160, 0.203217176072972, 0.148747489707188, 0.422620518958846, 1.33361073786595, 7.73597720865920, 0.464, 0.309, 208.8, 20.88, 0.146, 0.263886, 366.0);
        var SILTY_CLAY_LOAM = new SoilTexture("Silty Clay Loam", 0.34, 0.21, 10.0, 0.255, 1.45, 0.546431672864824, 0.382742508704318, 0.204294878527317, 0.178447630177000, 0.466234155127142, 1.20195606690822, 11.3998798365929, 0.471, 0.432, 273.0, 27.30, 0.105, 0.386640, 689.0);
        var SILTY_CLAY = new SoilTexture("Silty Clay", 0.36, 0.23, 11.0, 0.27, 1.45, 0.542607280439756, 0.412372951512766, 0.275626448780057, 0.136746502732709, 0.331608807588041, 1.21209070683465, 5.28665379807472, 0.479, 0.423, 292.0, 29.20, 0.092, 0.384084, 127.0);
        var CLAY = new SoilTexture("Clay", 0.36, 0.22, 11.0, 0.27, 1.35, 0.531142490456572, 0.434551698498247, 0.318628926195682, 0.115922772302566, 0.266764052938187, 1.24247240029008, 2.10322766354567, 0.475, 0.385, 316.3, 31.63, 0.079, 0.354585, 291.0);
        // The values before the Green-Ampt porosity are identical to Sandy Clay Loam, so the two
        // names give the same field capacity, wilting point, REW and Saxton numbers.
        var SANDY_CLAY = new SoilTexture("Sandy Clay", 0.33, 0.19, 10.0, 0.25, 1.5, 0.437898995168495, 0.282575014142893, 0.170869377209909, 0.111705636932984, 0.395313213632174, 1.48956766280349, 9.24417200858804, 0.430, 0.321, 239.0, 23.90, 0.091, 0.291789, 45.0);

        // Names are distinct even after lower-casing, so each lookup has at most one match and the
        // list order does not change which entry is found.
        retval.Add(INVALID);
        retval.Add(SAND);
        retval.Add(LOAMY_SAND);
        retval.Add(SANDY_LOAM);
        retval.Add(LOAM);
        retval.Add(SILTY_LOAM);
        retval.Add(SILT);
        retval.Add(SANDY_CLAY_LOAM);
        retval.Add(CLAY_LOAM);
        retval.Add(SILTY_CLAY_LOAM);
        retval.Add(SILTY_CLAY);
        retval.Add(CLAY);
        retval.Add(SANDY_CLAY);

        return retval;
    }
}
