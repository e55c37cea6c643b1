/*
 * Plain mutable holder that pairs a soil texture enum value with a short class code, a display
 * name and four numeric parameters; the full constructor sets every property from its arguments.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;

namespace CropRecordsPCL.QualeVexSoilTexture;

public class QualeVexSoilTextureData
{
    public QualeVexIOTSoilTextureType QualeVexIOTSoilTextureType { get; set; }
    public string SoilTextureClass { get; set; }
    public string SoilTextureName { get; set; }
    public double WiltingPoint { get; set; }
    public double FieldCapacity { get; set; }
    public double Porosity { get; set; }
    public double Tau { get; set; }
    

    public QualeVexSoilTextureData(QualeVexIOTSoilTextureType soilTexture, string textureClass, string textureName,
        double wiltingPoint, double fieldCapacity, double porosity, double tau)
    {
        QualeVexIOTSoilTextureType = soilTexture;
        SoilTextureClass = textureClass;
        SoilTextureName = textureName;
        WiltingPoint = wiltingPoint;
        FieldCapacity = fieldCapacity;
        Porosity = porosity;
        Tau = tau;
    }

    /// <summary>
    /// Leaves SoilTextureClass and SoilTextureName null and the four numbers at 0, so anyone using
    /// this constructor must set them.
    /// </summary>
    public QualeVexSoilTextureData()
    {
    }
}
