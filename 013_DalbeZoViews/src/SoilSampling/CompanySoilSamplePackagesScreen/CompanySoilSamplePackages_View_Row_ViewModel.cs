/*
 * Wraps one CompanySoilSamplePackage entity as a bindable row. SetPackage or CreateFromID attaches
 * the entity and caches its ID and name. The name property writes edits back to the entity and
 * saves them, and a delete command removes the entity after a confirmation prompt. SetPackage or
 * CreateFromID has to run before the name is set, before Refresh is called and before delete is
 * used, because all of them work on the attached entity. Rows sort by package name.
 */
using CropRecordsWPF;
using System;
using CropRecordsClientDB;
using System.Windows.Input;
using System.Windows;

namespace DalbeZo.Views.SoilSampling.CompanySoilSamplePackagesScreen
{
    public class CompanySoilSamplePackages_View_Row_ViewModel : ViewModelBase, IComparable<CompanySoilSamplePackages_View_Row_ViewModel>
    {
        private Guid companySoilSamplePackageID=Guid.Empty;
        public Guid CompanySoilSamplePackageID => companySoilSamplePackageID;
        public override Guid ID => companySoilSamplePackageID;
        private string soilSamplePackageName = "";
        CompanySoilSamplePackage companySoilSamplePackage;
        private ICommand deletecommand;

        public CompanySoilSamplePackages_View_Row_ViewModel()
        {
         
        }
        public void SetPackage(CropRecordsApp app, CompanySoilSamplePackage companySoilSamplePackage)
        {
            this.App = app;
            this.companySoilSamplePackage = companySoilSamplePackage;
            this.companySoilSamplePackageID = companySoilSamplePackage.CompanySoilSamplePackageID;
            this.soilSamplePackageName = this.companySoilSamplePackage.SoilSamplePackageName;
      
            // The name field is assigned directly rather than through the setter, so attaching a
            // package never triggers a save. The notification tells bindings to read the name
            // again.
            this.OnPropertyChanged(nameof(SoilSamplePackageName));
        }
        public override void Refresh()
        {
            this.companySoilSamplePackage.Reload();
            this.soilSamplePackageName = this.companySoilSamplePackage.SoilSamplePackageName;
            this.OnPropertyChanged(nameof(SoilSamplePackageName));
        }
        public override void CreateFromID(DBInfo dbinfo, Guid ID)
        {
            SetPackage(App, new CompanySoilSamplePackage(dbinfo, ID));
        }
     
        public string SoilSamplePackageName
        {
            get { return soilSamplePackageName; }
            set
            {
                soilSamplePackageName = value;
                // Only a changed name is written and saved, so assigning the same text again
                // causes no database save.
                if (this.companySoilSamplePackage.SoilSamplePackageName != this.soilSamplePackageName)
                {
                    this.companySoilSamplePackage.SoilSamplePackageName = this.soilSamplePackageName;
                    this.companySoilSamplePackage.Save();
                }
            }
        }

        /// <summary>
        /// The command is created on first access, and the same instance is returned after that.
        /// </summary>
        public ICommand DeleteButtonPressed => deletecommand ?? (deletecommand = new DelegateCommand(DeleteButtonCommand));

        private void DeleteButtonCommand()
        {
            if (MessageBox.Show("Are you sure you want to delete?", "Confirm Delete!", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                this.companySoilSamplePackage.Delete();
            }
        }

        public int CompareTo(CompanySoilSamplePackages_View_Row_ViewModel? other)
        {
            return soilSamplePackageName.CompareTo(other.soilSamplePackageName);
        }
    }
}
