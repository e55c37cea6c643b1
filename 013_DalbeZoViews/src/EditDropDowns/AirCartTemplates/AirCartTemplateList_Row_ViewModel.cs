/*
 * Backs one row of the air cart template list. SetAirCartTemplate copies a database template into
 * the bindable Manufacturer, Model and Description properties and keeps the record for later
 * commands. Edit opens the template editor as a tab when the owning list has set TabbedView, and
 * otherwise as a separate window built from the service provider. Delete only marks the record
 * obsolete and saves it; the row leaves the list through the list view model's event handling.
 * SetAirCartTemplate must run before any command or Reload, since all of them use the stored
 * record.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.EditDropDowns.AirCartTemplates;
using DalbeZo.Views.MainWPF.TabbedView;

namespace DalbeZo.Views.EditDropDowns.AirCartTemplates
{
    [CropRecordsPCL.SRDITransient]
    public class AirCartTemplateList_Row_ViewModel : ViewModelBase
    {
        private readonly IServiceProvider ServiceProvider;
        private readonly AirCartTemplateEditor_View_TabNavigator airCartTemplateEditorViewTabNavigator;

        public AirCartTemplateList_Row_ViewModel(IServiceProvider serviceProvider, AirCartTemplateEditor_View_TabNavigator airCartTemplateEditorViewTabNavigator)
        {
            this.ServiceProvider = serviceProvider;
            this.airCartTemplateEditorViewTabNavigator = airCartTemplateEditorViewTabNavigator;
            // Stays Guid.Empty until SetAirCartTemplate assigns the record's ID.
            _AirCartTemplateID = Guid.Empty;
        }

        string _Manufacturer;
        public string Manufacturer
        {
            get { return _Manufacturer; }
            set
            {
                _Manufacturer = value;

                RaisePropertyChanged("Manufacturer");
            }
        }

        string _Model;
        public string Model
        {
            get { return _Model; }
            set
            {
                _Model = value;

                RaisePropertyChanged("Model");
            }
        }

        string _Description;
        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;

                RaisePropertyChanged("Description");
            }
        }

        Guid _AirCartTemplateID;

        /// <summary>
        /// The list view model uses this to find the rows an event refers to. It raises no change
        /// notification, so a bound control would not see it change.
        /// </summary>
        public Guid AirCartTemplateID
        {
            get { return _AirCartTemplateID; }
            set { _AirCartTemplateID = value; }
        }

        CropRecordsClientDB.AirCartTemplate aircarttemplate;
        CropRecordsClientDB.ClientDeviceUser clientDeviceUser;

        public void SetAirCartTemplate(CropRecordsClientDB.AirCartTemplate aircarttemplate, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, CropRecordsApp _App)
        {
            // App comes from the list and is used later by the window branch of the edit command.
            App = _App;

            this.aircarttemplate = aircarttemplate;
            AirCartTemplateID = aircarttemplate.AirCartTemplateID;

            Manufacturer = aircarttemplate.Manufacturer;
            Model = aircarttemplate.Model;
            Description = aircarttemplate.Description;

            this.clientDeviceUser = clientDeviceUser;
        }

        ICommand editcommand;
        public ICommand EditButtonPressed
        {
            get
            {
                return editcommand ?? (editcommand = new DelegateCommand(EditButtonCommand));
            }
        }

        private void EditButtonCommand()
        {
            // TabbedView is copied from the list view model before SetAirCartTemplate, so a list
            // hosted in a tabbed view opens the editor as a tab. Otherwise a fresh editor view
            // model is resolved and shown in its own non-resizable window.
            if (TabbedView != null)
            {
                this.airCartTemplateEditorViewTabNavigator.DisplayAirCartTemplateEditView(TabbedView, this.aircarttemplate);
            }
            else
            {
                AirCartTemplate_Editor_ViewModel editor = ServiceProvider.GetRequiredService<AirCartTemplate_Editor_ViewModel>();
                editor.SetAirCartTemplate(this.App, this.aircarttemplate);
                App.DisplayWPFWindow(null, "Edit Aircart", ResizeMode.NoResize, new AirCartTemplate_Editor_View(), editor);
            }
        }

        ICommand deletecommand;
        public ICommand DeleteButtonPressed
        {
            get
            {
                return deletecommand ?? (deletecommand = new DelegateCommand(DeleteButtonCommand));
            }
        }

        private void DeleteButtonCommand()
        {
            if (MessageBoxResult.Yes == MessageBox.Show("Are you sure you want to delete?", "Confirm Delete!", MessageBoxButton.YesNo))
            {
                // The record is soft-deleted: Obsolete is set and saved instead of the record
                // being removed. The row stays until the list handles a notification and reads the
                // template back as obsolete.
                this.aircarttemplate.Obsolete = true;
                this.aircarttemplate.Save();
            }
        }

        public void Reload()
        {
            // Refreshes the stored record through its Reload, then reassigns the three shown
            // properties, and each one raises its own change notification. The list view model
            // calls this for events other than create and destroy.
            this.aircarttemplate.Reload();

            Manufacturer = aircarttemplate.Manufacturer;
            Model = aircarttemplate.Model;
            Description = aircarttemplate.Description;
        }
    }
}
