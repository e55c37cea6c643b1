/*
 * Shows a field's most recent soil tests. SetField stores the farm and field and calls Refresh
 * right away. Refresh loads the field's soil tests and has the soil test manager summarise them.
 * It then walks every field area in the summary and asks, for each nutrient, for the most recent
 * reading. Both the field and the farm's DBInfo are read in Refresh, so SetField has to run before
 * it.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using XCT = Xceed.Wpf.Toolkit;

namespace DalbeZo.Views.SoilTests.SoilTestsMostRecent
{
    /// <summary>
    /// Interaction logic for SoilTestsMostRecent_View.xaml
    /// </summary>
    public partial class SoilTestsMostRecent_View : System.Windows.Controls.UserControl
    {
        public SoilTestsMostRecent_View()
        {
            InitializeComponent();
        }

    }
    [BRAMETORTransient]
    public class SoilTestsMostRecent_ViewModel : ViewModelBase
    {
        private readonly ISoilTest_Manager _soilTestManager;
        private Farm_Desktop _farm;
        private Field _field;

        public override Type WPFViewType() { return typeof(SoilTestsMostRecent_View); }




        public SoilTestsMostRecent_ViewModel(CropRecordsApp app, ISoilTest_Manager soilTestManager)
        {
            _soilTestManager = soilTestManager;
            this.App = app;
            
            this.HeaderText = "Soil Tests Recent";
        }
        public void SetField(Farm_Desktop farm, Field field)
        {
            _farm = farm;
            _field = field;
            Refresh();
        }
        public override void Refresh()
        {
            //load soilTests in MRU order
            List<SoilTest> soilTests = FieldManager.SoilTests(_field);

            //need to convert to ISoilTest
            List<ISoilTest> soilTests2 = new List<ISoilTest>();
            // A List<SoilTest> can't be passed where a List<ISoilTest> is expected, because
            // generic lists are invariant, so the items are copied one by one into a new list.
            foreach (SoilTest soilTest in soilTests)
            {
                soilTests2.Add(soilTest);
            }

            Stopwatch sw = Stopwatch.StartNew();
            SoilTestSummary soilTestSummary = _soilTestManager.SoilTestSummary(soilTests2);
            sw.Stop();

            //loop thru Most Recent Nutrients
            foreach (SoilTestSummary_SoilTestFieldArea soilTestFieldArea in soilTestSummary.SoilTestFieldAreas)
            {
                //get the FieldArea row
                SoilTestFieldArea fa = new SoilTestFieldArea(_farm.DBInfo, soilTestFieldArea.SoilTestFieldAreaID);

                foreach (SoilTestSummary_Nutrient nutrient in soilTestSummary.Nutrients)
                {
                    soilTestSummary.GetMostRecentNutrient(soilTestFieldArea.SoilTestFieldAreaID, nutrient.NutrientName);
                }
            }

        }

    }
}
