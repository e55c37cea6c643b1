/*
 * Holds a description, a value string and a preview image for display. Each starts empty or null
 * and raises change notification on every assignment, so bound views refresh. Dispose adds nothing
 * beyond the base disposal.
 */
namespace DalbeZo.Views.FieldFileSelector
{

    public class LayersDetailsControlLayerBlazor_ViewModel : ViewModelBase
    {

        private string description = "";
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                RaisePropertyChanged("Description");
            }
        }


        private string value = "";
        public string Value
        {
            get { return value; }
            set
            {
                // The setter's value parameter shadows the field here, so this.value is needed to
                // write the field.
                this.value = value;
                RaisePropertyChanged("Value");
            }
        }



        private System.Windows.Media.ImageSource previewImage;
        public System.Windows.Media.ImageSource PreviewImage
        {
            get { return previewImage; }
            set
            {
                previewImage = value;
                RaisePropertyChanged("PreviewImage");
            }
        }

        public override void Dispose()
        {
            base.Dispose();

        }

    }
}
