/*
 * Provides extension methods on model raw data that decide whether plant-stand or narrow-leaf
 * output is usable and what plant count to report. When the model reports zero plants, the
 * plant-stand check and the count fall back to decoding the box data and counting its entries.
 */
using System.IO.Compression;
using System.Text;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models.ElnoRex;

public static class ModelOutputRawDataValidator
{
    public static bool IsPlantStandImageDataValid(this ModelOutputRawData rawDataJson, string boxData)
    {
        // Data is valid if either density is nonzero. With both at zero, total plants zero and box
        // data present, it is valid only when the box list is empty. For example, three boxes make
        // it invalid, because plants were seen but not counted.
        var isValid = rawDataJson.PlantsPerAcre != 0 || rawDataJson.PlantsPerFoot != 0;
        if (!isValid && rawDataJson.TotalPlants == 0 && !string.IsNullOrWhiteSpace(boxData))
        {
            isValid = GetPlantList(boxData).Count == 0;
        }

        return isValid;
    }

    public static bool IsNarrowLeafImageDataValid(this ModelOutputRawData rawDataJson)
    {
        // Rejects the data if any of the three figures is negative; zero is accepted.
        return rawDataJson is { PlantsPerFoot: >= 0, TotalPlants: >= 0, PlantsPerAcre: >= 0 };
    }

    public static int GetTotalPlants(this ModelOutputRawData rawDataJson, string boxData)
    {
        // The cast truncates, so 12.7 gives 12.
        var totalPlants = (int)rawDataJson.TotalPlants;
        if (totalPlants == 0 && !string.IsNullOrWhiteSpace(boxData))
        {
            totalPlants = GetPlantList(boxData).Count;
        }

        return totalPlants;
    }

    private static List<List<double>> GetPlantList(string boxData)
    {
        var decompressString = Decompress(Convert.FromBase64String(boxData));
        // Every double-quote character is removed before parsing, so quoted numbers parse as plain
        // numbers.
        decompressString = decompressString.Replace(@"""", "");
        return JsonConvert.DeserializeObject<List<List<double>>>(decompressString)!;
    }

    //https://stackoverflow.com/questions/7343465/compression-decompression-string-with-c-sharp 
    private static string Decompress(byte[] data)
    {
        // Drops the 2-byte zlib header and the 4-byte Adler-32 trailer, leaving raw deflate data
        // for DeflateStream. Input shorter than 6 bytes gives a negative length and throws.
        var outputBytes = new byte[data.Length - 6];
        Array.Copy(data, 2, outputBytes, 0, outputBytes.Length);
        using var input = new MemoryStream(outputBytes);
        using var ds = new DeflateStream(input, CompressionMode.Decompress);
        using var outputStream = new MemoryStream();
        ds.CopyTo(outputStream);
        var toDecompress = outputStream.ToArray();
        return Encoding.UTF8.GetString(toDecompress);
    }
}
