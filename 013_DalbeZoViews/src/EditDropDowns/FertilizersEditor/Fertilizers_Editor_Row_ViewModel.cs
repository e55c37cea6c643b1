/*
 * Wraps one fertilizer record as an editable row in which every property setter writes straight to
 * the record and saves it whenever the new value differs. SetFertilizer must run first. It fills
 * the text fields from the record without going through the setters, so loading never triggers a
 * save, and then raises change notifications for all of them. Density is shown as kilograms per
 * litre but stored as US gallons per tonne, and the two are converted through 264.172. Delete asks
 * for confirmation and then marks the record obsolete.
 */
using System;
using System.Windows;

namespace DalbeZo.Views.EditDropDowns.FertilizersEditor
{
    public class Fertilizers_Editor_Row_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until SetFertilizer runs; every setter reads it without a null check, so no setter
        /// may be called before then.
        /// </summary>
        private CropRecordsClientDB.Fertilizer fertilizer;

        public Guid FertilizerID
        {
            get
            {
                if (fertilizer != null)
                {
                    return fertilizer.FertilizerID;
                }
                else
                {
                    // Guid.Empty is returned while no record has been set.
                    return Guid.Empty;
                }
            }
        }

        private string fertilizerName = "";
        public string FertilizerName
        {
            get
            {
                return fertilizerName;
            }
            set
            {
                // Setters raise no change notification, so only SetFertilizer pushes record values
                // out to bound views.
                fertilizerName = value;
                // Comparing against the record, not the old text, avoids a save when the same name
                // is written again.
                if (this.fertilizer.FertilizerName != fertilizerName)
                {
                    this.fertilizer.FertilizerName = fertilizerName;
                    this.fertilizer.Save();
                }
            }
        }

        /// <summary>
        /// Holds the density text as typed; only the converted gallons value goes into the record.
        /// </summary>
        private string _kilogramsPerLitre = "";
        public string KilogramsPerLitre
        {
            get
            {
                return _kilogramsPerLitre;
            }
            set
            {
                _kilogramsPerLitre = value;

                // Gallons since this is standard, the other will get calculated off the database record
                var LCtoGallons = 264.172;
                double kilogramsPerLitre;
                // Text that does not parse, including empty text, falls to the else branch and
                // stores 0, which SetFertilizer later shows as an empty box.
                if (double.TryParse(_kilogramsPerLitre, out kilogramsPerLitre))
                {
                    // Example: 1.25 kg/L gives 264.172 / 1.25 = 211.3376 US gallons per tonne. An
                    // entry of 0 gives infinity, which IsFinite rejects, so nothing is saved.
                    var newGallonUSPerTonne = (LCtoGallons / kilogramsPerLitre);
                    if (this.fertilizer.GallonsUSPerTonne != newGallonUSPerTonne && double.IsFinite(newGallonUSPerTonne))
                    {
                        this.fertilizer.GallonsUSPerTonne = newGallonUSPerTonne;
                        this.fertilizer.Save();
                    }
                }
                else
                {
                    // This branch saves even when the stored value is already 0.
                    this.fertilizer.GallonsUSPerTonne = 0;
                    this.fertilizer.Save();
                }
            }
        }

        private string n = "";
        public string N
        {
            get
            {
                return n;
            }
            set
            {
                // The text keeps exactly what was typed, such as 10.4, even though the record gets
                // the rounded whole number.
                n = value;
                // Empty or non-numeric text saves 0, and a decimal such as 10.4 saves the nearest
                // whole number, 10, as the record holds whole numbers.
                int nValue = double.TryParse(n, out double nNumber) ? (int)Math.Round(nNumber) : 0;
                // Math.Round rounds halves to the even neighbour, so 10.5 becomes 10 and 11.5
                // becomes 12.
                if (this.fertilizer.N != nValue)
                {
                    this.fertilizer.N = nValue;
                    this.fertilizer.Save();
                }
            }
        }

        private string p = "";
        public string P
        {
            get
            {
                return p;
            }
            set
            {
                p = value;
                // Same rule as N: unparsable text saves 0, and decimals round to a whole number.
                int pValue = double.TryParse(p, out double pNumber) ? (int)Math.Round(pNumber) : 0;
                if (this.fertilizer.P != pValue)
                {
                    this.fertilizer.P = pValue;
                    this.fertilizer.Save();
                }
            }
        }

        private string k = "";
        public string K
        {
            get
            {
                return k;
            }
            set
            {
                k = value;
                // Whole numbers only, rounded the same way as N.
                int kValue = double.TryParse(k, out double kNumber) ? (int)Math.Round(kNumber) : 0;
                if (this.fertilizer.K != kValue)
                {
                    this.fertilizer.K = kValue;
                    this.fertilizer.Save();
                }
            }
        }

        private string s = "";
        public string S
        {
            get
            {
                return s;
            }
            set
            {
                s = value;
                // Rounded the same way as N, P and K.
                int sValue = double.TryParse(s, out double sNumber) ? (int)Math.Round(sNumber) : 0;
                if (this.fertilizer.S != sValue)
                {
                    this.fertilizer.S = sValue;
                    this.fertilizer.Save();
                }
            }
        }

        private string cu = "";
        public string Cu
        {
            get
            {
                return cu;
            }
            set
            {
                cu = value;
                // Cu keeps decimals. double.TryParse always writes its out value, 0 when parsing
                // fails, so the record value loaded here is replaced and empty or non-numeric text
                // saves 0.
                double vCu = this.fertilizer.Cu;
                double.TryParse(cu, out vCu);
                if (this.fertilizer.Cu != vCu)
                {
                    this.fertilizer.Cu = vCu;
                    this.fertilizer.Save();
                }
            }
        }

        private string b = "";
        public string B
        {
            get
            {
                return b;
            }
            set
            {
                b = value;
                double bValue = this.fertilizer.B;
                // As with Cu, text that does not parse writes 0 into bValue.
                double.TryParse(b, out bValue);
                if (this.fertilizer.B != bValue)
                {
                    this.fertilizer.B = bValue;
                    this.fertilizer.Save();
                }
            }
        }

        private string zn = "";
        public string Zn
        {
            get
            {
                return zn;
            }
            set
            {
                zn = value;
                double znValue = this.fertilizer.Zn;
                // As with Cu, decimals are kept and unparsable text saves 0.
                double.TryParse(zn, out znValue);
                if (this.fertilizer.Zn != znValue)
                {
                    this.fertilizer.Zn = znValue;
                    this.fertilizer.Save();
                }
            }
        }

        private string mn = "";
        public string Mn
        {
            get
            {
                return mn;
            }
            set
            {
                mn = value;
                double mnValue = this.fertilizer.Mn;
                double.TryParse(mn, out mnValue);
                if (this.fertilizer.Mn != mnValue)
                {
                    this.fertilizer.Mn = mnValue;
                    this.fertilizer.Save();
                }
            }
        }

        private string fe = "";
        public string Fe
        {
            get
            {
                return fe;
            }
            set
            {
                fe = value;
                double feValue = this.fertilizer.Fe;
                double.TryParse(fe, out feValue);
                if (this.fertilizer.Fe != feValue)
                {
                    this.fertilizer.Fe = feValue;
                    this.fertilizer.Save();
                }
            }
        }

        private string mg = "";
        public string Mg
        {
            get
            {
                return mg;
            }
            set
            {
                mg = value;
                double mgValue = this.fertilizer.Mg;
                double.TryParse(mg, out mgValue);
                if (this.fertilizer.Mg != mgValue)
                {
                    this.fertilizer.Mg = mgValue;
                    this.fertilizer.Save();
                }
            }
        }

        private string ca = "";
        public string Ca
        {
            get
            {
                return ca;
            }
            set
            {
                ca = value;
                double caValue = this.fertilizer.Ca;
                double.TryParse(ca, out caValue);
                if (this.fertilizer.Ca != caValue)
                {
                    this.fertilizer.Ca = caValue;
                    this.fertilizer.Save();
                }
            }
        }

        private bool liquid = false;
        public bool Liquid
        {
            get
            {
                return liquid;
            }
            set
            {
                // A boolean needs no parsing; a save happens only on an actual change.
                liquid = value;

                if (this.fertilizer.Liquid != liquid)
                {
                    this.fertilizer.Liquid = liquid;
                    this.fertilizer.Save();
                }
            }
        }

        private string colDescLine1 = "";
        public string ColDescLine1
        {
            get
            {
                return colDescLine1;
            }
            set
            {
                colDescLine1 = value;

                // String fields are stored exactly as typed, with no trimming.
                if (this.fertilizer.ColDescLine1 != colDescLine1)
                {
                    this.fertilizer.ColDescLine1 = colDescLine1;
                    this.fertilizer.Save();
                }
            }
        }

        private string colDescLine2 = "";
        public string ColDescLine2
        {
            get
            {
                return colDescLine2;
            }
            set
            {
                colDescLine2 = value;
                if (this.fertilizer.ColDescLine2 != colDescLine2)
                {
                    this.fertilizer.ColDescLine2 = colDescLine2;
                    this.fertilizer.Save();
                }
            }
        }

        private string defaultUnits = "";
        public string DefaultUnits
        {
            get
            {
                return defaultUnits;
            }
            set
            {
                defaultUnits = value;
                if (this.fertilizer.DefaultUnits != defaultUnits)
                {
                    this.fertilizer.DefaultUnits = defaultUnits;
                    this.fertilizer.Save();
                }
            }
        }

        private string _defaultUnitsMetric = "";
        public string DefaultUnitsMetric
        {
            get
            {
                return _defaultUnitsMetric;
            }
            set
            {
                _defaultUnitsMetric = value;
                if (this.fertilizer.DefaultUnitsMetric != _defaultUnitsMetric)
                {
                    this.fertilizer.DefaultUnitsMetric = _defaultUnitsMetric;
                    this.fertilizer.Save();
                }
            }
        }

        private string vrShortName = "";
        public string VRShortName
        {
            get
            {
                return vrShortName;
            }
            set
            {
                vrShortName = value;

                if (this.fertilizer.VRShortName != vrShortName)
                {
                    this.fertilizer.VRShortName = vrShortName;
                    this.fertilizer.Save();
                }
            }
        }


        private string packaging = "";
        public string Packaging
        {
            get
            {
                return packaging;
            }
            set
            {
                packaging = value;

                if (this.fertilizer.Packaging != packaging)
                {
                    this.fertilizer.Packaging = packaging;
                    this.fertilizer.Save();
                }
            }
        }

        private string description = "";
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                if (this.fertilizer.Description != description)
                {
                    this.fertilizer.Description = description;
                    this.fertilizer.Save();
                }
            }
        }

        public Fertilizers_Editor_Row_ViewModel()
        {

        }

        public void SetFertilizer(CropRecordsClientDB.Fertilizer fertilizer, CropRecordsApp app)
        {
            App = app;

            // The record is stored before anything else, so later setter calls have a record to
            // write to.
            this.fertilizer = fertilizer;
            // Liquid Fertilizer ==> 264.172 gallons (US)= 1000 litres = 1 tonne of liquid
            var LCtoGallons = 264.172;
            // the form is based on density of the fertilizer "Kilograms per litre" is the regular way of measuring density
            // Just remember form X kg/L =>  264.172 / X galUS 

            fertilizerName = fertilizer.FertilizerName;
            // Only a positive value is converted; 0 or below shows an empty box rather than
            // dividing by zero. Example: 211.3376 gives 264.172 / 211.3376 = 1.25, shown as 1.250
            // by format F3.
            if (fertilizer.GallonsUSPerTonne > 0)
            {
                var density = LCtoGallons / fertilizer.GallonsUSPerTonne;
                _kilogramsPerLitre = density.ToString("F3");
            }
            else
            {
                _kilogramsPerLitre = "";
            }
            // Assigning the backing fields directly means none of the setters run, so loading
            // never saves the record.
            n = fertilizer.N.ToString();
            p = fertilizer.P.ToString();
            k = fertilizer.K.ToString();
            s = fertilizer.S.ToString();
            // Format 0.## shows at most two decimals and drops trailing zeros, so 2.0 shows as 2
            // and 1.5 as 1.5.
            cu = fertilizer.Cu.ToString("0.##");
            b = fertilizer.B.ToString("0.##");
            zn = fertilizer.Zn.ToString("0.##");
            mn = fertilizer.Mn.ToString("0.##");
            fe = fertilizer.Fe.ToString("0.##");
            mg = fertilizer.Mg.ToString("0.##");
            ca = fertilizer.Ca.ToString("0.##");
            liquid = fertilizer.Liquid;
            colDescLine1 = fertilizer.ColDescLine1;
            colDescLine2 = fertilizer.ColDescLine2;
            defaultUnits = fertilizer.DefaultUnits;
            _defaultUnitsMetric = fertilizer.DefaultUnitsMetric;
            vrShortName = fertilizer.VRShortName;
            packaging = fertilizer.Packaging;
            description = fertilizer.Description;

            // These notifications are needed because the backing fields above were set without
            // raising any.
            OnPropertyChanged("FertilizerName");
            OnPropertyChanged("KilogramsPerLitre");
            OnPropertyChanged("N");
            OnPropertyChanged("P");
            OnPropertyChanged("K");
            OnPropertyChanged("S");
            OnPropertyChanged("Cu");
            OnPropertyChanged("B");
            OnPropertyChanged("Zn");
            OnPropertyChanged("Mn");
            OnPropertyChanged("Fe");
            OnPropertyChanged("Mg");
            OnPropertyChanged("Ca");
            OnPropertyChanged("Liquid");
            OnPropertyChanged("ColDescLine1");
            OnPropertyChanged("ColDescLine2");
            OnPropertyChanged("DefaultUnits");
            OnPropertyChanged("DefaultUnitsMetric");
            OnPropertyChanged("VRShortName");
            OnPropertyChanged("Packaging");
            OnPropertyChanged("Description");
        }

        /// <summary>
        /// A new command object is created on every read of this property.
        /// </summary>
        public System.Windows.Input.ICommand DeleteButtonPressed
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(DeleteButtonCommand);
            }
        }
        private void DeleteButtonCommand()
        {
            // Only a Yes answer changes anything; No leaves the record untouched.
            var dr = System.Windows.MessageBox.Show("Are you sure you want to delete?", "Confirm Delete!", System.Windows.MessageBoxButton.YesNo);
            if (MessageBoxResult.Yes == dr)
            {
                // Marks the record obsolete rather than removing it; this row view model does not
                // refresh any list itself.
                fertilizer.Obsolete = true;
                fertilizer.Save();
            }
        }
    }
}
