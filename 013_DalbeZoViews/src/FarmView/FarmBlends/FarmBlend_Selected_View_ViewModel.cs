/*
 * Backs the screen for editing one fertilizer blend: its text fields, six fixed product slots that
 * each have a percentage and a current price, a list of custom product rows, and an attached blend
 * solver. SetBlend must run first, because the setters and commands all read the blend it stores.
 * Edits go through property setters that write to the blend and save it only when the value
 * changed. They then copy shared fields to the custom products or recompute totals. Product
 * choices refresh prices and feed the solver through SetSolverProducts, the solver writes results
 * back through SetRates, and a one-second timer drives its pending work.
 */
using DalbeZo.Views.BlendSolver;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Fertilizer.BlendFertilizer;
using CropRecordsPCL.Nutrients;
using CropRecordsWPF;
using OxyPlot;
using JalmeDor.Core.Domain.BlendSolver;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace DalbeZo.Views.FarmView.FarmBlends
{
    [SRDITransient]
    public class FarmBlend_Selected_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Navigators that open help pages and price pages in the tabbed view; the command
        /// properties near the end of the class use them.
        /// </summary>
        BlendSolverHelpView_TabNavigator _blendSolverHelpViewTabNavigator;
        CustomProductHelpView_TabNavigator _customProductHelpViewTabNavigator;
        FarmFertilizerPrices_TabNavigator _farmFertilizerPricesTabNavigator;
        FarmSingleFertilizerPrices_TabNavigator _farmSingleFertilizerPricesTabNavigator;

        /// <summary>
        /// Unit choices for the default-units combo box, filled by GetDefaultUnitsList during
        /// SetBlend and picked through ChooseDefaultUnitsCommand.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextViewModel> DefaultUnitsList { get; set; }

        /// <summary>
        /// Created anew by LoadBlendCalculator on each SetBlend; SetSolverProducts, the refresh
        /// timer and the SetRates callback all work through this instance.
        /// </summary>
        public BlendSolver_ViewModel BlendSolver_ViewModel { get; set; }

        public bool IsDebug => GlobalFlags.IsDebug();

        public FarmBlend_Selected_View_ViewModel(BlendSolverHelpView_TabNavigator blendSolverHelpViewTabNavigator,
                                                 CustomProductHelpView_TabNavigator customProductHelpViewTabNavigator,
                                                 FarmFertilizerPrices_TabNavigator farmFertilizerPricesTabNavigator,
                                                 FarmSingleFertilizerPrices_TabNavigator farmSingleFertilizerPricesTabNavigator)
        {
            _blendSolverHelpViewTabNavigator = blendSolverHelpViewTabNavigator;
            _customProductHelpViewTabNavigator = customProductHelpViewTabNavigator;
            _farmFertilizerPricesTabNavigator = farmFertilizerPricesTabNavigator;
            _farmSingleFertilizerPricesTabNavigator = farmSingleFertilizerPricesTabNavigator;

            // Until SetBlend runs, the ID stays Guid.Empty and every string field holds empty text
            // rather than null, so bindings read empty values.
            BlendID = Guid.Empty;
            DefaultUnitsList = new BindingList<UnLinkedComboBoxTextViewModel>();

            description = "";
            colDescLine1 = "";
            colDescLine2 = "";
            defaultUnits = "";
            applicationPeriod = "";
            vrShortName = "";

            FarmBlendsCustomProductRowViewModels = new BindingList<FarmBlends_CustomProduct_Row_ViewModel>();

            fertilizerName = "";

            Products = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();

            product1 = "";
            product2 = "";
            product3 = "";
            product4 = "";
            product5 = "";
            product6 = "";
            product1Percent = "";
            product2Percent = "";
            product3Percent = "";
            product4Percent = "";
            product5Percent = "";
            product6Percent = "";
            product1Price = "";
            product2Price = "";
            product3Price = "";
            product4Price = "";
            product5Price = "";
            product6Price = "";
            totalProductPrice = "";
        }

        /// <summary>
        /// blend1 is the record that every setter and command edits and saves. SetBlend takes farm
        /// from it, and farm then supplies the farm ID for price lookups and the acres unit for the
        /// solver.
        /// </summary>
        Blend? blend1;
        Farm_Desktop? farm;
        public Guid BlendID;

        /// <summary>
        /// Best current price for each of the six slots, with index 0 for slot 1 through index 5
        /// for slot 6. GetPrices rebuilds it and SetSolverProducts reads it.
        /// </summary>
        List<ProductPrice> productPrices;

        /// <summary>
        /// Replaced in LoadBlendCalculator; stopped there before replacement and again in Dispose.
        /// </summary>
        DispatcherTimer? refreshTimer;

        string description;
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                RaisePropertyChanged(nameof(Description));
                // The save and the copy to custom products happen only when the text differs from
                // the blend, so assigning the same value again causes no write.
                // UpdateBlendFertilizers then pushes the new description into every custom product
                // and reloads their rows.
                if (blend1.Description != description)
                {
                    blend1.Description = description;
                    blend1.Save();

                    UpdateBlendFertilizers();
                }
            }
        }

        string colDescLine1;
        public string ColDescLine1
        {
            get
            {
                return colDescLine1;
            }
            set
            {
                colDescLine1 = value;
                RaisePropertyChanged(nameof(ColDescLine1));
                // Same compare, save and propagate step as Description; a changed first column
                // line is also copied into each custom product.
                if (blend1.ColDescLine1 != colDescLine1)
                {
                    blend1.ColDescLine1 = colDescLine1;
                    blend1.Save();

                    UpdateBlendFertilizers();
                }
            }
        }

        string colDescLine2;
        public string ColDescLine2
        {
            get
            {
                return colDescLine2;
            }
            set
            {
                colDescLine2 = value;
                RaisePropertyChanged(nameof(ColDescLine2));
                if (blend1.ColDescLine2 != colDescLine2)
                {
                    blend1.ColDescLine2 = colDescLine2;
                    blend1.Save();

                    UpdateBlendFertilizers();
                }
            }
        }

        string defaultUnits;
        public string DefaultUnits
        {
            get
            {
                return defaultUnits;
            }
            set
            {
                defaultUnits = value;
                RaisePropertyChanged(nameof(DefaultUnits));
                // Besides saving the units and copying them into each custom product, this setter
                // also reruns SetTotals, which the other text setters do not do.
                // ChooseDefaultUnitsCommand reaches this same path.
                if (blend1.DefaultUnits != defaultUnits)
                {
                    blend1.DefaultUnits = defaultUnits;
                    blend1.Save();

                    UpdateBlendFertilizers();

                    SetTotals();
                }
            }
        }

        string applicationPeriod;
        public string ApplicationPeriod
        {
            get
            {
                return applicationPeriod;
            }
            set
            {
                applicationPeriod = value;
                RaisePropertyChanged(nameof(ApplicationPeriod));
                // Saved on the blend only. UpdateBlendFertilizers does not copy this field, so
                // custom products are not rewritten here.
                if (blend1.ApplicationPeriod != applicationPeriod)
                {
                    blend1.ApplicationPeriod = applicationPeriod;
                    blend1.Save();
                }
            }
        }

        string vrShortName;
        public string VRShortName
        {
            get
            {
                return vrShortName;
            }
            set
            {
                vrShortName = value;
                RaisePropertyChanged(nameof(VRShortName));
                // A changed VR short name is saved and then copied into every custom product by
                // UpdateBlendFertilizers.
                if (blend1.VRShortName != vrShortName)
                {
                    blend1.VRShortName = vrShortName;
                    blend1.Save();

                    UpdateBlendFertilizers();
                }
            }
        }

        /// <summary>
        /// Rows for the blend's custom products, cleared and rebuilt by LoadBlendFertilizers.
        /// </summary>
        public BindingList<FarmBlends_CustomProduct_Row_ViewModel> FarmBlendsCustomProductRowViewModels { get; set; }

        string fertilizerName;
        public string FertilizerName
        {
            get
            {
                return fertilizerName;
            }
            set
            {
                fertilizerName = value;
                // Display only: nothing in this class writes this value to the blend.
                RaisePropertyChanged(nameof(FertilizerName));
            }
        }

        /// <summary>
        /// Product choices for the six slots, rebuilt by GetProducts with a leading "none" entry.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> Products { get; set; }

        string product1;
        public string Product1
        {
            get
            {
                return product1;
            }
            set
            {
                // The name is display text only; the slot's fertilizer is changed through
                // ChooseProduct1Command, which assigns this property after saving so that
                // SetTotals runs against the new product.
                product1 = value;
                RaisePropertyChanged(nameof(Product1));

                SetTotals();
            }
        }

        string product2;
        public string Product2
        {
            get
            {
                return product2;
            }
            set
            {
                product2 = value;
                RaisePropertyChanged(nameof(Product2));

                SetTotals();
            }
        }

        string product3;
        public string Product3
        {
            get
            {
                return product3;
            }
            set
            {
                product3 = value;
                RaisePropertyChanged(nameof(Product3));

                SetTotals();
            }
        }

        string product4;
        public string Product4
        {
            get
            {
                return product4;
            }
            set
            {
                product4 = value;
                RaisePropertyChanged(nameof(Product4));

                SetTotals();
            }
        }

        string product5;
        public string Product5
        {
            get
            {
                return product5;
            }
            set
            {
                product5 = value;
                RaisePropertyChanged(nameof(Product5));

                SetTotals();
            }
        }

        string product6;
        public string Product6
        {
            get
            {
                return product6;
            }
            set
            {
                product6 = value;
                RaisePropertyChanged(nameof(Product6));

                SetTotals();
            }
        }

        string product1Percent;
        public string Product1Percent
        {
            get
            {
                return product1Percent;
            }
            set
            {
                product1Percent = value;
                RaisePropertyChanged(nameof(Product1Percent));
                // TryParse always writes its out value, so the starting copy of FertilizerPct1 is
                // overwritten: "12.5" gives 12.5, while "abc" or an empty box gives 0. The text
                // box keeps whatever was typed even when 0 is stored.
                var prevValue = blend1.FertilizerPct1;
                double.TryParse(product1Percent, out prevValue);
                // The parsed number is saved only if it differs from the stored one, so typing
                // "12.50" after "12.5" causes no save. A change reruns SetTotals so the totals and
                // IsProductSum100Percent follow the new number.
                if (blend1.FertilizerPct1 != prevValue)
                {
                    blend1.FertilizerPct1 = prevValue;
                    blend1.Save();

                    SetTotals();
                }
            }
        }

        string product2Percent;
        public string Product2Percent
        {
            get
            {
                return product2Percent;
            }
            set
            {
                product2Percent = value;
                RaisePropertyChanged(nameof(Product2Percent));
                // Slots 2 through 6 follow the Product1Percent rule, each writing its own
                // FertilizerPct field.
                var prevValue = blend1.FertilizerPct2;
                double.TryParse(product2Percent, out prevValue);
                if (blend1.FertilizerPct2 != prevValue)
                {
                    blend1.FertilizerPct2 = prevValue;
                    blend1.Save();

                    SetTotals();
                }
            }
        }

        string product3Percent;
        public string Product3Percent
        {
            get
            {
                return product3Percent;
            }
            set
            {
                product3Percent = value;
                RaisePropertyChanged(nameof(Product3Percent));
                var prevValue = blend1.FertilizerPct3;
                double.TryParse(product3Percent, out prevValue);
                if (blend1.FertilizerPct3 != prevValue)
                {
                    blend1.FertilizerPct3 = prevValue;
                    blend1.Save();

                    SetTotals();
                }
            }
        }

        string product4Percent;
        public string Product4Percent
        {
            get
            {
                return product4Percent;
            }
            set
            {
                product4Percent = value;
                RaisePropertyChanged(nameof(Product4Percent));
                var prevValue = blend1.FertilizerPct4;
                double.TryParse(product4Percent, out prevValue);
                if (blend1.FertilizerPct4 != prevValue)
                {
                    blend1.FertilizerPct4 = prevValue;
                    blend1.Save();

                    SetTotals();
                }
            }
        }

        string product5Percent;
        public string Product5Percent
        {
            get
            {
                return product5Percent;
            }
            set
            {
                product5Percent = value;
                RaisePropertyChanged(nameof(Product5Percent));
                var prevValue = blend1.FertilizerPct5;
                double.TryParse(product5Percent, out prevValue);
                if (blend1.FertilizerPct5 != prevValue)
                {
                    blend1.FertilizerPct5 = prevValue;
                    blend1.Save();

                    SetTotals();
                }
            }
        }

        string product6Percent;
        public string Product6Percent
        {
            get
            {
                return product6Percent;
            }
            set
            {
                product6Percent = value;
                RaisePropertyChanged(nameof(Product6Percent));
                var prevValue = blend1.FertilizerPct6;
                double.TryParse(product6Percent, out prevValue);
                if (blend1.FertilizerPct6 != prevValue)
                {
                    blend1.FertilizerPct6 = prevValue;
                    blend1.Save();

                    SetTotals();
                }
            }
        }

        bool _isProductSum100Percent;
        /// <summary>
        /// Set only by CalculateSumOfProductPercentages; true when slot and custom percentages add
        /// up to 100 within 0.01.
        /// </summary>
        public bool IsProductSum100Percent
        {
            get => _isProductSum100Percent;
            set
            {
                _isProductSum100Percent = value;
                RaisePropertyChanged(nameof(IsProductSum100Percent));
            }
        }

        bool liquid;
        public bool Liquid
        {
            get
            {
                return liquid;
            }
            set
            {
                liquid = value;
                RaisePropertyChanged(nameof(Liquid));

                if (blend1.Liquid != liquid)
                {
                    blend1.Liquid = liquid;
                    blend1.Save();

                    UpdateBlendFertilizers();
                }

                // GetProducts runs even when the flag is unchanged, so each assignment rebuilds
                // the product list, passing the current liquid flag to Common.Fertilizers.
                GetProducts();
            }
        }

        /// <summary>
        /// GetPrices fills each price text as the price with two decimals followed by its unit, or
        /// as empty text when no price exists; the setters only raise notifications.
        /// </summary>
        string product1Price;
        public string Product1Price
        {
            get
            {
                return product1Price;
            }
            set
            {
                product1Price = value;
                RaisePropertyChanged(nameof(Product1Price));
            }
        }

        string product2Price;
        public string Product2Price
        {
            get
            {
                return product2Price;
            }
            set
            {
                product2Price = value;
                RaisePropertyChanged(nameof(Product2Price));
            }
        }

        string product3Price;
        public string Product3Price
        {
            get
            {
                return product3Price;
            }
            set
            {
                product3Price = value;
                RaisePropertyChanged(nameof(Product3Price));
            }
        }

        string product4Price;
        public string Product4Price
        {
            get
            {
                return product4Price;
            }
            set
            {
                product4Price = value;
                RaisePropertyChanged(nameof(Product4Price));
            }
        }

        string product5Price;
        public string Product5Price
        {
            get
            {
                return product5Price;
            }
            set
            {
                product5Price = value;
                RaisePropertyChanged(nameof(Product5Price));
            }
        }

        string product6Price;
        public string Product6Price
        {
            get
            {
                return product6Price;
            }
            set
            {
                product6Price = value;
                RaisePropertyChanged(nameof(Product6Price));
            }
        }

        /// <summary>
        /// Written by both GetPrices and SetTotals from Blend_Manager.PricePerUnit, using the
        /// default number format.
        /// </summary>
        string totalProductPrice;
        public string TotalProductPrice
        {
            get
            {
                return totalProductPrice;
            }
            set
            {
                totalProductPrice = value;
                RaisePropertyChanged(nameof(TotalProductPrice));
            }
        }

        /// <summary>
        /// Stored by SetBlend and handed to each custom product row view model.
        /// </summary>
        ClientDeviceUser? clientDeviceUser;

        /// <summary>
        /// Nutrient summary text built by SetTotals from the blend's NPKS totals.
        /// </summary>
        string totalNutrients;
        public string TotalNutrients
        {
            get => totalNutrients;
            set
            {
                totalNutrients = value;
                RaisePropertyChanged(nameof(TotalNutrients));
            }
        }

        /// <summary>
        /// Appends the eight fixed unit choices in display order. The list is not cleared first,
        /// and SetBlend is its only caller here.
        /// </summary>
        void GetDefaultUnitsList()
        {
            var units = new List<string>() { "lbs/ac", "lbs/ac Actual N", "gal/ac US", "gal/ac IMP", "kg/ha", "L/ha", "L/ac", "t/ha" };

            foreach (var unit in units)
                DefaultUnitsList.Add(new UnLinkedComboBoxTextViewModel(unit));
        }

        /// <summary>
        /// Runs on the UI thread once a second. A pending forced solve takes priority:
        /// ForceSolution runs and the flag is cleared afterwards, so the next tick returns to
        /// ApplyPendingUpdate. Otherwise ApplyPendingUpdate is called on every tick.
        /// </summary>
        void RefreshTimer_Tick(object sender, EventArgs e)
        {
            if (BlendSolver_ViewModel.IsForcingSolution)
            {
                BlendSolver_ViewModel.ForceSolution();
                BlendSolver_ViewModel.IsForcingSolution = false;
            }
            else
            {
                BlendSolver_ViewModel.ApplyPendingUpdate();
            }
        }

        /// <summary>
        /// Feeds the solver the current slots and custom products again each time its calculator
        /// opens.
        /// </summary>
        void BlendSolver_ViewModel_BlendCalculatorOpened(object sender, EventArgs e)
        {
            SetSolverProducts();
        }

        /// <summary>
        /// Loads a blend into the view model and must be called before any setter or command
        /// touches blend1. Backing fields are assigned directly instead of through the setters, so
        /// loading does not save the blend or rewrite its custom products. One RaisePropertyChanged
        /// per property then refreshes the bindings.
        /// </summary>
        public void SetBlend(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Blend blend)
        {
            App = app;

            this.clientDeviceUser = clientDeviceUser;

            blend1 = blend;
            farm = blend1.Farm;

            BlendID = blend.BlendID;
            description = blend.Description;
            colDescLine1 = blend.ColDescLine1;
            colDescLine2 = blend.ColDescLine2;
            defaultUnits = blend.DefaultUnits;
            applicationPeriod = blend.ApplicationPeriod;
            vrShortName = blend.VRShortName;

            product1 = Blend_Manager.FertilizerName1(blend);
            product2 = Blend_Manager.FertilizerName2(blend);
            product3 = Blend_Manager.FertilizerName3(blend);
            product4 = Blend_Manager.FertilizerName4(blend);
            product5 = Blend_Manager.FertilizerName5(blend);
            product6 = Blend_Manager.FertilizerName6(blend);

            // Percentages are shown with up to three decimals and no trailing zeros: 33.33333
            // shows as "33.333" and 25 shows as "25".
            product1Percent = blend.FertilizerPct1.ToString("0.###");
            product2Percent = blend.FertilizerPct2.ToString("0.###");
            product3Percent = blend.FertilizerPct3.ToString("0.###");
            product4Percent = blend.FertilizerPct4.ToString("0.###");
            product5Percent = blend.FertilizerPct5.ToString("0.###");
            product6Percent = blend.FertilizerPct6.ToString("0.###");

            liquid = blend.Liquid;
            RaisePropertyChanged(nameof(Description));
            RaisePropertyChanged(nameof(ColDescLine1));
            RaisePropertyChanged(nameof(ColDescLine2));
            RaisePropertyChanged(nameof(DefaultUnits));
            RaisePropertyChanged(nameof(ApplicationPeriod));
            RaisePropertyChanged(nameof(VRShortName));
            RaisePropertyChanged(nameof(Product1));
            RaisePropertyChanged(nameof(Product2));
            RaisePropertyChanged(nameof(Product3));
            RaisePropertyChanged(nameof(Product4));
            RaisePropertyChanged(nameof(Product5));
            RaisePropertyChanged(nameof(Product6));
            RaisePropertyChanged(nameof(Product1Percent));
            RaisePropertyChanged(nameof(Product2Percent));
            RaisePropertyChanged(nameof(Product3Percent));
            RaisePropertyChanged(nameof(Product4Percent));
            RaisePropertyChanged(nameof(Product5Percent));
            RaisePropertyChanged(nameof(Product6Percent));
            RaisePropertyChanged(nameof(Liquid));

            // Order matters here. GetProducts reads the liquid field set above.
            // LoadBlendCalculator must create BlendSolver_ViewModel before SetSolverProducts uses
            // it, and GetPrices must fill productPrices before SetSolverProducts indexes it.
            GetProducts();

            GetDefaultUnitsList();

            LoadBlendFertilizers();
            LoadBlendCalculator();

            GetPrices();

            SetTotals();

            SetSolverProducts();
        }

        /// <summary>
        /// Starts a one-second UI-thread timer that pushes queued solver updates. The timer runs
        /// until another blend is set or the view model is disposed.
        /// </summary>
        private void LoadBlendCalculator()
        {
            // SetRates is passed in so the solver can write its results back to this view model.
            // Any previous timer is stopped before a new one replaces it, so only the newest timer
            // keeps ticking.
            BlendSolver_ViewModel = new BlendSolver_ViewModel(SetRates, farm.AcresUnit);
            refreshTimer?.Stop();
            refreshTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            refreshTimer.Tick += RefreshTimer_Tick;
            refreshTimer.Start();

            // The handler is attached to the newly created solver instance only.
            BlendSolver_ViewModel.BlendCalculatorOpened += BlendSolver_ViewModel_BlendCalculatorOpened;
        }

        /// <summary>
        /// Adds every custom product's BlendPercent to the six slot percentages, which are parsed
        /// from their text boxes with unparseable text counted as 0. A sum within 0.01 of 100
        /// counts as complete. For example, slots of 50 and 30 plus a custom 20 give 100, which is
        /// true, while 60 and 39.9 give 99.9, which is false.
        /// </summary>
        void CalculateSumOfProductPercentages()
        {
            var productPercentSum = 0.0;
            List<BlendFertilizer> blendFertilizers = new List<BlendFertilizer>();

            blendFertilizers = Blend_Manager.GetBlendFertilizers(blend1!);
            foreach (var bfProduct in blendFertilizers)
            {
                productPercentSum += bfProduct.BlendPercent;
            }
            productPercentSum += ParsePercent(Product1Percent);
            productPercentSum += ParsePercent(Product2Percent);
            productPercentSum += ParsePercent(Product3Percent);
            productPercentSum += ParsePercent(Product4Percent);
            productPercentSum += ParsePercent(Product5Percent);
            productPercentSum += ParsePercent(Product6Percent);

            if (productPercentSum >= 99.99 && productPercentSum <= 100.01)
            {
                IsProductSum100Percent = true;
            }
            else
            {
                IsProductSum100Percent = false;
            }
        }

        /// <summary>
        /// Returns 0 for null, empty or non-numeric text, so a blank slot adds nothing to the sum.
        /// </summary>
        static double ParsePercent(string text)
        {
            return double.TryParse(text, out var value) ? value : 0.0;
        }

        /// <summary>
        /// Rebuilds the custom product rows from the stored blend fertilizers. The list is cleared
        /// and the change announced first, then one row per fertilizer is appended in the order
        /// Blend_Manager returns them.
        /// </summary>
        public void LoadBlendFertilizers()
        {
            ViewModelBase_Manager.ClearBindingList(FarmBlendsCustomProductRowViewModels);
            RaisePropertyChanged(nameof(FarmBlendsCustomProductRowViewModels));

            var blendFertilizers = new List<BlendFertilizer>();

            blendFertilizers = Blend_Manager.GetBlendFertilizers(blend1!);

            foreach (var blendFertilizer in blendFertilizers)
            {
                FarmBlendsCustomProductRowViewModels.Add(new FarmBlends_CustomProduct_Row_ViewModel(blend1!, blendFertilizer, clientDeviceUser!, farm!));
            }
        }

        /// <summary>
        /// Copies the description, VR short name, both column lines, default units and liquid flag
        /// from the blend onto every custom product, saving each one, then rebuilds the rows. The
        /// setters call this after saving the blend, so the copied values are the ones just stored.
        /// </summary>
        public void UpdateBlendFertilizers()
        {
            var blendFertilizers = new List<BlendFertilizer>();

            blendFertilizers = Blend_Manager.GetBlendFertilizers(blend1!);

            foreach (var blendFertilizer in blendFertilizers)
            {
                blendFertilizer.Description = blend1!.Description;
                blendFertilizer.VRShortName = blend1!.VRShortName;
                blendFertilizer.ColDescLine1 = blend1!.ColDescLine1;
                blendFertilizer.ColDescLine2 = blend1!.ColDescLine2;
                blendFertilizer.DefaultUnits = blend1!.DefaultUnits;
                blendFertilizer.Liquid = blend1!.Liquid;
                blendFertilizer.Save();
            }

            LoadBlendFertilizers();
        }

        /// <summary>
        /// A new command object is built on each read of this property. A null parameter is
        /// ignored; otherwise the row removes its own record and the rows are reloaded.
        /// </summary>
        public RelayCommand<FarmBlends_CustomProduct_Row_ViewModel?> DeleteCustomProductCommand
        {
            get
            {
                return new RelayCommand<FarmBlends_CustomProduct_Row_ViewModel?>(async (FarmBlends_CustomProduct_Row_ViewModel? viewModel) =>
                {
                    if (viewModel is not null)
                    {
                        viewModel.DeleteCustomProductRowVM();
                        LoadBlendFertilizers();
                    }
                });
            }
        }

        /// <summary>
        /// Looks up each slot's best price for this farm at the current UTC time, casting the
        /// slot's fertilizer to Fertilizer for the lookup. A price of 512.5 shows as "512.50"
        /// followed by a space and its unit, and a missing price shows as empty text.
        /// </summary>
        void GetPrices()
        {
            DateTime currentTime = DateTime.UtcNow;
            var price1 = Fertilizer_Manager.GetBestCurrentPriceForFarmAndDate((Fertilizer)blend1!.IFertilizer1!, farm!.FarmID, currentTime);
            product1Price = price1 is not null ? price1.Price.ToString("0.00") + " " + price1.PriceUnit : "";
            RaisePropertyChanged(nameof(Product1Price));

            var price2 = Fertilizer_Manager.GetBestCurrentPriceForFarmAndDate((Fertilizer)blend1!.IFertilizer2!, farm.FarmID, currentTime);
            product2Price = price2 is not null ? price2.Price.ToString("0.00") + " " + price2.PriceUnit : "";
            RaisePropertyChanged(nameof(Product2Price));

            var price3 = Fertilizer_Manager.GetBestCurrentPriceForFarmAndDate((Fertilizer)blend1!.IFertilizer3!, farm.FarmID, currentTime);
            product3Price = price3 is not null ? price3.Price.ToString("0.00") + " " + price3.PriceUnit : "";
            RaisePropertyChanged(nameof(Product3Price));

            var price4 = Fertilizer_Manager.GetBestCurrentPriceForFarmAndDate((Fertilizer)blend1!.IFertilizer4!, farm.FarmID, currentTime);
            product4Price = price4 is not null ? price4.Price.ToString("0.00") + " " + price4.PriceUnit : "";
            RaisePropertyChanged(nameof(Product4Price));

            var price5 = Fertilizer_Manager.GetBestCurrentPriceForFarmAndDate((Fertilizer)blend1!.IFertilizer5!, farm.FarmID, currentTime);
            product5Price = price5 is not null ? price5.Price.ToString("0.00") + " " + price5.PriceUnit : "";
            RaisePropertyChanged(nameof(Product5Price));

            var price6 = Fertilizer_Manager.GetBestCurrentPriceForFarmAndDate((Fertilizer)blend1!.IFertilizer6!, farm.FarmID, currentTime);
            product6Price = price6 is not null ? price6.Price.ToString("0.00") + " " + price6.PriceUnit : "";
            RaisePropertyChanged(nameof(Product6Price));

            // TotalProductPrice is assigned through its setter here, so it raises its own
            // notification.
            var totalProductPricePerUnit = Blend_Manager.PricePerUnit(blend1!, currentTime);
            TotalProductPrice = totalProductPricePerUnit.ToString();

            // When no price exists for a slot, a default ProductPrice is stored. This list is
            // indexed directly by slot number.
            productPrices = new List<ProductPrice>() { price1 ?? new ProductPrice(), price2 ?? new ProductPrice(), price3 ?? new ProductPrice(), price4 ?? new ProductPrice(), price5 ?? new ProductPrice(), price6 ?? new ProductPrice() };
        }

        /// <summary>
        /// Rebuilds the slot choices: a "none" entry carrying Guid.Empty comes first, then each
        /// fertilizer returned for the blend's database and the current liquid flag. Choosing
        /// "none" stores Guid.Empty as the slot's fertilizer ID. SetSolverProducts sends a slot as
        /// null when its fertilizer is null or has Guid.Empty.
        /// </summary>
        void GetProducts()
        {
            ViewModelBase_Manager.ClearBindingList(Products);
            var fertilizers = Common.Fertilizers(blend1!.DBInfo, liquid);
            // This object is used to clear the row on your datagrid.
            var product = new UnLinkedComboBoxTextAndIDViewModel("none", System.Guid.Empty);
            Products.Add(product);
            foreach (var fertilizer in fertilizers)
            {
                // This local only shadows the product1 field inside the loop; the field itself is
                // not changed.
                var product1 = new UnLinkedComboBoxTextAndIDViewModel(fertilizer.FertilizerName, fertilizer.FertilizerID);
                Products.Add(product1);
            }
        }

        /// <summary>
        /// Only a Yes answer deletes. Deletion marks the blend Obsolete and saves it rather than
        /// removing the record.
        /// </summary>
        public ICommand DeleteBlendCommand => new DelegateCommand(async () =>
        {
            var result = System.Windows.MessageBox.Show("Are you sure you want to delete this blend?", "Confirm Delete", System.Windows.MessageBoxButton.YesNo);

            if (result == System.Windows.MessageBoxResult.Yes)
            {
                blend1!.Obsolete = true;
                blend1.Save();
            }
        });

        /// <summary>
        /// Creates and saves a custom product tied to this blend, copying the same shared fields
        /// that UpdateBlendFertilizers keeps in sync. Every nutrient starts 100 percent available
        /// except CCE and organic carbon, which start at 0. The rows and the solver list are
        /// refreshed afterwards so the new product appears in both.
        /// </summary>
        public ICommand AddCustomProductCommand => new DelegateCommand(async () =>
        {
            new BlendFertilizer(blend1!.DBInfo)
            {
                BlendID = blend1.BlendID,
                Description = blend1.Description,
                ColDescLine1 = blend1.ColDescLine1,
                ColDescLine2 = blend1.ColDescLine2,
                DefaultUnits = blend1.DefaultUnits,
                VRShortName = blend1.VRShortName,
                Liquid = blend1.Liquid,
                N_PercentAvailable = 100,
                P_PercentAvailable = 100,
                K_PercentAvailable = 100,
                S_PercentAvailable = 100,
                Ca_PercentAvailable = 100,
                Mg_PercentAvailable = 100,
                Zn_PercentAvailable = 100,
                Cu_PercentAvailable = 100,
                B_PercentAvailable = 100,
                Mn_PercentAvailable = 100,
                Fe_PercentAvailable = 100,
                CCE_PercentAvailable = 0,
                OrganicCarbon_PercentAvailable = 0,
            }.Save();
            LoadBlendFertilizers();
            SetSolverProducts();
        });

        /// <summary>
        /// Parameters other than an UnLinkedComboBoxTextAndIDViewModel are ignored, and picking the
        /// product already in the slot does nothing. Otherwise the ID is saved, Product1 is
        /// refreshed from the stored fertilizer (which runs SetTotals), prices are reloaded and the
        /// solver list is rebuilt. GetPrices must come before SetSolverProducts, because the latter
        /// reads productPrices.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF?> ChooseProduct1Command
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF?>(async (ViewModelBaseWPF? productvm) =>
                {
                    if (productvm is not null and UnLinkedComboBoxTextAndIDViewModel)
                    {
                        var vm = (UnLinkedComboBoxTextAndIDViewModel)productvm;
                        if (blend1!.FertilizerID1 != vm.ID)
                        {
                            blend1.FertilizerID1 = vm.ID;
                            blend1.Save();
                            Product1 = Blend_Manager.FertilizerName1(blend1);
                            GetPrices();
                            SetSolverProducts();
                        }
                    }
                });
            }
        }

        /// <summary>
        /// ChooseProduct2Command through ChooseProduct6Command repeat the slot 1 flow, each on its
        /// own FertilizerID, name property and name lookup.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF?> ChooseProduct2Command
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF?>(async (ViewModelBaseWPF? productvm) =>
                {
                    if (productvm is not null and UnLinkedComboBoxTextAndIDViewModel)
                    {
                        var vm = (UnLinkedComboBoxTextAndIDViewModel)productvm;
                        if (blend1!.FertilizerID2 != vm.ID)
                        {
                            blend1.FertilizerID2 = vm.ID;
                            blend1.Save();
                            Product2 = Blend_Manager.FertilizerName2(blend1);
                            GetPrices();
                            SetSolverProducts();
                        }
                    }
                });
            }
        }

        public RelayCommand<ViewModelBaseWPF?> ChooseProduct3Command
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF?>(async (ViewModelBaseWPF? productvm) =>
                {
                    if (productvm is not null and UnLinkedComboBoxTextAndIDViewModel)
                    {
                        var vm = (UnLinkedComboBoxTextAndIDViewModel)productvm;
                        if (blend1!.FertilizerID3 != vm.ID)
                        {
                            blend1.FertilizerID3 = vm.ID;
                            blend1.Save();
                            Product3 = Blend_Manager.FertilizerName3(blend1);
                            GetPrices();
                            SetSolverProducts();
                        }
                    }
                });
            }
        }

        public RelayCommand<ViewModelBaseWPF?> ChooseProduct4Command
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF?>(async (ViewModelBaseWPF? productvm) =>
                {
                    if (productvm is not null and UnLinkedComboBoxTextAndIDViewModel)
                    {
                        var vm = (UnLinkedComboBoxTextAndIDViewModel)productvm;
                        if (blend1!.FertilizerID4 != vm.ID)
                        {
                            blend1.FertilizerID4 = vm.ID;
                            blend1.Save();
                            Product4 = Blend_Manager.FertilizerName4(blend1);
                            GetPrices();
                            SetSolverProducts();
                        }
                    }
                });
            }
        }

        public RelayCommand<ViewModelBaseWPF?> ChooseProduct5Command
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF?>(async (ViewModelBaseWPF? productvm) =>
                {
                    if (productvm is not null and UnLinkedComboBoxTextAndIDViewModel)
                    {
                        var vm = (UnLinkedComboBoxTextAndIDViewModel)productvm;
                        if (blend1!.FertilizerID5 != vm.ID)
                        {
                            blend1.FertilizerID5 = vm.ID;
                            blend1.Save();
                            Product5 = Blend_Manager.FertilizerName5(blend1);
                            GetPrices();
                            SetSolverProducts();
                        }
                    }
                });
            }
        }

        public RelayCommand<ViewModelBaseWPF?> ChooseProduct6Command
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF?>(async (ViewModelBaseWPF? productvm) =>
                {
                    if (productvm is not null and UnLinkedComboBoxTextAndIDViewModel)
                    {
                        var vm = (UnLinkedComboBoxTextAndIDViewModel)productvm;
                        if (blend1!.FertilizerID6 != vm.ID)
                        {
                            blend1.FertilizerID6 = vm.ID;
                            blend1.Save();
                            Product6 = Blend_Manager.FertilizerName6(blend1);
                            GetPrices();
                            SetSolverProducts();
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Does nothing unless the solver is solving. Otherwise it builds a list whose first six
        /// positions are always the six slots, with null for a slot whose fertilizer is missing or
        /// has Guid.Empty, followed by one entry per custom product. Keeping the nulls preserves
        /// positions, which matches SetRates: it reads slot percentages from indexes 0 to 5 and
        /// custom ones from index 6 on.
        /// </summary>
        void SetSolverProducts()
        {
            if (!BlendSolver_ViewModel.IsSolving)
            {
                return;
            }
            List<BlendSolverProduct?> blendSolverProducts = new List<BlendSolverProduct?>();

            if (blend1!.IFertilizer1 is not null && blend1.IFertilizer1.FertilizerID != System.Guid.Empty)
            {
                var fert = blend1.IFertilizer1;
                // Cost per pound comes from the slot's entry in productPrices; a slot without a
                // price uses the default ProductPrice that GetPrices stored.
                var productCost = IFertilizer_Manager.ProductPricePerLb(fert, productPrices[0]);
                var lbsPerGallon = fert.LbsPerImperialGallon();
                blendSolverProducts.Add(new BlendSolverProduct(Blend_Manager.FertilizerName1(blend1), productCost, productPrices[0].PriceUnit, lbsPerGallon, fert.ToNpks()));
            }
            else
            {
                blendSolverProducts.Add(null);
            }

            if (blend1.IFertilizer2 is not null && blend1.IFertilizer2.FertilizerID != System.Guid.Empty)
            {
                var fert = blend1.IFertilizer2;
                var productCost = IFertilizer_Manager.ProductPricePerLb(fert, productPrices[1]);
                var lbsPerGallon = fert.LbsPerImperialGallon();
                blendSolverProducts.Add(new BlendSolverProduct(Blend_Manager.FertilizerName2(blend1), productCost, productPrices[1].PriceUnit, lbsPerGallon, fert.ToNpks()));
            }
            else
            {
                blendSolverProducts.Add(null);
            }

            if (blend1.IFertilizer3 is not null && blend1.IFertilizer3.FertilizerID != System.Guid.Empty)
            {
                var fert = blend1.IFertilizer3;
                var productCost = IFertilizer_Manager.ProductPricePerLb(fert, productPrices[2]);
                var lbsPerGallon = fert.LbsPerImperialGallon();
                blendSolverProducts.Add(new BlendSolverProduct(Blend_Manager.FertilizerName3(blend1), productCost, productPrices[2].PriceUnit, lbsPerGallon, fert.ToNpks()));
            }
            else
            {
                blendSolverProducts.Add(null);
            }

            if (blend1.IFertilizer4 is not null && blend1.IFertilizer4.FertilizerID != System.Guid.Empty)
            {
                var fert = blend1.IFertilizer4;
                var productCost = IFertilizer_Manager.ProductPricePerLb(fert, productPrices[3]);
                var lbsPerGallon = fert.LbsPerImperialGallon();
                blendSolverProducts.Add(new BlendSolverProduct(Blend_Manager.FertilizerName4(blend1), productCost, productPrices[3].PriceUnit, lbsPerGallon, fert.ToNpks()));
            }
            else
            {
                blendSolverProducts.Add(null);
            }

            if (blend1.IFertilizer5 is not null && blend1.IFertilizer5.FertilizerID != System.Guid.Empty)
            {
                var fert = blend1.IFertilizer5;
                var productCost = IFertilizer_Manager.ProductPricePerLb(fert, productPrices[4]);
                var lbsPerGallon = fert.LbsPerImperialGallon();
                blendSolverProducts.Add(new BlendSolverProduct(Blend_Manager.FertilizerName5(blend1), productCost, productPrices[4].PriceUnit, lbsPerGallon, fert.ToNpks()));
            }
            else
            {
                blendSolverProducts.Add(null);
            }

            if (blend1.IFertilizer6 is not null && blend1.IFertilizer6.FertilizerID != System.Guid.Empty)
            {
                var fert = blend1.IFertilizer6;
                var productCost = IFertilizer_Manager.ProductPricePerLb(fert, productPrices[5]);
                var lbsPerGallon = fert.LbsPerImperialGallon();
                blendSolverProducts.Add(new BlendSolverProduct(Blend_Manager.FertilizerName6(blend1), productCost, productPrices[5].PriceUnit, lbsPerGallon, fert.ToNpks()));
            }
            else
            {
                blendSolverProducts.Add(null);
            }

            // A custom product with an empty ID or an empty name is sent as null so its position
            // is kept. Custom product prices are looked up here on each call, with a default
            // ProductPrice when none exists.
            foreach (var blendFertilizer in blend1.IBlendFertilizers())
            {
                if (blendFertilizer.BlendFertilizerID != System.Guid.Empty && blendFertilizer.FertilizerName != "")
                {
                    var price = blendFertilizer.GetBestCurrentPriceForFarmAndDate(farm!, DateTime.Now) ?? new ProductPrice();
                    blendSolverProducts.Add(new BlendSolverProduct(blendFertilizer.FertilizerName, blendFertilizer.ProductPricePerLb(price), price.PriceUnit, blendFertilizer.LbsPerImperialGallon(), blendFertilizer.ConvertToNutrientQuantitySet()));
                }
                else
                {
                    blendSolverProducts.Add(null);
                }
            }
            BlendSolver_ViewModel.SetSolverProducts(blendSolverProducts);

        }

        /// <summary>
        /// Opens the farm-wide price page for this blend's farm in the tabbed view.
        /// </summary>
        public ICommand ProductPriceScreenCommand => new DelegateCommand(async () =>
        {
            _farmFertilizerPricesTabNavigator.DisplayFarmFertilizerPrices(TabbedView, farm);
        });

        /// <summary>
        /// Opens the price page for the fertilizer in slot 1; Product2PriceCommand through
        /// Product6PriceCommand do the same for their slots.
        /// </summary>
        public ICommand Product1PriceCommand => new DelegateCommand(async () =>
        {
            _farmSingleFertilizerPricesTabNavigator.DisplayFarmSingleFertilizerPrices(TabbedView, farm, (Fertilizer)blend1.IFertilizer1);
        });

        public ICommand Product2PriceCommand => new DelegateCommand(async () =>
        {
            _farmSingleFertilizerPricesTabNavigator.DisplayFarmSingleFertilizerPrices(TabbedView, farm, (Fertilizer)blend1.IFertilizer2);
        });

        public ICommand Product3PriceCommand => new DelegateCommand(async () =>
        {
            _farmSingleFertilizerPricesTabNavigator.DisplayFarmSingleFertilizerPrices(TabbedView, farm, (Fertilizer)blend1.IFertilizer3);
        });

        public ICommand Product4PriceCommand => new DelegateCommand(async () =>
        {
            _farmSingleFertilizerPricesTabNavigator.DisplayFarmSingleFertilizerPrices(TabbedView, farm, (Fertilizer)blend1.IFertilizer4);
        });

        public ICommand Product5PriceCommand => new DelegateCommand(async () =>
        {
            _farmSingleFertilizerPricesTabNavigator.DisplayFarmSingleFertilizerPrices(TabbedView, farm, (Fertilizer)blend1.IFertilizer5);
        });

        public ICommand Product6PriceCommand => new DelegateCommand(async () =>
        {
            _farmSingleFertilizerPricesTabNavigator.DisplayFarmSingleFertilizerPrices(TabbedView, farm, (Fertilizer)blend1.IFertilizer6);
        });

        /// <summary>
        /// Help pages for the calculator and for custom products, opened in the tabbed view.
        /// </summary>
        public ICommand CalculatorInformationCommand => new DelegateCommand(async () =>
        {
            _blendSolverHelpViewTabNavigator.DisplayBlendSolverHelpView(TabbedView);
        });

        public ICommand CustomProductInformationCommand => new DelegateCommand(async () =>
        {
            _customProductHelpViewTabNavigator.DisplayCustomProductHelpView(TabbedView);
        });

        /// <summary>
        /// Assigns through the DefaultUnits setter, so a new unit is saved, copied to the custom
        /// products and the totals recomputed there. Parameters of other types are ignored.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF?> ChooseDefaultUnitsCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF?>(async (ViewModelBaseWPF? viewModelBase) =>
                {
                    if (viewModelBase is UnLinkedComboBoxTextViewModel)
                    {
                        var viewModel = (UnLinkedComboBoxTextViewModel)viewModelBase;
                        DefaultUnits = viewModel.Text;
                    }
                });
            }
        }

        /// <summary>
        /// Adds the two notification handlers only when not yet subscribed, then always calls the
        /// base method. WeakEventManager holds the handlers weakly, so the notification source does
        /// not keep this view model alive. This reads App.crNotificationSource, and App is assigned
        /// in SetBlend.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, ProductPrice_EventArgs>.AddHandler(App.crNotificationSource, "ProductPrice_Event", On_ProductPrice_Event);
                WeakEventManager<CREventSource, BlendFertilizer_EventArgs>.AddHandler(App.crNotificationSource, "BlendFertilizer_Event", On_BlendFertilizer_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Mirrors SubscribeEvents with the same event names and handlers, which RemoveHandler
        /// needs in order to find them.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, ProductPrice_EventArgs>.RemoveHandler(App.crNotificationSource, "ProductPrice_Event", On_ProductPrice_Event);
                WeakEventManager<CREventSource, BlendFertilizer_EventArgs>.RemoveHandler(App.crNotificationSource, "BlendFertilizer_Event", On_BlendFertilizer_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Any price event reloads all six slot prices and the total price; the event arguments are
        /// not inspected.
        /// </summary>
        public void On_ProductPrice_Event(object? Source, ProductPrice_EventArgs args)
        {
            GetPrices();
        }

        /// <summary>
        /// Only events for this blend recompute totals; events for other blends return at once.
        /// </summary>
        public void On_BlendFertilizer_Event(object? Source, BlendFertilizer_EventArgs args)
        {
            if (args.BlendID != blend1!.BlendID)
            {
                return;
            }
            SetTotals();
        }

        /// <summary>
        /// Stops the refresh timer so the solver is no longer driven, and empties the product
        /// choices before the base cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Products);
            refreshTimer?.Stop();
            base.Dispose();
        }

        internal void SetRates(List<double> rates, List<string> percentages, string totalNutrients)
        {
            Product1Percent = percentages[0];
            Product2Percent = percentages[1];
            Product3Percent = percentages[2];
            Product4Percent = percentages[3];
            Product5Percent = percentages[4];
            Product6Percent = percentages[5];
            var blendFertilizers = new List<BlendFertilizer>();

            blendFertilizers = Blend_Manager.GetBlendFertilizers(blend1!);

            var count = 6;

            foreach (var blendFertilizer in blendFertilizers)
            {
                blendFertilizer.BlendPercent = Convert.ToDouble(percentages[count]);
                blendFertilizer.Save();
                count++;
            }

            LoadBlendFertilizers();

            SetTotals();
        }

        /// <summary>
        /// Recomputes the total price at the current UTC time and the nutrient summary from the
        /// blend's stored data, then checks again whether the percentages add up to 100. Setters
        /// and event handlers call this after a save so the displayed totals follow the stored
        /// blend.
        /// </summary>
        public void SetTotals()
        {
            DateTime currentTime = DateTime.UtcNow;
            var totalProductPricePerUnit = Blend_Manager.PricePerUnit(blend1!, currentTime);
            TotalProductPrice = totalProductPricePerUnit.ToString();
            TotalNutrients = blend1!.NPKS_Total_PercentDouble(new UnknownWeightUnit(), null).NPKSWithMicroNutrientsString();

            CalculateSumOfProductPercentages();
        }
    }
}
