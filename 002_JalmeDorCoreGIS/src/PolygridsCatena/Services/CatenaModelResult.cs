/*
 * Catena output: Model maps landform to predicted mean, used as the baseline per centroid.
 */
using JalmeDor.Core.GIS.PolygridsCatena.Models;
using System.Collections.Generic;
using System.Text.Json;

#nullable disable
namespace JalmeDor.Core.GIS.PolygridsCatena.Services
{
    public class CatenaModelResult
    {
        public Dictionary<string, double> Model;
        public List<PointData> PointData;
    }
}
