/*
 * Backs one machine controller line in the air cart template editor, letting the user pick its
 * controller type from a shared list or delete the line. SetAirCartTemplateMachineController
 * stores the record and the type list, then selects the type whose ID matches the record. Choosing
 * a different type writes the new ID to the record and saves it at once.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.AirCartTemplates
{
    public class AirCartTemplate_Editor_MachineController_Row : ViewModelBase
    {
        CropRecordsApp _App;

        CropRecordsClientDB.AirCartTemplateMachineController aircarttemplatemachinecontroller;

        BindingList<CropRecordsClientDB.MachineControllerType> machineControllerTypes;
        CropRecordsClientDB.MachineControllerType selectedMachineControllerType;
        public CropRecordsClientDB.MachineControllerType SelectedMachineControllerType
        {
            get { return selectedMachineControllerType; }
            set
            {
                selectedMachineControllerType = value;
                RaisePropertyChanged("SelectedMachineControllerType");

                // Update Data
                if (aircarttemplatemachinecontroller.MachineControllerTypeID != selectedMachineControllerType.MachineControllerTypeID)
                {
                    // The save is skipped when the chosen type already matches the record, so the
                    // initial selection made by SetAirCartTemplateMachineController writes
                    // nothing.
                    aircarttemplatemachinecontroller.MachineControllerTypeID = selectedMachineControllerType.MachineControllerTypeID;
                    aircarttemplatemachinecontroller.Save();
                }
            }
        }

        public Guid AirCartTemplateMachineControllerID { get => _AirCartTemplateMachineControllerID; set => _AirCartTemplateMachineControllerID = value; }
        Guid _AirCartTemplateMachineControllerID = Guid.Empty;

        public AirCartTemplate_Editor_MachineController_Row() { }

        public void SetAirCartTemplateMachineController(CropRecordsApp _App, CropRecordsClientDB.AirCartTemplateMachineController aircarttemplatemachinecontroller, BindingList<CropRecordsClientDB.MachineControllerType> machineControllerTypes)
        {
            this._App = _App;

            // The record is assigned before SelectedMachineControllerType is set, because that
            // setter compares against the record and saves to it.
            this.aircarttemplatemachinecontroller = aircarttemplatemachinecontroller;
            AirCartTemplateMachineControllerID = aircarttemplatemachinecontroller.AirCartTemplateMachineControllerID;

            this.machineControllerTypes = machineControllerTypes;

            // If no type has the record's ID, nothing is selected. If several do, the first in
            // list order is taken.
            List<MachineControllerType> mctl = machineControllerTypes.Where(t => t.MachineControllerTypeID == aircarttemplatemachinecontroller.MachineControllerTypeID).ToList();
            if (mctl.Count > 0)
            {
                SelectedMachineControllerType = mctl[0];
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
            // Deletes the record directly; this row does not remove itself from any list.
            aircarttemplatemachinecontroller.Delete();
        }
    }
}
