/*
 * Backs a form for five air cart tanks, each with a size, operation, product, percentage and
 * fertilizer placement, all held as strings for binding. OK runs EditSave. EditSave turns empty
 * sizes and percentages into "0" and checks each raw size against a numeric pattern. With no cart
 * loaded, it builds a cart from the parent view model's manufacturer, model and description, then
 * a tank configuration from the five tanks. It then asks the parent to reload its tank rows and
 * closes the window. EditSave dereferences _App, window and parentViewModel, so all three must be
 * set before OK is pressed.
 */
using CropRecordsClientDB;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public class SeedingEquipmentAddTanksViewModel : ViewModelBase
    {
        /// <summary>
        /// EditSave reads these three fields without null checks.
        /// </summary>
        CropRecordsApp _App;
        Window window;
        SeedingEquipmentAddAirCartInfoViewModel parentViewModel;

        /// <summary>
        /// A null value selects the add branch in EditSave. After a cart is saved there, this holds
        /// it, so a later EditSave call takes the edit branch.
        /// </summary>
        private AirCart aircart;

        /// <summary>
        /// Sizes stay as text until EditSave substitutes "0" for empty input and parses them with
        /// Double.Parse.
        /// </summary>
        private string _Tank1Size;
        private string _Tank2Size;
        private string _Tank3Size;
        private string _Tank4Size;
        private string _Tank5Size;

        /// <summary>
        /// The size setters, unlike the other tank properties, raise no change notification, so
        /// values set from code do not show in a bound view.
        /// </summary>
        public string Tank1Size
        {
            get { return _Tank1Size; }
            set { _Tank1Size = value; }
        }
        public string Tank2Size
        {
            get { return _Tank2Size; }
            set { _Tank2Size = value; }
        }
        public string Tank3Size
        {
            get { return _Tank3Size; }
            set { _Tank3Size = value; }
        }
        public string Tank4Size
        {
            get { return _Tank4Size; }
            set { _Tank4Size = value; }
        }
        public string Tank5Size
        {
            get { return _Tank5Size; }
            set { _Tank5Size = value; }
        }

        private string tank1operation;
        private string tank2operation;
        private string tank3operation;
        private string tank4operation;
        private string tank5operation;

        /// <summary>
        /// Notifications pass the property name as a string literal, so renaming a property also
        /// means changing its literal.
        /// </summary>
        public string Tank1Operation
        {
            get { return tank1operation; }
            set { tank1operation = value; OnPropertyChanged("Tank1Operation"); }
        }

        public string Tank2Operation
        {
            get { return tank2operation; }
            set { tank2operation = value; OnPropertyChanged("Tank2Operation"); }
        }

        public string Tank3Operation
        {
            get { return tank3operation; }
            set { tank3operation = value; OnPropertyChanged("Tank3Operation"); }
        }

        public string Tank4Operation
        {
            get { return tank4operation; }
            set { tank4operation = value; OnPropertyChanged("Tank4Operation"); }
        }

        public string Tank5Operation
        {
            get { return tank5operation; }
            set { tank5operation = value; OnPropertyChanged("Tank5Operation"); }
        }

        private string tank1product;
        private string tank2product;
        private string tank3product;
        private string tank4product;
        private string tank5product;

        public string Tank1Product
        {
            get { return tank1product; }
            set { tank1product = value; OnPropertyChanged("Tank1Product"); }
        }

        public string Tank2Product
        {
            get { return tank2product; }
            set { tank2product = value; OnPropertyChanged("Tank2Product"); }
        }

        public string Tank3Product
        {
            get { return tank3product; }
            set { tank3product = value; OnPropertyChanged("Tank3Product"); }
        }

        public string Tank4Product
        {
            get { return tank4product; }
            set { tank4product = value; OnPropertyChanged("Tank4Product"); }
        }

        public string Tank5Product
        {
            get { return tank5product; }
            set { tank5product = value; OnPropertyChanged("Tank5Product"); }
        }

        /// <summary>
        /// Percentages are parsed like sizes in EditSave, but CheckInputError does not check them.
        /// </summary>
        private string tank1pct;
        private string tank2pct;
        private string tank3pct;
        private string tank4pct;
        private string tank5pct;

        public string Tank1Pct
        {
            get { return tank1pct; }
            set { tank1pct = value; OnPropertyChanged("Tank1Pct"); }
        }

        public string Tank2Pct
        {
            get { return tank2pct; }
            set { tank2pct = value; OnPropertyChanged("Tank2Pct"); }
        }

        public string Tank3Pct
        {
            get { return tank3pct; }
            set { tank3pct = value; OnPropertyChanged("Tank3Pct"); }
        }

        public string Tank4Pct
        {
            get { return tank4pct; }
            set { tank4pct = value; OnPropertyChanged("Tank4Pct"); }
        }
        public string Tank5Pct
        {
            get { return tank5pct; }
            set { tank5pct = value; OnPropertyChanged("Tank5Pct"); }
        }


        private string tank1fertplacement;
        private string tank2fertplacement;
        private string tank3fertplacement;
        private string tank4fertplacement;
        private string tank5fertplacement;

        public string Tank1FertPlacement
        {
            get { return tank1fertplacement; }
            set { tank1fertplacement = value; OnPropertyChanged("Tank1FertPlacement"); }
        }

        public string Tank2FertPlacement
        {
            get { return tank2fertplacement; }
            set { tank2fertplacement = value; OnPropertyChanged("Tank2FertPlacement"); }
        }

        public string Tank3FertPlacement
        {
            get { return tank3fertplacement; }
            set { tank3fertplacement = value; OnPropertyChanged("Tank3FertPlacement"); }
        }

        public string Tank4FertPlacement
        {
            get { return tank4fertplacement; }
            set { tank4fertplacement = value; OnPropertyChanged("Tank4FertPlacement"); }
        }

        public string Tank5FertPlacement
        {
            get { return tank5fertplacement; }
            set { tank5fertplacement = value; OnPropertyChanged("Tank5FertPlacement"); }
        }

        public SeedingEquipmentAddTanksViewModel()
        {
        }


        private ICommand okCommand;
        public ICommand OkButton
        {
            get
            {
                return okCommand ?? (okCommand =
                new CropRecordsWPF.DelegateCommand(
                    new Action(OkButtonCommand)));
            }
        }
        private void OkButtonCommand()
        {
            EditSave();
        }

        /// <summary>
        /// In both branches, the parent reload and window close at the end always run unless a
        /// parse throws first.
        /// </summary>
        public void EditSave()
        {
            DBInfo db = _App.NavigationState.dbinfo;

            // An empty string becomes "0" so Double.Parse gets a number. For example, "" gives 0.0
            // and "12.5" gives 12.5. A null value is not equal to "", so it passes through, and
            // Double.Parse(null) throws ArgumentNullException.
            string size1 = Tank1Size != "" ? Tank1Size : 0.ToString();
            string size2 = Tank2Size != "" ? Tank2Size : 0.ToString();
            string size3 = Tank3Size != "" ? Tank3Size : 0.ToString();
            string size4 = Tank4Size != "" ? Tank4Size : 0.ToString();
            string size5 = Tank5Size != "" ? Tank5Size : 0.ToString();
            string pct1 = Tank1Pct != "" ? Tank1Pct : 0.ToString();
            string pct2 = Tank2Pct != "" ? Tank2Pct : 0.ToString();
            string pct3 = Tank3Pct != "" ? Tank3Pct : 0.ToString();
            string pct4 = Tank4Pct != "" ? Tank4Pct : 0.ToString();
            string pct5 = Tank5Pct != "" ? Tank5Pct : 0.ToString();

            // Validation runs on the raw size text, not on the "0"-substituted copies. An empty
            // size still passes, because the pattern accepts the empty string. A null size makes
            // Regex.Match throw ArgumentNullException.
            bool err1 = CheckInputError(Tank1Size);
            bool err2 = CheckInputError(Tank2Size);
            bool err3 = CheckInputError(Tank3Size);
            bool err4 = CheckInputError(Tank4Size);
            bool err5 = CheckInputError(Tank5Size);

            // editing Air Cart Tanks and Controllers
            if (aircart != null)
            {
                MessageBox.Show("Your edit goes here");
            }

            // adding Air Cart Tanks and Controllers
            else
            {
                // data base Cart
                AirCart seedingunit = new AirCart(db);
                // The cart's descriptive fields come from the parent form, not from this form.
                seedingunit.Manufacturer = parentViewModel.Manufacturer;
                seedingunit.Model = parentViewModel.Model;
                seedingunit.Description = parentViewModel.Description;

                // only save to the Seeding Equipment (Aircart with Controller) when all tanks have correct size values
                if (err1 == false && err2 == false && err3 == false && err4 == false && err5 == false)
                {
                    // The cart is saved only when all five sizes pass. Otherwise it stays unsaved,
                    // aircart stays null, and the configuration steps below still run. A size such
                    // as "abc" fails the check, and Double.Parse then throws FormatException
                    // before the configuration is saved.
                    seedingunit.Save();
                    aircart = seedingunit;
                }

                // data base Tank Configuration
                AirCartTankConfiguration seedingtankconfig = new AirCartTankConfiguration(db)
                {
                    AirCartID = seedingunit.AirCartTemplateID,
                };

                // Double.Parse(string) uses the current culture, so the decimal separator it
                // accepts depends on the machine settings.
                seedingtankconfig.TankSizes[0] = Double.Parse(size1);
                seedingtankconfig.TankSizes[1] = Double.Parse(size2);
                seedingtankconfig.TankSizes[2] = Double.Parse(size3);
                seedingtankconfig.TankSizes[3] = Double.Parse(size4);
                seedingtankconfig.TankSizes[4] = Double.Parse(size5);
                seedingtankconfig.TankSizeUnits = "Bushel";
                seedingtankconfig.TankOperations[0] = Tank1Operation;
                seedingtankconfig.TankOperations[1] = Tank2Operation;
                seedingtankconfig.TankOperations[2] = Tank3Operation;
                seedingtankconfig.TankOperations[3] = Tank4Operation;
                seedingtankconfig.TankOperations[4] = Tank5Operation;
                seedingtankconfig.TankProducts[0] = Tank1Product;
                seedingtankconfig.TankProducts[1] = Tank2Product;
                seedingtankconfig.TankProducts[2] = Tank3Product;
                seedingtankconfig.TankProducts[3] = Tank4Product;
                seedingtankconfig.TankProducts[4] = Tank5Product;
                seedingtankconfig.TankPcts[0] = Double.Parse(pct1);
                seedingtankconfig.TankPcts[1] = Double.Parse(pct2);
                seedingtankconfig.TankPcts[2] = Double.Parse(pct3);
                seedingtankconfig.TankPcts[3] = Double.Parse(pct4);
                seedingtankconfig.TankPcts[4] = Double.Parse(pct5);
                seedingtankconfig.TankFertPlacements[0] = Tank1FertPlacement;
                seedingtankconfig.TankFertPlacements[1] = Tank2FertPlacement;
                seedingtankconfig.TankFertPlacements[2] = Tank3FertPlacement;
                seedingtankconfig.TankFertPlacements[3] = Tank4FertPlacement;
                seedingtankconfig.TankFertPlacements[4] = Tank5FertPlacement;
                seedingtankconfig.Save();

            }

            // Refreshes the parent's tank rows with the cart that was just saved, or with null
            // when the save was skipped.
            parentViewModel.LoadTanks(aircart);
            window.Close();
        }

        /// <summary>
        /// Returns true when the text is not in an accepted form. It accepts the empty string, a
        /// single digit, and signed decimals such as "-3.5", ".5" or "12.". It also accepts
        /// comma-separated lists of these, with at most one space after each comma, such as "1.5,
        /// 2". Letters or leading spaces, as in "12a" or " 12", return true. The pattern is
        /// anchored at both ends and built anew on each call.
        /// </summary>
        public bool CheckInputError(string validate)
        {
            Regex regexlettercomma = new Regex(@"^((\d?)|(([-+]?\d+\.?\d*)|([-+]?\d*\.?\d+))|(([-+]?\d+\.?\d*\,\ ?)*([-+]?\d+\.?\d*))|(([-+]?\d*\.?\d+\,\ ?)*([-+]?\d*\.?\d+))|(([-+]?\d+\.?\d*\,\ ?)*([-+]?\d*\.?\d+))|(([-+]?\d*\.?\d+\,\ ?)*([-+]?\d+\.?\d*)))$");
            bool err = !(regexlettercomma.Match(validate)).Success;

            return err;
        }

    }
}
