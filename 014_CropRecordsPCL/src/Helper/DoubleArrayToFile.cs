/*
 * Writes each double on its own line to a text file, replacing any existing file. Numbers use
 * current-culture formatting.
 */
using System.Text;

namespace CropRecordsPCL.Helper
{
    public class DoubleArrayToFile
    {
        public static void Save(double[] data, string path)
        {
            var builder = new StringBuilder();
            foreach (var item in data)
            {
                builder.AppendLine(item.ToString());
            }
            System.IO.File.WriteAllText(path, builder.ToString());
        }
    }
}
