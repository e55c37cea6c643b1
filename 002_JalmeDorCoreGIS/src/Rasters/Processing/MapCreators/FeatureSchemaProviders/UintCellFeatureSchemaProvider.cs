
/*
 * Single-attribute schema for plain uint rasters: the name passed to the constructor is the only
 * entry AttributeNames returns, and it is readable through the interface only.
 */
namespace JalmeDor.Core.GIS.Rasters.Processing.MapCreators.FeatureSchemaProviders
{
    public class UintCellFeatureSchemaProvider : IFeatureSchemaProvider<uint>
    {
        private List<string> _attributeNames = [];

        public UintCellFeatureSchemaProvider(string attributeName)
        {
            _attributeNames.Add(attributeName);
        }

        IEnumerable<string> IFeatureSchemaProvider<uint>.AttributeNames => _attributeNames;
    }
}
