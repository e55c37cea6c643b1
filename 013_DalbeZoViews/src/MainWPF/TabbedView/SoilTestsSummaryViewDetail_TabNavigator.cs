/*
 * Opens or refocuses a nutrient history tab for one farm and field. Unlike the other navigators,
 * this one takes no dependencies and builds its view model with new instead of resolving it.
 */
using DalbeZo.Views.SoilTests.SoilTestsNutrientHistory;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class SoilTestsSummaryViewDetail_TabNavigator
    {

        public void DisplaySoilTestsNutrientHistory(TabbedView_ViewModel tabbedView, Farm_Desktop farm, Field field)
        {
            var screenID = "SoilTestsNutrientsHistory " + farm.FarmID + " " + field.FieldID;

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                // When the tab already exists the method returns here, so no view model is
                // created.
                return;
            }

            // Built with new, so this view model gets nothing from the service provider.
            var viewModel = new SoilTestsNutrientHistory_ViewModel();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, farm, field);

            tabbedView.AddDocument(viewModel, screenID);
            return;

        }

    }
}
