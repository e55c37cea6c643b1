/*
 * Presents one field-operation blend as a read-only row: SetFieldOperationBlend copies the blend
 * description and a combined rate-and-unit string from the record. EditBlendCommand reloads the
 * record and opens the editor view model on that same record object in a separate window.
 * DeleteBlendCommand removes the record after a yes/no confirmation. Refresh reloads and repeats
 * the setup, so once refreshed the row shows edits the editor has saved.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    public class FieldOperationBlend_View_ViewModel : ViewModelBase
    {
        DBInfo dbinfo;
        ClientDeviceUser clientDeviceUser;
        Farm_Desktop farm;
        public FieldOperationBlend FieldOperationBlend { get; set; }
        /// <summary>
        /// Guid.Empty until SetFieldOperationBlend runs; ID reports it.
        /// </summary>
        public Guid FieldOperationBlendID = Guid.Empty;
        string blendName = "";
        string rate = "";
        /// <summary>
        /// Only stored and announced for binding; nothing in this class reads it.
        /// </summary>
        bool isSelected;
        public override System.Guid ID
        {
            get
            {
                return this.FieldOperationBlendID;
            }
        }
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }
        public string BlendName
        {
            get
            {
                return blendName;
            }
            set
            {
                blendName = value;
                RaisePropertyChanged("BlendName");
            }
        }
        public string Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
                RaisePropertyChanged("Rate");
            }
        }


        public FieldOperationBlend_View_ViewModel()
        {
            this.SourceScreen = Guid.NewGuid();
        }
        public void SetFieldOperationBlend(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FieldOperationBlend fieldOperationBlend, Farm_Desktop farm)
        {
            this.App = app;

            this.dbinfo = fieldOperationBlend.DBInfo;
            this.clientDeviceUser = clientDeviceUser;
            this.FieldOperationBlend = fieldOperationBlend;
            this.FieldOperationBlendID = fieldOperationBlend.FieldOperationBlendID;
            this.farm = farm;

            this.BlendName = fieldOperationBlend.Blend.Description;
            // Rate and unit are joined with one space, so a rate of 2.5 with unit text U shows as
            // "2.5 U", and an empty unit leaves a trailing space.
            this.Rate = fieldOperationBlend.Rate.ToString() + " " + fieldOperationBlend.RateUnit;
        }
        public override void SubscribeEvents()
        {
            base.SubscribeEvents();

        }
        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();
        }
        public ICommand EditBlendCommand
        {
            get
            {
                // Reloading first gives the editor the latest stored values. The editor receives
                // this same record object, so its saves change the record this row holds. The
                // window opens at 600 by 600 and can be resized.
                return new DelegateCommand(async () =>
                {
                    this.FieldOperationBlend.Reload();
                    FieldOperationBlend_Editor_ViewModel viewModel = new FieldOperationBlend_Editor_ViewModel();
                    viewModel.SetFieldOperationBlend(App, clientDeviceUser, FieldOperationBlend,farm);
                    App.DisplayWPFWindow(TabbedView, true, "Edit Fertilizer (Blend)", ResizeMode.CanResizeWithGrip, new FieldOperationBlend_Editor_View(), viewModel, 600, 600);
                });
            }
        }
        public ICommand DeleteBlendCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Only a Yes answer deletes, and the row's own display is not changed here.
                    if (MessageBox.Show("Are you sure you want to delete this blend?", "Confirm Delete!", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        this.FieldOperationBlend.Delete();
                    }
                });
            }
        }
        public override void Refresh()
        {
            // Reload comes before the setup so the copied strings reflect stored data rather than
            // stale values.
            FieldOperationBlend.Reload();
            SetFieldOperationBlend(App, clientDeviceUser, FieldOperationBlend,farm);
        }
        public override void Dispose()
        {
            base.Dispose();

        }
        public override void RefreshChildTabbedViews()
        {

        }
    }
}
