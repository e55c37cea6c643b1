/*
 * Holds a static table of root distribution parameters, one RootDistributionData row per crop
 * type, with getters that each return one field for a given Crop.CropTypes. Every getter first
 * calls populateRootDistributionData, which fills the shared public list only while it is empty,
 * so the table is built on first use and reused afterwards. Lookups use List.Find on val_type and
 * take the first match. The table has 15 rows, one for every CropTypes value except UNKNOWN.
 */
namespace CropRecordsPCL.Helper;

public class RootDistribution
{
    //From: Fan, J., et al., Root distribution by depth for temperate agricultural crops. Field Crops Res. (2016), http://dx.doi.org/10.1016/j.fcr.2016.02.013
    public static List<RootDistributionData> rootDistributionData = new();
    /// <summary>
    /// The Count check is the only guard. If any code adds entries to rootDistributionData before
    /// the first getter runs, no rows are added, and if the list is cleared it is refilled on the
    /// next call.
    /// </summary>
    public static void populateRootDistributionData()
    {
        if (rootDistributionData.Count == 0)
        {
            // Named arguments send each value to its constructor parameter. In every row d50 < d95
            // < dmax, da is a little above d50, c is negative and NSE lies between 0.577 and
            // 0.907.
            RootDistributionData wheatRootData = new RootDistributionData(Crop.CropTypes.Wheat, "Wheat", da: 17.2, c: -1.286, dmax_cm: 150.4, d50_cm: 16.8, d95_cm: 103.8, NSE: 0.899, dmaxReported: 300,
                    AuthorOrPublication: "Fan, J., et al., Root distribution by depth for temperate agricultural crops. Field Crops Res. (2016)", Source: "dx.doi.org/10.1016/j.fcr.2016.02.013");
            RootDistributionData maizeRootData = new RootDistributionData(Crop.CropTypes.Maize, "Maize", da: 14.9, c: -1.151, dmax_cm: 118.3, d50_cm: 14.4, d95_cm: 88.9, NSE: 0.853, dmaxReported: 240,
                    AuthorOrPublication: "Fan, J., et al., Root distribution by depth for temperate agricultural crops. Field Crops Res. (2016)", Source: "dx.doi.org/10.1016/j.fcr.2016.02.013");
            RootDistributionData oatRootData = new RootDistributionData(Crop.CropTypes.Oat, "Oat", da: 12.0, c: -0.924, dmax_cm: 97.2, d50_cm: 11.2, d95_cm: 77.7, NSE: 0.894, dmaxReported: 180,
                    AuthorOrPublication: "Fan, J., et al., Root distribution by depth for temperate agricultural crops. Field Crops Res. (2016)", Source: "dx.doi.org/10.1016/j.fcr.2016.02.013");
            RootDistributionData barleyRootData = new RootDistributionData(Crop.CropTypes.Barley, "Barley", da: 11.8, c: -1.060, dmax_cm: 146.1, d50_cm: 11.5, d95_cm: 99.6, NSE: 0.717, dmaxReported: 170,
                    AuthorOrPublication: "Fan, J., et al., Root distribution by depth for temperate agricultural crops. Field Crops Res. (2016)", Source: "dx.doi.org/10.1016/j.fcr.2016.02.013");
            // The four grouped rows, Cereals, Pulse crops, Oilseed crops and All crops, carry
            // 9999999999 as dmaxReported instead of a per-crop figure. getMaxDeclaredRootDepth and
            // get_dmaxReported return that value unchanged.
            RootDistributionData cerealsRootData = new RootDistributionData(Crop.CropTypes.Cereals, "Cereals", da: 14.5, c: -1.165, dmax_cm: 128.1, d50_cm: 14.1, d95_cm: 92.9, NSE: 0.857, dmaxReported: 9999999999,
                    AuthorOrPublication: "Fan, J., et al., Root distribution by depth for temperate agricultural crops. Field Crops Res. (2016)", Source: "dx.doi.org/10.1016/j.fcr.2016.02.013");
            RootDistributionData peaRootData = new RootDistributionData(Crop.CropTypes.Pea, "Pea", da: 18.9, c: -1.394, dmax_cm: 111.3, d50_cm: 18.2, d95_cm: 85.0, NSE: 0.870, dmaxReported: 160,
                    AuthorOrPublication: "Fan, J., et al., Root distribution by depth for temperate agricultural crops. Field Crops Res. (2016)", Source: "dx.doi.org/10.1016/j.fcr.2016.02.013");
            RootDistributionData chickpeaRootData = new RootDistributionData(Crop.CropTypes.Chickpea, "Chickpea", da: 19.3, c: -1.014, dmax_cm: 101.0, d50_cm: 17.4, d95_cm: 84.8, NSE: 0.897, dmaxReported: 180,
                    AuthorOrPublication: "Fan, J., et al., Root distribution by depth for temperate agricultural crops. Field Crops Res. (2016)", Source: "dx.doi.org/10.1016/j.fcr.2016.02.013");
            RootDistributionData lentilRootData = new RootDistributionData(Crop.CropTypes.Lentil, "Lentil", da: 11.9, c: -0.980, dmax_cm: 92.9, d50_cm: 11.2, d95_cm: 73.7, NSE: 0.805, dmaxReported: 100,
                    AuthorOrPublication: "Fan, J., et al., Root distribution by depth for temperate agricultural crops. Field Crops Res. (2016)", Source: "dx.doi.org/10.1016/j.fcr.2016.02.013");
            RootDistributionData pulseCropsRootData = new RootDistributionData(Crop.CropTypes.Pulse_crops, "Pulse crops", da: 16.2, c: -1.115, dmax_cm: 104.8, d50_cm: 15.3, d95_cm: 83.6, NSE: 0.859, dmaxReported: 9999999999,
                    AuthorOrPublication: "Fan, J., et al., Root distribution by depth for temperate agricultural crops. Field Crops Res. (2016)", Source: "dx.doi.org/10.1016/j.fcr.2016.02.013");
            RootDistributionData soybeanRootData = new RootDistributionData(Crop.CropTypes.Soybean, "Soybean", da: 11.6, c: -0.626, dmax_cm: 172.1, d50_cm: 10.9, d95_cm: 138, NSE: 0.583, dmaxReported: 180,
                    AuthorOrPublication: "Fan, J., et al., Root distribution by depth for temperate agricultural crops. Field Crops Res. (2016)", Source: "dx.doi.org/10.1016/j.fcr.2016.02.013");
            RootDistributionData canolaRootData = new RootDistributionData(Crop.CropTypes.Canola, "Canola", da: 9.9, c: -0.473, dmax_cm: 105.6, d50_cm: 8.4, d95_cm: 90.2, NSE: 0.626, dmaxReported: 160,
                    AuthorOrPublication: "Fan, J., et al., Root distribution by depth for temperate agricultural crops. Field Crops Res. (2016)", Source: "dx.doi.org/10.1016/j.fcr.2016.02.013");
            RootDistributionData oilCropsRootData = new RootDistributionData(Crop.CropTypes.Oilseed_crops, "Oilseed crops", da: 10.0, c: -0.671, dmax_cm: 133.0, d50_cm: 9.4, d95_cm: 106.3, NSE: 0.577, dmaxReported: 9999999999,
                    AuthorOrPublication: "Fan, J., et al., Root distribution by depth for temperate agricultural crops. Field Crops Res. (2016)", Source: "dx.doi.org/10.1016/j.fcr.2016.02.013");
            RootDistributionData alfalfaRootData = new RootDistributionData(Crop.CropTypes.Alfalfa, "Alfalfa", da: 20.7, c: -1.032, dmax_cm: 176.8, d50_cm: 19.8, d95_cm: 135.6, NSE: 0.907, dmaxReported: 370,
                    AuthorOrPublication: "Fan, J., et al., Root distribution by depth for temperate agricultural crops. Field Crops Res. (2016)", Source: "dx.doi.org/10.1016/j.fcr.2016.02.013");
            RootDistributionData fescueRootData = new RootDistributionData(Crop.CropTypes.Fescue, "Fescue", da: 13.7, c: -1.144, dmax_cm: 78.4, d50_cm: 12.8, d95_cm: 63.7, NSE: 0.796, dmaxReported: 120,
                    AuthorOrPublication: "Fan, J., et al., Root distribution by depth for temperate agricultural crops. Field Crops Res. (2016)", Source: "dx.doi.org/10.1016/j.fcr.2016.02.013");
            RootDistributionData allCropsRootData = new RootDistributionData(Crop.CropTypes.All_crops, "All crops", da: 15.0, c: -1.117, dmax_cm: 141.9, d50_cm: 14.6, d95_cm: 102.7, NSE: 0.838, dmaxReported: 9999999999,
                    AuthorOrPublication: "Fan, J., et al., Root distribution by depth for temperate agricultural crops. Field Crops Res. (2016)", Source: "dx.doi.org/10.1016/j.fcr.2016.02.013");
            // Rows are added in CropTypes enum order, without UNKNOWN. Lookups do not depend on
            // this order, but anyone reading the public list sees it.
            rootDistributionData.Add(wheatRootData);
            rootDistributionData.Add(maizeRootData);
            rootDistributionData.Add(oatRootData);
            rootDistributionData.Add(barleyRootData);
            rootDistributionData.Add(cerealsRootData);
            rootDistributionData.Add(peaRootData);
            rootDistributionData.Add(chickpeaRootData);
            rootDistributionData.Add(lentilRootData);
            rootDistributionData.Add(pulseCropsRootData);
            rootDistributionData.Add(soybeanRootData);
            rootDistributionData.Add(canolaRootData);
            rootDistributionData.Add(oilCropsRootData);
            rootDistributionData.Add(alfalfaRootData);
            rootDistributionData.Add(fescueRootData);
            rootDistributionData.Add(allCropsRootData);
        }
    }
    public static void getRootDistribution(CropRecordsPCL.Helper.Crop type, double startDepth, double endDepth)
    {
        populateRootDistributionData();
    }

    /// <summary>
    /// Returns val_dmaxReported_cm, the same field that get_dmaxReported returns.
    /// </summary>
    public static double getMaxDeclaredRootDepth(CropRecordsPCL.Helper.Crop.CropTypes type)
    {
        populateRootDistributionData();
        // Find returns null when no row has the requested type, as for CropTypes.UNKNOWN, and
        // reading the field then throws NullReferenceException; the same holds for every getter
        // below.
        return rootDistributionData.Find(x => x.val_type.Equals(type)).val_dmaxReported_cm;
    }
    /// <summary>
    /// Each get_ method follows the same populate-then-Find pattern and returns one field of the
    /// matching row unchanged.
    /// </summary>
    public static double get_da(CropRecordsPCL.Helper.Crop.CropTypes type)
    {
        populateRootDistributionData();
        return rootDistributionData.Find(x => x.val_type.Equals(type)).val_da_cm;
    }
    public static double get_c(CropRecordsPCL.Helper.Crop.CropTypes type)
    {
        populateRootDistributionData();
        return rootDistributionData.Find(x => x.val_type.Equals(type)).val_c_nounits;
    }
    public static double get_dmax(CropRecordsPCL.Helper.Crop.CropTypes type)
    {
        populateRootDistributionData();
        return rootDistributionData.Find(x => x.val_type.Equals(type)).val_dmax_cm;
    }
    public static double get_d50(CropRecordsPCL.Helper.Crop.CropTypes type)
    {
        populateRootDistributionData();
        return rootDistributionData.Find(x => x.val_type.Equals(type)).val_d50_cm;
    }
    public static double get_d95(CropRecordsPCL.Helper.Crop.CropTypes type)
    {
        populateRootDistributionData();
        return rootDistributionData.Find(x => x.val_type.Equals(type)).val_d95_cm;
    }
    public static double get_NSE(CropRecordsPCL.Helper.Crop.CropTypes type)
    {
        populateRootDistributionData();
        return rootDistributionData.Find(x => x.val_type.Equals(type)).val_NSE_nounits;
    }
    public static double get_dmaxReported(CropRecordsPCL.Helper.Crop.CropTypes type)
    {
        populateRootDistributionData();
        return rootDistributionData.Find(x => x.val_type.Equals(type)).val_dmaxReported_cm;
    }
    /// <summary>
    /// Every row has the same author and source strings, so this getter and get_source return the
    /// same text for any type in the table.
    /// </summary>
    public static string get_authorOrPublication(CropRecordsPCL.Helper.Crop.CropTypes type)
    {
        populateRootDistributionData();
        return rootDistributionData.Find(x => x.val_type.Equals(type)).val_authorOrPublication;
    }
    public static string get_source(CropRecordsPCL.Helper.Crop.CropTypes type)
    {
        populateRootDistributionData();
        return rootDistributionData.Find(x => x.val_type.Equals(type)).val_source;
    }
    /// <summary>
    /// Returns the display name passed as the second constructor argument, such as "Pulse crops"
    /// for Pulse_crops, which differs from the enum name.
    /// </summary>
    public static string get_seedName(CropRecordsPCL.Helper.Crop.CropTypes type)
    {
        populateRootDistributionData();
        return rootDistributionData.Find(x => x.val_type.Equals(type)).val_seedName;
    }
}
