/*
 * Two-level string-keyed table of numbers, read as Relationships[outer][inner].
 */
using System.Collections.Generic;

#nullable disable
namespace JalmeDor.Core.GIS.PolygridsCatena.Models
{
    public class CatenaRelationships
    {
        public Dictionary<string, Dictionary<string, double>> Relationships { get; set; }
    }
}
