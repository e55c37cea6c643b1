/*
 * Backs one editable row for a custom fertilizer product inside a blend, keeping a text copy of
 * each field of a BlendFertilizer record for binding. Each field setter stores the text, raises
 * its change notification, converts the text to the record's type and saves the record only when
 * the converted value differs from what the record holds. The four-argument constructor fills
 * every field through SetBlendFertilizers, which sends the record's own values back through those
 * same setters and then looks up the current price for the blend's farm. Deleting a row flags the
 * record Obsolete and saves it instead of removing it.
 */
using System;

namespace DalbeZo.Views.FarmView.FarmBlends
{
    [CropRecordsPCL.SRDITransient()]
    public class FarmBlends_CustomProduct_Row_ViewModel : ViewModelBase
    {
        // view model for an item in the list of custom products in the FarmBlends_View
        private readonly DalbeZo.Views.MainWPF.TabbedView.FarmFertilizerPrices_TabNavigator _farmFertilizerPricesTabNavigator;
        /// <summary>
        /// Every field setter reads, writes and saves this record, so it must be non-null before
        /// any setter runs; the parameterless constructor leaves it null.
        /// </summary>
        private CropRecordsClientDB.BlendFertilizer _blendFertilizer;
        /// <summary>
        /// Set only by the four-argument constructor; SetBlendFertilizers reads its FarmID for the
        /// price lookup, so it must be non-null there.
        /// </summary>
        private CropRecordsClientDB.Blend _blend;
        /// <summary>
        /// Set only by the four-argument constructor and handed to the price screen by
        /// ProductPriceScreenCommand.
        /// </summary>
        private CropRecordsClientDB.Farm_Desktop _farm;
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;

        private bool _liquid { get; set; }
        /// <summary>
        /// The text is stored and announced first, whether or not it changed; the record is written
        /// and saved only on a real difference, so loading the same name back in does not save.
        /// </summary>
        public string FertilizerName {
            get => _fertilizerName;
            set
            {
                _fertilizerName = value;
                base.RaisePropertyChanged("FertilizerName");
                if (_blendFertilizer.FertilizerName != _fertilizerName)
                {
                    _blendFertilizer.FertilizerName = _fertilizerName;
                    _blendFertilizer.Save();
                }
            }
        }
        /// <summary>
        /// Same compare-then-save step as FertilizerName, with no conversion, so any text,
        /// including "", is written as typed.
        /// </summary>
        public string Description {
            get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged("Description");
                if (_blendFertilizer.Description != _description)
                {
                    _blendFertilizer.Description = _description;
                    _blendFertilizer.Save();
                }
            }
        }
        /// <summary>
        /// The record is saved only when the flag actually flips, so setting the loaded value again
        /// writes nothing.
        /// </summary>
        public bool Liquid
        {
            get => _liquid;
            set
            {
                _liquid = value;
                RaisePropertyChanged("Liquid");
                if (_blendFertilizer.Liquid != _liquid)
                {
                    _blendFertilizer.Liquid = _liquid;
                    _blendFertilizer.Save();
                }
            }
        }
        /// <summary>
        /// Density is kept as typed text, but the record holds only GallonsUSPerTonne, computed as
        /// 264.172 divided by the parsed number; typing "1.2" stores about 220.143.
        /// </summary>
        public string KilogramsPerLitre {
            get => _kilogramsPerLitre;
            set
            {
                _kilogramsPerLitre = value;
                RaisePropertyChanged("KilogramsPerLitre");
                if (double.TryParse(_kilogramsPerLitre, out var kgsPerLitre))
                {
                    var gallonsPerTonne = 264.172 / kgsPerLitre;
                    // A typed 0 gives an infinite quotient, which fails the finite check, so
                    // nothing is saved and the record keeps its previous value while the box shows
                    // "0".
                    if (_blendFertilizer.GallonsUSPerTonne != gallonsPerTonne && double.IsFinite(gallonsPerTonne))
                    {
                        _blendFertilizer.GallonsUSPerTonne = gallonsPerTonne;
                        _blendFertilizer.Save();
                    }
                    // Leaving here skips the fallback below, so a parsed number never reaches the
                    // zeroing branch.
                    return;
                }
                // Text that does not parse, including an empty box, stores 0 and saves even when
                // the record already holds 0.
                _blendFertilizer.GallonsUSPerTonne = 0d;
                _blendFertilizer.Save();
            }
        }        
        /// <summary>
        /// For "12.5" with N at 10, N becomes 12.5 and the record is saved; typing "12.5" again
        /// finds no difference and saves nothing.
        /// </summary>
        public string N
        {
            get => _n;
            set
            {
                _n = value;
                RaisePropertyChanged("N");
                var v = _blendFertilizer.N;
                // The seed from the line above never survives a failed parse: double.TryParse sets
                // its out argument to 0 on failure, so "" or "abc" writes 0 whenever N was not
                // already 0. Parsing uses the current culture, so the decimal separator must match
                // it.
                double.TryParse(_n, out v);
                if (_blendFertilizer.N != v)
                {
                    _blendFertilizer.N = v;
                    _blendFertilizer.Save();
                }
            }
        }
        /// <summary>
        /// Same parse, zero-on-failure and save-on-change steps as N.
        /// </summary>
        public string P
        {
            get => _p;
            set
            {
                _p = value;
                RaisePropertyChanged("P");
                var v = _blendFertilizer.P;
                double.TryParse(_p, out v);
                if (_blendFertilizer.P != v)
                {
                    _blendFertilizer.P = v;
                    _blendFertilizer.Save();
                }
            }
        }
        /// <summary>
        /// Typing "abc" here with K at 20 stores 0 and saves, because the failed parse leaves v at
        /// 0.
        /// </summary>
        public string K
        {
            get => _k;
            set
            {
                _k = value;
                RaisePropertyChanged("K");
                var v = _blendFertilizer.K;
                double.TryParse(_k, out v);
                if (_blendFertilizer.K != v)
                {
                    _blendFertilizer.K = v;
                    _blendFertilizer.Save();
                }
            }
        }
        /// <summary>
        /// Same steps as N; an empty box writes 0 rather than leaving S unchanged.
        /// </summary>
        public string S
        {
            get => _s;
            set
            {
                _s = value;
                RaisePropertyChanged("S");
                var v = _blendFertilizer.S;
                double.TryParse(_s, out v);
                if (_blendFertilizer.S != v)
                {
                    _blendFertilizer.S = v;
                    _blendFertilizer.Save();
                }
            }
        }
        /// <summary>
        /// The micronutrient setters from here to Ca follow N exactly, each writing to the record
        /// field of the same name.
        /// </summary>
        public string Cu
        {
            get => _cu;
            set
            {
                _cu = value;
                RaisePropertyChanged("Cu");
                var v = _blendFertilizer.Cu;
                double.TryParse(_cu, out v);
                if (_blendFertilizer.Cu != v)
                {
                    _blendFertilizer.Cu = v;
                    _blendFertilizer.Save();
                }
            }
        }
        public string B
        {
            get => _b;
            set
            {
                _b = value;
                RaisePropertyChanged("B");
                var v = _blendFertilizer.B;
                double.TryParse(_b, out v);
                if (_blendFertilizer.B != v)
                {
                    _blendFertilizer.B = v;
                    _blendFertilizer.Save();
                }
            }
        }
        public string Zn
        {
            get => _zn;
            set
            {
                _zn = value;
                RaisePropertyChanged("Zn");
                var v = _blendFertilizer.Zn;
                double.TryParse(_zn, out v);
                if (_blendFertilizer.Zn != v)
                {
                    _blendFertilizer.Zn = v;
                    _blendFertilizer.Save();
                }
            }
        }
        public string Mn
        {
            get => _mn;
            set
            {
                _mn = value;
                RaisePropertyChanged("Mn");
                var v = _blendFertilizer.Mn;
                double.TryParse(_mn, out v);
                if (_blendFertilizer.Mn != v)
                {
                    _blendFertilizer.Mn = v;
                    _blendFertilizer.Save();
                }
            }
        }
        public string Fe
        {
            get => _fe;
            set
            {
                _fe = value;
                RaisePropertyChanged("Fe");
                var v = _blendFertilizer.Fe;
                double.TryParse(_fe, out v);
                if (_blendFertilizer.Fe != v)
                {
                    _blendFertilizer.Fe = v;
                    _blendFertilizer.Save();
                }
            }
        }
        public string Mg
        {
            get => _mg;
            set
            {
                _mg = value;
                RaisePropertyChanged("Mg");
                var v = _blendFertilizer.Mg;
                double.TryParse(_mg, out v);
                if (_blendFertilizer.Mg != v)
                {
                    _blendFertilizer.Mg = v;
                    _blendFertilizer.Save();
                }
            }
        }
        public string Ca
        {
            get => _ca;
            set
            {
                _ca = value;
                RaisePropertyChanged("Ca");
                var v = _blendFertilizer.Ca;
                double.TryParse(_ca, out v);
                if (_blendFertilizer.Ca != v)
                {
                    _blendFertilizer.Ca = v;
                    _blendFertilizer.Save();
                }
            }
        }
        /// <summary>
        /// Same steps as N, writing to the record's CCE field.
        /// </summary>
        public string CCE
        {
            get => _cCE;
            set
            {
                _cCE = value;
                RaisePropertyChanged("CCE");
                var v = _blendFertilizer.CCE;
                double.TryParse(_cCE, out v);
                if (_blendFertilizer.CCE != v)
                {
                    _blendFertilizer.CCE = v;
                    _blendFertilizer.Save();
                }
            }
        }
        /// <summary>
        /// Same steps as N; "0.5" stores 0.5 and saves only if OrganicCarbon differed.
        /// </summary>
        public string OrganicCarbon
        {
            get => _organicCarbon;
            set
            {
                _organicCarbon = value;
                RaisePropertyChanged("OrganicCarbon");
                var v = _blendFertilizer.OrganicCarbon;
                double.TryParse(_organicCarbon, out v);
                if (_blendFertilizer.OrganicCarbon != v)
                {
                    _blendFertilizer.OrganicCarbon = v;
                    _blendFertilizer.Save();
                }
            }
        }
        /// <summary>
        /// The percent-available setters write to the record's underscore-named fields, such as
        /// N_PercentAvailable, but otherwise match N, including storing 0 for unparsable text.
        /// </summary>
        public string NPercentAvailable
        {
            get => _nPercentAvailable;
            set
            {
                _nPercentAvailable = value;
                RaisePropertyChanged("NPercentAvailable");
                var v = _blendFertilizer.N_PercentAvailable;
                double.TryParse(_nPercentAvailable, out v);
                if (_blendFertilizer.N_PercentAvailable != v)
                {
                    _blendFertilizer.N_PercentAvailable = v;
                    _blendFertilizer.Save();
                }
            }
        }
        public string PPercentAvailable
        {
            get => _pPercentAvailable;
            set
            {
                _pPercentAvailable = value;
                RaisePropertyChanged("PPercentAvailable");
                var v = _blendFertilizer.P_PercentAvailable;
                double.TryParse(_pPercentAvailable, out v);
                if (_blendFertilizer.P_PercentAvailable != v)
                {
                    _blendFertilizer.P_PercentAvailable = v;
                    _blendFertilizer.Save();
                }
            }
        }
        public string KPercentAvailable
        {
            get => _kPercentAvailable;
            set
            {
                _kPercentAvailable = value;
                RaisePropertyChanged("KPercentAvailable");
                var v = _blendFertilizer.K_PercentAvailable;
                double.TryParse(_kPercentAvailable, out v);
                if (_blendFertilizer.K_PercentAvailable != v)
                {
                    _blendFertilizer.K_PercentAvailable = v;
                    _blendFertilizer.Save();
                }
            }
        }
        public string SPercentAvailable
        {
            get => _sPercentAvailable;
            set
            {
                _sPercentAvailable = value;
                RaisePropertyChanged("SPercentAvailable");
                var v = _blendFertilizer.S_PercentAvailable;
                double.TryParse(_sPercentAvailable, out v);
                if (_blendFertilizer.S_PercentAvailable != v)
                {
                    _blendFertilizer.S_PercentAvailable = v;
                    _blendFertilizer.Save();
                }
            }
        }
        public string CuPercentAvailable
        {
            get => _cuPercentAvailable;
            set
            {
                _cuPercentAvailable = value;
                RaisePropertyChanged("CuPercentAvailable");
                var v = _blendFertilizer.Cu_PercentAvailable;
                double.TryParse(_cuPercentAvailable, out v);
                if (_blendFertilizer.Cu_PercentAvailable != v)
                {
                    _blendFertilizer.Cu_PercentAvailable = v;
                    _blendFertilizer.Save();
                }
            }
        }
        /// <summary>
        /// Same steps as NPercentAvailable, writing to B_PercentAvailable.
        /// </summary>
        public string BPercentAvailable
        {
            get => _bPercentAvailable;
            set
            {
                _bPercentAvailable = value;
                RaisePropertyChanged("BPercentAvailable");
                var v = _blendFertilizer.B_PercentAvailable;
                double.TryParse(_bPercentAvailable, out v);
                if (_blendFertilizer.B_PercentAvailable != v)
                {
                    _blendFertilizer.B_PercentAvailable = v;
                    _blendFertilizer.Save();
                }
            }
        }
        public string ZnPercentAvailable
        {
            get => _znPercentAvailable;
            set
            {
                _znPercentAvailable = value;
                RaisePropertyChanged("ZnPercentAvailable");
                var v = _blendFertilizer.Zn_PercentAvailable;
                double.TryParse(_znPercentAvailable, out v);
                if (_blendFertilizer.Zn_PercentAvailable != v)
                {
                    _blendFertilizer.Zn_PercentAvailable = v;
                    _blendFertilizer.Save();
                }
            }
        }
        public string MnPercentAvailable
        {
            get => _mnPercentAvailable;
            set
            {
                _mnPercentAvailable = value;
                RaisePropertyChanged("MnPercentAvailable");
                var v = _blendFertilizer.Mn_PercentAvailable;
                double.TryParse(_mnPercentAvailable, out v);
                if (_blendFertilizer.Mn_PercentAvailable != v)
                {
                    _blendFertilizer.Mn_PercentAvailable = v;
                    _blendFertilizer.Save();
                }
            }
        }
        public string FePercentAvailable
        {
            get => _fePercentAvailable;
            set
            {
                _fePercentAvailable = value;
                RaisePropertyChanged("FePercentAvailable");
                var v = _blendFertilizer.Fe_PercentAvailable;
                double.TryParse(_fePercentAvailable, out v);
                if (_blendFertilizer.Fe_PercentAvailable != v)
                {
                    _blendFertilizer.Fe_PercentAvailable = v;
                    _blendFertilizer.Save();
                }
            }
        }
        public string MgPercentAvailable
        {
            get => _mgPercentAvailable;
            set
            {
                _mgPercentAvailable = value;
                RaisePropertyChanged("MgPercentAvailable");
                var v = _blendFertilizer.Mg_PercentAvailable;
                double.TryParse(_mgPercentAvailable, out v);
                if (_blendFertilizer.Mg_PercentAvailable != v)
                {
                    _blendFertilizer.Mg_PercentAvailable = v;
                    _blendFertilizer.Save();
                }
            }
        }
        /// <summary>
        /// Same steps as NPercentAvailable, writing to Ca_PercentAvailable.
        /// </summary>
        public string CaPercentAvailable
        {
            get => _caPercentAvailable;
            set 
            {
                _caPercentAvailable = value;
                RaisePropertyChanged("CaPercentAvailable");
                var v = _blendFertilizer.Ca_PercentAvailable;
                double.TryParse(_caPercentAvailable, out v);
                if (_blendFertilizer.Ca_PercentAvailable != v)
                {
                    _blendFertilizer.Ca_PercentAvailable = v;
                    _blendFertilizer.Save();
                }
            }
        }
        public string CCEPercentAvailable
        {
            get => _cCEPercentAvailable;
            set
            {
                _cCEPercentAvailable = value;
                RaisePropertyChanged("CCEPercentAvailable");
                var v = _blendFertilizer.CCE_PercentAvailable;
                double.TryParse(_cCEPercentAvailable, out v);
                if (_blendFertilizer.CCE_PercentAvailable != v)
                {
                    _blendFertilizer.CCE_PercentAvailable = v;
                    _blendFertilizer.Save();
                }
            }
        }
        /// <summary>
        /// Same steps as NPercentAvailable, writing to OrganicCarbon_PercentAvailable.
        /// </summary>
        public string OrganicCarbonPercentAvailable
        {
            get => _organicCarbonPercentAvailable;
            set
            {
                _organicCarbonPercentAvailable = value;
                RaisePropertyChanged("OrganicCarbonPercentAvailable");
                var v = _blendFertilizer.OrganicCarbon_PercentAvailable;
                double.TryParse(_organicCarbonPercentAvailable, out v);
                if (_blendFertilizer.OrganicCarbon_PercentAvailable != v)
                {
                    _blendFertilizer.OrganicCarbon_PercentAvailable = v;
                    _blendFertilizer.Save();
                }
            }
        }
        /// <summary>
        /// The share of this product in the blend, parsed like the nutrient fields; "" stores 0 and
        /// "25" stores 25.
        /// </summary>
        public string BlendPercent
        {
            get => _blendPercent;
            set
            {
                _blendPercent = value;
                RaisePropertyChanged("BlendPercent");
                var v = _blendFertilizer.BlendPercent;
                double.TryParse(_blendPercent, out v);
                if (_blendFertilizer.BlendPercent != v)
                {
                    _blendFertilizer.BlendPercent = v;
                    _blendFertilizer.Save();
                }
            }
        }
        /// <summary>
        /// Backing text for the bound properties; each starts as "" and keeps that value until
        /// SetBlendFertilizers fills it, which only the four-argument constructor calls.
        /// </summary>
        private string _fertilizerName { get; set; } = "";
        private string _description { get; set; } = "";
        private string _blendPercent { get; set; } = "";
        private string _n { get; set; } = "";
        private string _p { get; set; } = "";
        private string _k { get; set; } = "";
        private string _s { get; set; } = "";
        private string _cu { get; set; } = "";
        private string _b { get; set; } = "";
        private string _zn { get; set; } = "";
        private string _mn { get; set; } = "";
        private string _fe { get; set; } = "";
        private string _mg { get; set; } = "";
        private string _ca { get; set; } = "";
        private string _cCE { get; set; } = "";
        private string _organicCarbon { get; set; } = "";
        private string _nPercentAvailable { get; set; } = "";
        private string _pPercentAvailable { get; set; } = "";
        private string _kPercentAvailable { get; set; } = "";
        private string _sPercentAvailable { get; set; } = "";
        private string _cuPercentAvailable { get; set; } = "";
        private string _bPercentAvailable { get; set; } = "";
        private string _znPercentAvailable { get; set; } = "";
        private string _mnPercentAvailable { get; set; } = "";
        private string _fePercentAvailable { get; set; } = "";
        private string _mgPercentAvailable { get; set; } = "";
        private string _caPercentAvailable { get; set; } = "";
        private string _cCEPercentAvailable { get; set; } = "";
        private string _organicCarbonPercentAvailable { get; set; } = "";
        private string _kilogramsPerLitre { get; set; } = "";

        private string _colDescLine1 { get; set; } = "";

        private string _colDescLine2 { get; set; } = "";

        private string _defaultUnits { get; set; }  = "";

        private string _vRShortName { get; set; } = "";

        private string _packaging { get; set; } = "";
        /// <summary>
        /// Display text for the price; the CustomProductPrice setter only raises the notification
        /// and never writes to the record.
        /// </summary>
        private string _customProductPrice = "";
        public string CustomProductPrice
        {
            get => _customProductPrice;
            set
            {
                _customProductPrice = value;
                RaisePropertyChanged("CustomProductPrice");
            }
        }

        /// <summary>
        /// Keeps only the record and the navigator, leaving _blend, _farm and the text fields at
        /// their defaults; SetBlendFertilizers reads _blend.FarmID, so it needs a _blend this
        /// constructor does not supply.
        /// </summary>
        public FarmBlends_CustomProduct_Row_ViewModel(CropRecordsClientDB.BlendFertilizer blendFertilizer, 
                                                      DalbeZo.Views.MainWPF.TabbedView.FarmFertilizerPrices_TabNavigator farmFertilizerPricesTabNavigator)
        {
            _farmFertilizerPricesTabNavigator = farmFertilizerPricesTabNavigator;
            _blendFertilizer = blendFertilizer;
        }

        /// <summary>
        /// The fields are assigned before SetBlendFertilizers runs, because its setters write to
        /// _blendFertilizer and its price lookup reads _blend.
        /// </summary>
        public FarmBlends_CustomProduct_Row_ViewModel(CropRecordsClientDB.Blend blend,
                                                      CropRecordsClientDB.BlendFertilizer blendFertilizer,
                                                      CropRecordsClientDB.ClientDeviceUser clientDeviceUser,
                                                      CropRecordsClientDB.Farm_Desktop farm)
        {
            _blend = blend;
            _blendFertilizer = blendFertilizer;
            _farm = farm;
            _clientDeviceUser = clientDeviceUser;
            this.SetBlendFertilizers(this._blendFertilizer);
        }

        /// <summary>
        /// Copies the record's values into the text fields through the public setters, so each
        /// raises its notification and repeats its compare-then-save step; a number that formats
        /// and parses back to the same value saves nothing. Those setters always write to
        /// _blendFertilizer, not to the argument, so the two should be the same record.
        /// </summary>
        public void SetBlendFertilizers(CropRecordsClientDB.BlendFertilizer blendFertilizer)
        {
            FertilizerName = blendFertilizer.FertilizerName;
            Description = blendFertilizer.Description;
            N = blendFertilizer.N.ToString();
            P = blendFertilizer.P.ToString();
            K = blendFertilizer.K.ToString();
            S = blendFertilizer.S.ToString();
            Cu = blendFertilizer.Cu.ToString();
            B = blendFertilizer.B.ToString();
            Zn = blendFertilizer.Zn.ToString();
            Mn = blendFertilizer.Mn.ToString();
            Fe = blendFertilizer.Fe.ToString();
            Mg = blendFertilizer.Mg.ToString();
            Ca = blendFertilizer.Ca.ToString();
            CCE = blendFertilizer.CCE.ToString();
            OrganicCarbon = blendFertilizer.OrganicCarbon.ToString();

            NPercentAvailable = blendFertilizer.N_PercentAvailable.ToString();
            PPercentAvailable = blendFertilizer.P_PercentAvailable.ToString();
            KPercentAvailable = blendFertilizer.K_PercentAvailable.ToString();
            SPercentAvailable = blendFertilizer.S_PercentAvailable.ToString();
            CuPercentAvailable = blendFertilizer.Cu_PercentAvailable.ToString();
            BPercentAvailable = blendFertilizer.B_PercentAvailable.ToString();
            ZnPercentAvailable = blendFertilizer.Zn_PercentAvailable.ToString();
            MnPercentAvailable = blendFertilizer.Mn_PercentAvailable.ToString();
            FePercentAvailable = blendFertilizer.Fe_PercentAvailable.ToString();
            MgPercentAvailable = blendFertilizer.Mg_PercentAvailable.ToString();
            CaPercentAvailable = blendFertilizer.Ca_PercentAvailable.ToString();
            CCEPercentAvailable = blendFertilizer.CCE_PercentAvailable.ToString();
            OrganicCarbonPercentAvailable = blendFertilizer.OrganicCarbon_PercentAvailable.ToString();

            BlendPercent = blendFertilizer.BlendPercent.ToString();
            // liquid radio buttons
            Liquid = blendFertilizer.Liquid; 
            // The inverse of the setter's division: a stored 220.143 gives about 1.2, shown as
            // "1.200" with three decimals.
            var kiloPerLitre = 264.172 / blendFertilizer.GallonsUSPerTonne;
            // A stored value of 0 or less shows an empty box, and "" then takes the setter's
            // parse-failure branch, which stores 0 and saves.
            this.KilogramsPerLitre = blendFertilizer.GallonsUSPerTonne > 0 ? kiloPerLitre.ToString("F3") : "";

            // Custom product price
            var p = CropRecordsClientDB.BlendFertilizer_Manager.GetBestCurrentPriceForFarmAndDate(blendFertilizer, _blend.FarmID, DateTime.Now);
            // The price is looked up for the blend's farm at the current time; a price of 12.5
            // shows as "12.50", a space and its unit, and an empty string when no price is found.
            _customProductPrice = p != null ? p.Price.ToString("0.00") + " " + p.PriceUnit : "";
            RaisePropertyChanged("Product1Price");
        }

        /// <summary>
        /// Flags the record Obsolete and saves it, leaving the record in storage; this method does
        /// not remove the row from any list.
        /// </summary>
        public void DeleteCustomProductRowVM()
        {
            _blendFertilizer.Obsolete = true;
            _blendFertilizer.Save();
        }

        /// <summary>
        /// Each read builds a new DelegateCommand. The navigator is set only by the two-argument
        /// constructor, which leaves _farm null, so the screen opens with a null farm; after the
        /// four-argument constructor the null-conditional call does nothing.
        /// </summary>
        public System.Windows.Input.ICommand ProductPriceScreenCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    _farmFertilizerPricesTabNavigator?.DisplayFarmFertilizerPrices(this.TabbedView, _farm);
                });
            }
        }

        /// <summary>
        /// Leaves every record reference null, so the field setters, which dereference
        /// _blendFertilizer, cannot be used on an instance built this way.
        /// </summary>
        public FarmBlends_CustomProduct_Row_ViewModel()
        {
        }
        /// <summary>
        /// Assigns the shared App and raises a notification under the name SetApp.
        /// </summary>
        public void SetApp(CropRecordsApp app, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            this.App = app;
            RaisePropertyChanged("SetApp");
        }
    }
}
