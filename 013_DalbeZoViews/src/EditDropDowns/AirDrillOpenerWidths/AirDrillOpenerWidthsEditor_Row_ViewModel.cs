/*
 * Wraps one AirDrillOpenerWidth record as a row whose width is edited as text and stored as a
 * double. SetAirDrillOpenerWidth binds the record and App, shows the stored width as a string and
 * sets the colour to light gray. Each edit is checked: a valid number turns the row gray and is
 * saved when it differs from the stored width, while an invalid one turns the row red. The delete
 * command marks the record obsolete after confirmation.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace DalbeZo.Views.EditDropDowns.AirDrillOpenerWidths
{
    public class AirDrillOpenerWidthsEditor_Row_ViewModel : ViewModelBase
    {
        private AirDrillOpenerWidth airdrillopenerwidth;
        public Guid AirDrillOpenerWidthID
        {
            get
            {
                if (airdrillopenerwidth != null)
                {
                    return airdrillopenerwidth.AirDrillOpenerWidthID;
                }
                else
                {
                    return Guid.Empty;
                }
            }
        }

        private string openerWidth;
        /// <summary>
        /// Only text that passes IsListOfNumbers and parses as a single number is converted and saved; anything else turns the
        /// row red and leaves the stored width unchanged.
        /// </summary>
        public string OpenerWidth
        {
            get { return openerWidth; }
            set
            {
                openerWidth = value;
                double dbl_openerWidth;
                // Parsing uses the current culture, so the decimal separator follows the user's
                // settings. For example, with a period separator "2.5" that also passes
                // IsListOfNumbers parses to 2.5 and is saved only if the stored width is not
                // already 2.5, while "abc" fails and only the colour changes.
                if (InputValidationHelper.IsListOfNumbers(openerWidth) && double.TryParse(openerWidth, NumberStyles.Float, CultureInfo.CurrentCulture, out dbl_openerWidth))
                {
                    ChangeColor = Brushes.Gray;
                    if (airdrillopenerwidth.OpenerWidth != dbl_openerWidth)
                    {
                        airdrillopenerwidth.OpenerWidth = dbl_openerWidth;
                        airdrillopenerwidth.Save();
                    }
                }
                else
                {
                    ChangeColor = Brushes.Red;
                }
            }
        }

        private Brush changecolor;
        /// <summary>
        /// Raises its own change notification so the bound view recolours on each edit.
        /// </summary>
        public Brush ChangeColor
        {
            get { return changecolor; }
            set
            {
                changecolor = value;
                OnPropertyChanged("ChangeColor");
            }
        }

        private ICommand deletecommand;

        public AirDrillOpenerWidthsEditor_Row_ViewModel() { }

        public void SetAirDrillOpenerWidth(AirDrillOpenerWidth airdrillopenerwidth, CropRecordsApp app)
        {
            this.airdrillopenerwidth = airdrillopenerwidth;
            App = app;
            // Setting the backing text directly keeps loading from saving; light gray marks an
            // untouched row, distinct from the gray of a validated edit.
            openerWidth = airdrillopenerwidth.OpenerWidth.ToString();
            ChangeColor = Brushes.LightGray;
            OnPropertyChanged("OpenerWidth");
        }
        public ICommand DeleteButtonPressed
        {
            get
            {
                if (deletecommand == null)
                    deletecommand = new DelegateCommand(new Action(DeleteButtonCommand));

                return deletecommand;
            }
        }
        private void DeleteButtonCommand()
        {
            MessageBoxResult result = MessageBox.Show("Are you sure you want to delete?", "Confirm Delete!", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                airdrillopenerwidth.Obsolete = true;
                airdrillopenerwidth.Save();
            }
        }

    }
}
