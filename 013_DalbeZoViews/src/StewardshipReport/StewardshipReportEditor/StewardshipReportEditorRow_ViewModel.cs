/*
 * Backs one row of the stewardship report editor: the field, crop and acres of one crop planting
 * plus two groups of five boolean flags, one for nitrogen and one for phosphate, that behave like
 * radio buttons. Setting a flag to true clears the other four in its group, stores the matching
 * qualification and sends it to the server for this row's CropPlantingId. Setting a flag to false
 * only stores and announces it. CropPlantingId must therefore be set before any flag is set to
 * true, or the update goes out for whatever id the row holds at that moment.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Threading.Tasks;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.StewardshipReport.StewardshipReportEditor
{
    [SRDITransient]
    public class StewardshipReportEditorRow_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Server connection handed to the qualification update request.
        /// </summary>
        private MELLAREXServerConnection evm;
        public StewardshipReportEditorRow_ViewModel(IClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            evm = serverConnection;
            _clientDeviceUser = clientDeviceUser;
            //default to none qualified, which is what the stewardship management gets converted into if no qualification is found
            NitrogenQualification = StewardshipQualification.None;
            PhosphateQualification = StewardshipQualification.None;
        }
        /// <summary>
        /// The field 
        /// </summary>
        public string Field { get; set; }
        /// <summary>
        /// The crop
        /// </summary>
        public string Crop { get; set; }
        /// <summary>
        /// The field acres
        /// </summary>
        public string Acres { get; set; }

        /// <summary>
        /// Identifies the planting whose qualification each flag change updates on the server.
        /// </summary>
        public Guid CropPlantingId { get; set; }
        
        private bool _nitrogenNotQualified;
        public bool NitrogenNotQualified
        {
            get => _nitrogenNotQualified;
            set
            {
                // Clearing the other flags sets them to false, which takes their short branch, so
                // the setters never recurse more than one level.
                if (value)
                {
                    NitrogenBasic = false;
                    NitrogenIntermediate = false;
                    NitrogenAdvanced = false;
                    NitrogenNone = false;
                    // The qualification is stored before the request because the request is given
                    // this property's value.
                    NitrogenQualification = StewardshipQualification.NotQualified;
                    // The returned task is not awaited, so the setter finishes before the server
                    // replies and the flag is stored either way.
                    UpdateNitrogenQualification(StewardshipManagementType.Nitrogen, NitrogenQualification);
                }
               // A false value leaves NitrogenQualification as it was; only a flag set to true
               // changes it.
               _nitrogenNotQualified = value;
               RaisePropertyChanged();
            }
        }

        private bool _nitrogenBasic;
        public bool NitrogenBasic
        {
            get => _nitrogenBasic;
            set
            {
                if (value)
                {
                    NitrogenNotQualified = false;
                    NitrogenIntermediate = false;
                    NitrogenAdvanced = false;
                    NitrogenNone = false;
                    NitrogenQualification = StewardshipQualification.Basic;
                    UpdateNitrogenQualification(StewardshipManagementType.Nitrogen, NitrogenQualification);
                }
               _nitrogenBasic = value;
               RaisePropertyChanged();
            }
        }

        private bool _nitrogenIntermediate;
        public bool NitrogenIntermediate
        {
            get => _nitrogenIntermediate;
            set
            {
                if (value)
                {
                    NitrogenNotQualified = false;
                    NitrogenBasic = false;
                    NitrogenAdvanced = false;
                    NitrogenNone = false;
                    NitrogenQualification = StewardshipQualification.Intermediate;
                    UpdateNitrogenQualification(StewardshipManagementType.Nitrogen, NitrogenQualification);
                }
               _nitrogenIntermediate = value;
               RaisePropertyChanged();
            }
        }
        
        private bool _nitrogenAdvanced;
        public bool NitrogenAdvanced
        {
            get => _nitrogenAdvanced;
            set
            {
                if (value)
                {
                    NitrogenNotQualified = false;
                    NitrogenBasic = false;
                    NitrogenIntermediate = false;
                    NitrogenNone = false;
                    NitrogenQualification = StewardshipQualification.Advanced;
                    UpdateNitrogenQualification(StewardshipManagementType.Nitrogen, NitrogenQualification);
                }
               _nitrogenAdvanced = value;
               RaisePropertyChanged();
            }
        }

        private bool _nitrogenNone;
        public bool NitrogenNone
        {
            get => _nitrogenNone;
            set
            {
                if (value)
                {
                    NitrogenNotQualified = false;
                    NitrogenBasic = false;
                    NitrogenIntermediate = false;
                    NitrogenAdvanced = false;
                    // None equals the constructor's default, yet setting this flag to true still
                    // sends an update.
                    NitrogenQualification = StewardshipQualification.None;
                    UpdateNitrogenQualification(StewardshipManagementType.Nitrogen, NitrogenQualification);
                }
               _nitrogenNone = value;
               RaisePropertyChanged();
            }
        }
        
        private bool _phosphateNotQualified;
        public bool PhosphateNotQualified
        {
            get => _phosphateNotQualified;
            set
            {
                // Same pattern as the nitrogen group; the two groups are separate and never clear
                // each other's flags.
                if (value)
                {
                    PhosphateBasic = false;
                    PhosphateIntermediate = false;
                    PhosphateAdvanced = false;
                    PhosphateNone = false;
                    PhosphateQualification = StewardshipQualification.NotQualified;
                    // The Phosphate management type passed here selects which qualification the
                    // request updates.
                    UpdateNitrogenQualification(StewardshipManagementType.Phosphate, PhosphateQualification);
                }
                _phosphateNotQualified = value;
                RaisePropertyChanged();
            }
        }

        private bool _phosphateBasic;
        private readonly IClientDeviceUser _clientDeviceUser;
        public bool PhosphateBasic
        {
            get => _phosphateBasic;
            set
            {
                if (value)
                {
                    PhosphateNotQualified = false;
                    PhosphateIntermediate = false;
                    PhosphateAdvanced = false;
                    PhosphateNone = false;
                    PhosphateQualification = StewardshipQualification.Basic;
                    UpdateNitrogenQualification(StewardshipManagementType.Phosphate, PhosphateQualification);
                }
                _phosphateBasic = value;
                RaisePropertyChanged();
            }
        }

        private bool _phosphateIntermediate;
        public bool PhosphateIntermediate
        {
            get => _phosphateIntermediate;
            set
            {
                if (value)
                {
                    PhosphateNotQualified = false;
                    PhosphateBasic = false;
                    PhosphateAdvanced = false;
                    PhosphateNone = false;
                    PhosphateQualification = StewardshipQualification.Intermediate;
                    UpdateNitrogenQualification(StewardshipManagementType.Phosphate, PhosphateQualification);
                }
                _phosphateIntermediate = value;
                RaisePropertyChanged();
            }
        }

        private bool _phosphateAdvanced;
        public bool PhosphateAdvanced
        {
            get => _phosphateAdvanced;
            set
            {
                if (value)
                {
                    PhosphateNotQualified = false;
                    PhosphateBasic = false;
                    PhosphateIntermediate = false;
                    PhosphateNone = false;
                    PhosphateQualification = StewardshipQualification.Advanced;
                    UpdateNitrogenQualification(StewardshipManagementType.Phosphate, PhosphateQualification);
                }
                _phosphateAdvanced = value;
                RaisePropertyChanged();
            }
        }

        private bool _phosphateNone;
        public bool PhosphateNone
        {
            get => _phosphateNone;
            set
            {
                if (value)
                {
                    PhosphateNotQualified = false;
                    PhosphateBasic = false;
                    PhosphateIntermediate = false;
                    PhosphateAdvanced = false;
                    PhosphateQualification = StewardshipQualification.None;
                    UpdateNitrogenQualification(StewardshipManagementType.Phosphate, PhosphateQualification);
                }
               _phosphateNone = value;
               RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Set by the flag setters and the constructor; it raises no change notification of its
        /// own.
        /// </summary>
        public StewardshipQualification NitrogenQualification { get; set; }

        public StewardshipQualification PhosphateQualification { get; set; }
        /// <summary>
        /// Awaits the qualification request with the stored server connection, this row's
        /// CropPlantingId, the management type and the qualification; a failure faults the returned
        /// task.
        /// </summary>
        public async Task UpdateNitrogenQualification(StewardshipManagementType managementType, StewardshipQualification qualification)
        {
            await CropRecordsPCL.ServerConnection.StewardshipReport.UpdateStewardshipManagementQualificationRequest
                .UpdateStewardshipQualifications(evm, CropPlantingId, managementType, qualification);
        }
    }
}
