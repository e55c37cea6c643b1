/*
 * Edits the list of modification entries stored inside a variable rate prescription record and
 * keeps that record saved while the user edits. SetApp must be called first. It fills the
 * operation-type and unit choice lists, copies five product names from getter callbacks,
 * subscribes to refresh each name when the host reports a change, and then loads the existing
 * entries. Each entry and each of its layers is hooked so that any property change, as well as any
 * addition or removal, reloads the record, replaces its entry array with the current collection
 * and saves it. A separate command lets the user pick a shapefile for an entry from an RxMods
 * folder under the field's synced folder.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using DynamicData;
using DynamicData.Binding;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace DalbeZo.Views.VariableRatePrescriptionMods
{
    [SRDITransient]
    public class VariableRatePrescriptionMods_ViewModel : ViewModelBase
    {
        public ObservableCollection<VariableRatePrescriptionMod_ViewModel> Mods { get; set; } = new ObservableCollection<VariableRatePrescriptionMod_ViewModel>();
        /// <summary>
        /// Supplies the synced field folder for the file picker and stays null until SetApp runs.
        /// </summary>
        private FileSyncTopicDesktop? _gkFieldTopic;
        /// <summary>
        /// Entries are read from this record and written back to it; it is null until SetApp runs.
        /// </summary>
        private CropRecordsClientDB.VariableRatePrescription? _prescription;

        /// <summary>
        /// These choice lists for the bound entries are filled from SwatConstants in SetApp.
        /// </summary>
        public BindingList<string> OperationTypes { get; set; } = new BindingList<string>();
        public BindingList<string> ModUnits { get; set; } = new BindingList<string>();
        public string? Product1
        {
            get
            {
                return _product1;
            }
            set
            {
                // The equality check suppresses the notification when a refresh callback returns
                // the value already held. The other four product properties follow the same
                // pattern.
                if (_product1 != value)
                {
                    _product1 = value;
                    RaisePropertyChanged(nameof(Product1));
                }
            }
        }
        public string? Product2
        {
            get
            {
                return _product2;
            }
            set
            {
                if (_product2 != value)
                {
                    _product2 = value;
                    RaisePropertyChanged(nameof(Product2));
                }
            }
        }
        public string? Product3
        {
            get
            {
                return _product3;
            }
            set
            {
                if (_product3 != value)
                {
                    _product3 = value;
                    RaisePropertyChanged(nameof(Product3));
                }
            }
        }
        public string? Product4
        {
            get
            {
                return _product4;
            }
            set
            {
                if (_product4 != value)
                {
                    _product4 = value;
                    RaisePropertyChanged(nameof(Product4));
                }
            }
        }
        public string? Product5
        {
            get
            {
                return _product5;
            }
            set
            {
                if (_product5 != value)
                {
                    _product5 = value;
                    RaisePropertyChanged(nameof(Product5));
                }
            }
        }

        private string? _product1;
        private string? _product2;
        private string? _product3;
        private string? _product4;
        private string? _product5;

        /// <summary>
        /// Each getter is called once now and again whenever the matching subscription fires, so
        /// the product names follow the host's values. LoadMods runs last, after the choice lists
        /// and products are set.
        /// </summary>
        public void SetApp(FileSyncTopicDesktop gkFieldTopic, CropRecordsClientDB.VariableRatePrescription prescription, Func<string?> getProduct1, Func<string?> getProduct2, Func<string?> getProduct3, Func<string?> getProduct4, Func<string?> getProduct5, Action<string, Action> subscribeToProductChange)
        {
            _prescription = prescription;
            OperationTypes.AddRange(SwatConstants.VariableRatePrescriptions.ModTypes.All);
            ModUnits.AddRange(SwatConstants.VariableRatePrescriptions.ModUnits.All);
            _gkFieldTopic = gkFieldTopic;
            Product1 = getProduct1();
            Product2 = getProduct2();
            Product3 = getProduct3();
            Product4 = getProduct4();
            Product5 = getProduct5();
            // The keys Product1 to Product5 are passed to the host exactly as written, and the
            // host decides when to call each refresh action.
            subscribeToProductChange("Product1", () => Product1 = getProduct1());
            subscribeToProductChange("Product2", () => Product2 = getProduct2());
            subscribeToProductChange("Product3", () => Product3 = getProduct3());
            subscribeToProductChange("Product4", () => Product4 = getProduct4());
            subscribeToProductChange("Product5", () => Product5 = getProduct5());
            LoadMods();
        }

        private void LoadMods()
        {
            // With no prescription there is nothing to load, and Mods stays as it is.
            if (_prescription == null)
            {
                return;
            }
            // Reload runs before ToData so the entries are read from the record's reloaded state.
            _prescription.Reload();

            var prescData = _prescription.ToData();
            // Only version 1 data supplies entries here; any other data type leaves Mods empty.
            if (prescData is VariableRatePrescription_Data_V1 v1)
            {
                foreach (var mod in v1.Mods)
                {
                    // AddMod is used rather than Mods.Add so that each loaded entry and its layers
                    // get the change handler.
                    AddMod(mod);
                }
            }
        }

        /// <summary>
        /// Reloads the record, replaces its entry array with a snapshot of the collection, stores
        /// the data and saves. It runs on every entry or layer change, so each edit causes one
        /// save.
        /// </summary>
        private void SetPrescriptionMods()
        {
            _prescription.Reload();
            var prescData = _prescription.ToData();
            if (prescData is VariableRatePrescription_Data_V1 v1)
            {
                if (v1.Mods != Mods.ToArray())
                {
                    // ToArray takes a snapshot, so later collection changes reach the record only
                    // through another call to this method.
                    v1.Mods = Mods.ToArray();
                    VariableRatePrescription_Manager.SetPrescriptionData(_prescription, v1);
                    _prescription.Save();
                }
            }
        }

        /// <summary>
        /// The handler ignores which property changed; any change on any entry or layer saves the
        /// whole entry list.
        /// </summary>
        private void OnModPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetPrescriptionMods();
        }

        public ICommand AddModCommand
        {
            get
            {
                // Each new entry gets five layers numbered 1 to 5, built with false as the second
                // argument. They are added before AddMod because AddMod hooks only the layers
                // already in the list.
                return new DelegateCommand(() =>
                {
                    var mod = new VariableRatePrescriptionMod_ViewModel();
                    mod.Layers.Add(new VariableRatePrescriptionModLayer_ViewModel(1, false));
                    mod.Layers.Add(new VariableRatePrescriptionModLayer_ViewModel(2, false));
                    mod.Layers.Add(new VariableRatePrescriptionModLayer_ViewModel(3, false));
                    mod.Layers.Add(new VariableRatePrescriptionModLayer_ViewModel(4, false));
                    mod.Layers.Add(new VariableRatePrescriptionModLayer_ViewModel(5, false));
                    AddMod(mod);
                    // The save happens at once, so the new blank entry persists before it is
                    // edited.
                    SetPrescriptionMods();
                });
            }
        }
        public RelayCommand<VariableRatePrescriptionMod_ViewModel> RemoveModCommand
        {
            get
            {
                return new RelayCommand<VariableRatePrescriptionMod_ViewModel>(prescriptionMod =>
                {
                    // Unhooking comes first, so later changes to the removed entry no longer
                    // trigger saves.
                    UnsubscribeFromModChanges(prescriptionMod);
                    Mods.Remove(prescriptionMod);
                    SetPrescriptionMods();
                    // The command delegate must return a value, and every path returns null.
                    return null;
                });
            }
        }

        private void AddMod(VariableRatePrescriptionMod_ViewModel mod)
        {
            Mods.Add(mod);
            // The entry and each of its layers share one handler. Layers added to mod.Layers after
            // this call are not hooked.
            mod.PropertyChanged += OnModPropertyChanged;
            foreach (var layer in mod.Layers)
            {
                layer.PropertyChanged += OnModPropertyChanged;
            }
        }
        private void UnsubscribeFromModChanges(VariableRatePrescriptionMod_ViewModel mod)
        {
            mod.PropertyChanged -= OnModPropertyChanged;
            foreach (var layer in mod.Layers)
            {
                layer.PropertyChanged -= OnModPropertyChanged;
            }
        }

        public override void Dispose()
        {
            // Unhooks every entry so that later changes to them no longer call back into this
            // disposed view model.
            foreach (var mod in Mods)
            {
                UnsubscribeFromModChanges(mod);
            }
            base.Dispose();
        }


        public RelayCommand<VariableRatePrescriptionMod_ViewModel> OpenFileExplorerCommand
        {
            get
            {
                return new RelayCommand<VariableRatePrescriptionMod_ViewModel>(prescriptionMod =>
                {
                    var folderPath = "";
                    // The picker needs a field topic that owns its folder path and whose folder
                    // exists. Otherwise the FileSync error is shown and the entry stays unchanged.
                    if (_gkFieldTopic != null && _gkFieldTopic.FolderPathOwner)
                    {
                        folderPath = _gkFieldTopic.FolderPath.ToString();
                        if (string.IsNullOrWhiteSpace(folderPath) == false &&
                        Directory.Exists(folderPath))
                        {
                            // The RxMods subfolder is created on demand, so the dialog can start
                            // there even the first time.
                            folderPath = Path.Combine(_gkFieldTopic.FolderPath.ToString(), "RxMods");
                            if (!Directory.Exists(folderPath))
                            {
                                Directory.CreateDirectory(folderPath);
                            }
                        }
                        else
                        {
                            ShowFilesyncError();
                            return null;
                        }
                    }
                    else
                    {
                        ShowFilesyncError();
                        return null;
                    }

                    var fileBrowser = new OpenFileDialog
                    {
                        DefaultExt = ".shp",
                        Filter = "Shapefile (*.shp)|*.shp",
                        Multiselect = false,
                        InitialDirectory = folderPath
                    };

                    var result = fileBrowser.ShowDialog();

                    if (result != true)
                    {
                        return null;
                    }

                    // GetFullPath normalises the chosen path before the case-insensitive prefix
                    // test against the RxMods folder. A file elsewhere is rejected with a message,
                    // and the entry keeps its old value.
                    if (!Path.GetFullPath(fileBrowser.FileName).StartsWith(folderPath, StringComparison.OrdinalIgnoreCase))
                    {
                        System.Windows.Forms.MessageBox.Show("Please select a file within the directory: " + folderPath, "Invalid File Selection");
                        return null;
                    }

                    // Only the bare file name is stored on the entry; the prefix check above is
                    // what ties it to the RxMods folder.
                    prescriptionMod.File = Path.GetFileName(fileBrowser.FileName);
                    return null;
                });
            }
        }

        private void ShowFilesyncError()
        {
            // This message covers both failures: a topic that does not own a folder path and a
            // folder that is missing or blank.
            System.Windows.Forms.MessageBox.Show("Error: FileSync not correctly configured, please setup FileSync and check your field folder structure.", "Error");
        }
    }
}
