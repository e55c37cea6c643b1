/*
 * Backs one tank configuration line in the air cart template editor, exposing five tank sizes and
 * a description as editable text. SetAirCartTankConfiguration loads the record into the backing
 * fields without going through the setters, so loading neither saves nor raises change
 * notifications. After that, each setter stores the typed text and notifies the view. When the
 * value parses and differs from the record, the setter writes it and saves immediately.
 * TankSizeUnits is only carried over from the record and is never written back.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.AirCartTemplates
{
    public class AirCartTemplate_Editor_TankConfiguration_Row : ViewModelBase
    {
        CropRecordsApp _App;
        CropRecordsClientDB.AirCartTemplateTankConfiguration aircarttemplatetankconfiguration;

        string _Tank1Size;
        public string Tank1Size
        {
            get { return _Tank1Size; }
            set
            {
                _Tank1Size = value;
                RaisePropertyChanged("Tank1Size");
                // Text that double.TryParse rejects, such as an empty box or letters, is kept on
                // screen but not written, so the record keeps its last saved size. For example,
                // with 10 stored, typing 12 saves 12, while typing 10 saves nothing.
                double size = 0;
                if (double.TryParse(_Tank1Size, out size))
                {
                    if (aircarttemplatetankconfiguration.Tank1Size != size)
                    {
                        aircarttemplatetankconfiguration.Tank1Size = size;
                        aircarttemplatetankconfiguration.Save();
                    }
                }

            }
        }

        string _Tank2Size;
        public string Tank2Size
        {
            get { return _Tank2Size; }
            set
            {
                _Tank2Size = value;
                RaisePropertyChanged("Tank2Size");
                // Same parse, compare and save rules as Tank1Size, applied to the second tank.
                double size = 0;
                if (double.TryParse(_Tank2Size, out size))
                {
                    if (aircarttemplatetankconfiguration.Tank2Size != size)
                    {
                        aircarttemplatetankconfiguration.Tank2Size = size;
                        aircarttemplatetankconfiguration.Save();
                    }
                }

            }
        }

        string _Tank3Size;
        public string Tank3Size
        {
            get { return _Tank3Size; }
            set
            {
                _Tank3Size = value;
                RaisePropertyChanged("Tank3Size");
                // Same parse, compare and save rules as Tank1Size, applied to the third tank.
                double size = 0;
                if (double.TryParse(_Tank3Size, out size))
                {
                    if (aircarttemplatetankconfiguration.Tank3Size != size)
                    {
                        aircarttemplatetankconfiguration.Tank3Size = size;
                        aircarttemplatetankconfiguration.Save();
                    }
                }

            }
        }

        string _Tank4Size;
        public string Tank4Size
        {
            get { return _Tank4Size; }
            set
            {
                _Tank4Size = value;
                RaisePropertyChanged("Tank4Size");
                // Same parse, compare and save rules as Tank1Size, applied to the fourth tank.
                double size = 0;
                if (double.TryParse(_Tank4Size, out size))
                {
                    if (aircarttemplatetankconfiguration.Tank4Size != size)
                    {
                        aircarttemplatetankconfiguration.Tank4Size = size;
                        aircarttemplatetankconfiguration.Save();
                    }
                }

            }
        }

        string _Tank5Size;
        public string Tank5Size
        {
            get { return _Tank5Size; }
            set
            {
                _Tank5Size = value;
                RaisePropertyChanged("Tank5Size");
                // Same parse, compare and save rules as Tank1Size, applied to the fifth tank.
                double size = 0;
                if (double.TryParse(_Tank5Size, out size))
                {
                    if (aircarttemplatetankconfiguration.Tank5Size != size)
                    {
                        aircarttemplatetankconfiguration.Tank5Size = size;
                        aircarttemplatetankconfiguration.Save();
                    }
                }

            }
        }

        string _TankConfigurationDescription;
        public string TankConfigurationDescription
        {
            get { return _TankConfigurationDescription; }
            set
            {
                _TankConfigurationDescription = value;
                RaisePropertyChanged("TankConfigurationDescription");

                // Unlike the sizes, the description is not parsed. Any text that differs from the
                // record's description is written and saved.
                if (aircarttemplatetankconfiguration.Description != _TankConfigurationDescription)
                {
                    aircarttemplatetankconfiguration.Description = _TankConfigurationDescription;
                    aircarttemplatetankconfiguration.Save();
                }
            }
        }

        /// <summary>
        /// Has no notification and no save; its only assignment here is from the record in
        /// SetAirCartTankConfiguration.
        /// </summary>
        string _TankSizeUnits = null;

        public string TankSizeUnits
        {
            get
            {
                return _TankSizeUnits;
            }
            set
            {
                _TankSizeUnits = value;
            }
        }

        public Guid AirCartTemplateTankConfigurationID { get => _AirCartTemplateTankConfigurationID; set => _AirCartTemplateTankConfigurationID = value; }
        Guid _AirCartTemplateTankConfigurationID = Guid.Empty;

        public AirCartTemplate_Editor_TankConfiguration_Row() { }

        /// <summary>
        /// Must run before any setter is used, since every setter reads and saves the stored
        /// record.
        /// </summary>
        public void SetAirCartTankConfiguration(CropRecordsApp _App, CropRecordsClientDB.AirCartTemplateTankConfiguration aircarttemplatetankconfiguration)
        {
            this._App = _App;
            this.aircarttemplatetankconfiguration = aircarttemplatetankconfiguration;
            _AirCartTemplateTankConfigurationID = aircarttemplatetankconfiguration.AirCartTemplateTankConfigurationID;

            string Tank1Size;
            // A stored size of 0 is shown as an empty box rather than "0". For example, sizes 0
            // and 40 load as "" and "40".
            if (aircarttemplatetankconfiguration.Tank1Size == 0)
            {
                Tank1Size = "";
            }
            else
            {
                Tank1Size = aircarttemplatetankconfiguration.Tank1Size.ToString();
            }

            string Tank2Size;
            if (aircarttemplatetankconfiguration.Tank2Size == 0)
            {
                Tank2Size = "";
            }
            else
            {
                Tank2Size = aircarttemplatetankconfiguration.Tank2Size.ToString();
            }

            string Tank3Size;
            if (aircarttemplatetankconfiguration.Tank3Size == 0)
            {
                Tank3Size = "";
            }
            else
            {
                Tank3Size = aircarttemplatetankconfiguration.Tank3Size.ToString();
            }

            string Tank4Size;
            if (aircarttemplatetankconfiguration.Tank4Size == 0)
            {
                Tank4Size = "";
            }
            else
            {
                Tank4Size = aircarttemplatetankconfiguration.Tank4Size.ToString();
            }

            string Tank5Size;
            if (aircarttemplatetankconfiguration.Tank5Size == 0)
            {
                Tank5Size = "";
            }
            else
            {
                Tank5Size = aircarttemplatetankconfiguration.Tank5Size.ToString();
            }

            // Writing the fields rather than the properties avoids both saves and change
            // notifications while loading. A view bound before this call is therefore not told
            // that the values changed.
            _Tank1Size = Tank1Size.ToString();
            _Tank2Size = Tank2Size.ToString();
            _Tank3Size = Tank3Size.ToString();
            _Tank4Size = Tank4Size.ToString();
            _Tank5Size = Tank5Size.ToString();

            // Description and units are copied as they are, so a null description stays null.
            _TankConfigurationDescription = aircarttemplatetankconfiguration.Description;

            _TankSizeUnits = aircarttemplatetankconfiguration.TankSizeUnits;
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
            aircarttemplatetankconfiguration.Delete();

        }
    }
}
