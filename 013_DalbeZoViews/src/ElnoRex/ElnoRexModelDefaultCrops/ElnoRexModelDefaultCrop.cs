/*
 * Form model for one crop-to-AI-model entry, adding a checkbox and crop name, group and country to
 * the inherited record fields.
 */
using CropRecordsClientDB;

namespace DalbeZo.Views.ElnoRex.ElnoRexModelDefaultCrops
{
    public class ElnoRexModelDefaultCrop : ElnoRexCropAIModel
    {
        public CheckboxItem Checkbox { get; set; } = new CheckboxItem();

        public string CropName { get; set; } = string.Empty;

        public string CropGroup { get; set; } = string.Empty;

        public string Country { get; set; } = string.Empty;

        /// <summary>
        /// Declared with new rather than override, so this reset runs only when Clear is called
        /// through this type; a caller holding the base type gets only the base reset.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            Checkbox.IsChecked = false;
            CropName = string.Empty;
            CropGroup = string.Empty;
            Country = string.Empty;
        }
    }
}
