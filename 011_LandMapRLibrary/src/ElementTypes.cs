/*
 * Declares four int-backed enums naming input attributes, output classes, input files and landform
 * classes; none sets explicit values, so members count up from zero in declaration order.
 */
namespace LandMapRLibrary
{
    public enum ATTR_IN : int
    {
        PROF,
        PLAN,
        QWETI,

        /// <summary>
        /// Slope.
        /// </summary>
        SLOPE,
        PCTZ2ST,
        PCTZ2PIT,
        Z2PIT
    }

    /// <summary>
    /// Seventeen members, CONVEX_D as 0 through HI_ABOVE as 16, so inserting or reordering members
    /// changes every later value.
    /// </summary>
    public enum CLASS_OUT : int
    {
        CONVEX_D,
        CONCAVE_D,
        PLANAR_D,
        CONVEX_A,
        CONCAVE_A,
        PLANAR_A,
        HIGH_WI,
        LOW_WI,
        NEAR_LEVEL,
        REL_STEEP,
        NEAR_DIV,
        NEAR_HALF,
        NEAR_CHAN,
        NEAR_PEAK,
        NEAR_MID,
        NEAR_PIT,
        HI_ABOVE
    }


    public enum FILE_IN : int
    {
        formfile,
        relzfile
    }

    /// <summary>
    /// LCR is 0 and DEP is 14.
    /// </summary>
    public enum F_NAME : int
    {
        LCR,

        DSH,
        UDE,
        BSL,
        DBS,
        CBS,
        TER,
        SAD,
        MDE,
        FSL,
        TSL,
        FAN,
        LSM,
        LLS,
        DEP
    }
}
