/*
 * Hosts a row of toggle-style check boxes that act as tabs, plus a fill panel that shows one farm
 * sub-view at a time. SetAPP stores the app and parent control, then RefreshData picks a sub-view
 * from SubScreenType. Each Display method checks only its own button and swaps a newly built view
 * into panelContent through ShowInContentPanel. User clicks arrive in the check-box handlers,
 * which save navigation state, record the choice in the parent's SubScreenName and call the same
 * Display method, while _InhibitEvents keeps the button changes made by Display methods from
 * re-entering those handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DalbeZo.Views;

namespace DalbeZo.Views
{
    public partial class Farm_FieldsAndWorkOrders_View : Farm_UserControl
    {
        /// <summary>
        /// True while a Display method is changing the buttons; every handler does nothing while it
        /// is set, since otherwise each Checked change made by DeselectButtons would be treated as
        /// a user click.
        /// </summary>
        bool _InhibitEvents = false;

        /// <summary>
        /// The sub-view now hosted in panelContent, or null when none is; ClearRightPanel uses it
        /// to know which control to remove.
        /// </summary>
        Farm_UserControl _SelectedScreen = null;

        /// <summary>
        /// Both references are set in SetAPP, and the handlers and UpButtonPressed dereference
        /// them, so SetAPP must run before any button event or up-button call.
        /// </summary>
        CropRecordsApp _App;
        CRUserControl _ParentControl;
        private Farm_View_SubScreenType _SubScreenType;


        public Farm_FieldsAndWorkOrders_View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hidden from designer serialization so the value is not written into InitializeComponent.
        /// The setter only stores the value; nothing changes on screen until RefreshData or SetAPP
        /// runs.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Farm_View_SubScreenType SubScreenType
        {
            get { return _SubScreenType; }
            set { _SubScreenType = value; }
        }


        /// <summary>
        /// Ends with RefreshData, so the sub-view for the current SubScreenType is built as soon as
        /// the app is attached.
        /// </summary>
        public override void SetAPP(CropRecordsApp App, CRUserControl ParentControl)
        {
            _App = App;
            _ParentControl = ParentControl;

            RefreshData();
        }

        /// <summary>
        /// Saves navigation state before switching to the user view, and returns true where the
        /// base class returns false.
        /// </summary>
        public override bool UpButtonPressed()
        {
            _App.SaveNavigationState();
            _App.Display_User_View();
            return true;
        }


        /// <summary>
        /// The comparisons are by reference, which works because Farm_View_SubScreenType has a
        /// private constructor and only its static fields exist. None, Undefined and any other
        /// value fall through to the final branch and show Crops.
        /// </summary>
        public override void RefreshData()
        {
            if (_SubScreenType == null)
            {
                _SubScreenType = Farm_View_SubScreenType.Crops;
            }
            else if (_SubScreenType == Farm_View_SubScreenType.Crops)
                DisplayCrops();
            else if (_SubScreenType == Farm_View_SubScreenType.Seed)
                DisplaySeed();
            else if (_SubScreenType == Farm_View_SubScreenType.Spraying)
                DisplaySpray();
            else if (_SubScreenType == Farm_View_SubScreenType.Fertilizing)
                DisplayFertilizing();
            else if (_SubScreenType == Farm_View_SubScreenType.FieldWork)
                DisplayFieldWork();
            else if (_SubScreenType == Farm_View_SubScreenType.VariableRate)
                DisplayVariableRate();
            else if (_SubScreenType == Farm_View_SubScreenType.Harvest)
                DisplayHarvest();
            else if (_SubScreenType == Farm_View_SubScreenType.Scouting)
                DisplayScouting();
            else
                DisplayCrops();
        }

        /// <summary>
        /// Clears every tab, including the Soil Testing and Variable Rate buttons that start
        /// hidden; each change raises the buttons' events, so callers set _InhibitEvents first.
        /// </summary>
        private void DeselectButtons()
        {
            checkBoxCrops.Checked = false;
            checkBoxSeed.Checked = false;
            checkBoxSpray.Checked = false;
            checkBoxFertilize.Checked = false;
            checkBoxFieldWork.Checked = false;
            checkBoxVariableRate.Checked = false;
            checkBoxHarvest.Checked = false;
            checkBoxScouting.Checked = false;
            checkBoxSoilTesting.Checked = false;
        }

        private void DisplayCrops()
        {
            // The previous value is restored instead of being set to false, so a Display call made
            // while events are already inhibited leaves them inhibited when it returns.
            bool PreviousInhibitEvents = _InhibitEvents;
            _InhibitEvents = true;

            DeselectButtons();

            checkBoxCrops.Checked = true;

            // A new view instance is built on each call; ShowInContentPanel removes the one shown
            // before it.
            ShowInContentPanel(new FarmCrops_View2());

            _InhibitEvents = PreviousInhibitEvents;
        }

        private void DisplaySeed()
        {
            bool PreviousInhibitEvents = _InhibitEvents;
            _InhibitEvents = true;

            DeselectButtons();

            checkBoxSeed.Checked = true;

            ClearRightPanel();
            ShowInContentPanel(new SeedFields_View2());

            _InhibitEvents = PreviousInhibitEvents;
        }

        private void DisplaySpray()
        {
            bool PreviousInhibitEvents = _InhibitEvents;
            _InhibitEvents = true;

            DeselectButtons();

            checkBoxSpray.Checked = true;

            ClearRightPanel();
            ShowInContentPanel(new Spray_View2());

            _InhibitEvents = PreviousInhibitEvents;
        }

        private void DisplayFertilizing()
        {
            bool PreviousInhibitEvents = _InhibitEvents;
            _InhibitEvents = true;

            DeselectButtons();

            checkBoxFertilize.Checked = true;

            ClearRightPanel();
            ShowInContentPanel(new FertilizeFields_View2());

            _InhibitEvents = PreviousInhibitEvents;
        }

        private void DisplayFieldWork()
        {
            bool PreviousInhibitEvents = _InhibitEvents;
            _InhibitEvents = true;

            DeselectButtons();

            checkBoxFieldWork.Checked = true;

            ClearRightPanel();
            ShowInContentPanel(new FieldWork_View2());

            _InhibitEvents = PreviousInhibitEvents;
        }

        private void DisplayVariableRate()
        {
            bool PreviousInhibitEvents = _InhibitEvents;
            _InhibitEvents = true;

            DeselectButtons();

            checkBoxVariableRate.Checked = true;

            ClearRightPanel();
            ShowInContentPanel(new VariableRate_View2());

            _InhibitEvents = PreviousInhibitEvents;
        }

        private void DisplayHarvest()
        {
            bool PreviousInhibitEvents = _InhibitEvents;
            _InhibitEvents = true;

            DeselectButtons();

            checkBoxHarvest.Checked = true;

            ClearRightPanel();
            ShowInContentPanel(new Harvest_View2());

            _InhibitEvents = PreviousInhibitEvents;
        }

        private void DisplayScouting()
        {
            bool PreviousInhibitEvents = _InhibitEvents;
            _InhibitEvents = true;

            DeselectButtons();

            checkBoxScouting.Checked = true;

            ClearRightPanel();
            ShowInContentPanel(new ScoutFields_View2());

            _InhibitEvents = PreviousInhibitEvents;
        }

        /// <summary>
        /// Removes the hosted view from panelContent and forgets it; with no hosted view it does
        /// nothing, so calling it twice in a row has no further effect.
        /// </summary>
        private void ClearRightPanel()
        {
            if (_SelectedScreen != null)
            {
                this.panelContent.Controls.Remove(_SelectedScreen);
                _SelectedScreen = null;
            }
        }
        /// <summary>
        /// SetAPP is called on the new view before it is added to panelContent and docked to fill
        /// it; a null argument leaves the panel empty with no hosted view.
        /// </summary>
        private void ShowInContentPanel(Farm_UserControl control1)
        {
            ClearRightPanel();
            if (control1 != null)
            {
                control1.SetAPP(_App, _ParentControl);

                this.panelContent.Controls.Add(control1);
                _SelectedScreen = control1;
                control1.Dock = DockStyle.Fill;
            }
            else
            {
                _SelectedScreen = null;
            }
        }

        /// <summary>
        /// A click on the already checked Crops button unchecks it, and the first branch checks it
        /// again. That raises the event once more with Checked true, so the else branch runs and
        /// Crops is reloaded. A click on an unchecked button goes straight to the else branch.
        /// </summary>
        private void checkBoxCrops_CheckStateChanged(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                if (checkBoxCrops.Checked == false)
                {
                    checkBoxCrops.Checked = true;
                }
                else
                {
                    // Navigation state is saved before SubScreenName changes to the new tab's
                    // name, which is the string returned by Farm_View_SubScreenType.ToString.
                    _App.SaveNavigationState();
                    // The choice is stored in the parent's SubScreenName, not in _SubScreenType,
                    // so RefreshData still follows the last value set through the property.
                    _ParentControl.SubScreenName = Farm_View_SubScreenType.Crops.ToString();

                    DisplayCrops();
                }
            }
        }

        /// <summary>
        /// Same pattern as the Crops handler, for Seed; checkBoxSeed is also wired to
        /// checkBoxSeed_CheckedChanged, which has an empty body.
        /// </summary>
        private void checkBoxSeed_CheckStateChanged(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                if (checkBoxSeed.Checked == false)
                {
                    checkBoxSeed.Checked = true;
                }
                else
                {
                    _App.SaveNavigationState();
                    _ParentControl.SubScreenName = Farm_View_SubScreenType.Seed.ToString();

                    DisplaySeed();
                }
            }
        }

        /// <summary>
        /// Same pattern as the Crops handler, for Spraying.
        /// </summary>
        private void checkBoxSpray_CheckStateChanged(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                if (checkBoxSpray.Checked == false)
                {
                    checkBoxSpray.Checked = true;
                }
                else
                {
                    _App.SaveNavigationState();
                    _ParentControl.SubScreenName = Farm_View_SubScreenType.Spraying.ToString();

                    DisplaySpray();
                }
            }
        }

        /// <summary>
        /// Same pattern as the Crops handler, for Fertilizing.
        /// </summary>
        private void checkBoxFertilize_CheckStateChanged(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                if (checkBoxFertilize.Checked == false)
                {
                    checkBoxFertilize.Checked = true;
                }
                else
                {
                    _App.SaveNavigationState();
                    _ParentControl.SubScreenName = Farm_View_SubScreenType.Fertilizing.ToString();

                    DisplayFertilizing();
                }
            }
        }

        /// <summary>
        /// Same pattern as the Crops handler, for Field Work.
        /// </summary>
        private void checkBoxFieldWork_CheckStateChanged(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                if (checkBoxFieldWork.Checked == false)
                {
                    checkBoxFieldWork.Checked = true;
                }
                else
                {
                    _App.SaveNavigationState();
                    _ParentControl.SubScreenName = Farm_View_SubScreenType.FieldWork.ToString();

                    DisplayFieldWork();
                }
            }
        }

        /// <summary>
        /// Same pattern as the Crops handler, for Variable Rate; this button starts hidden in the
        /// designer.
        /// </summary>
        private void checkBoxVariableRate_CheckStateChanged(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                if (checkBoxVariableRate.Checked == false)
                {
                    checkBoxVariableRate.Checked = true;
                }
                else
                {
                    _App.SaveNavigationState();
                    _ParentControl.SubScreenName = Farm_View_SubScreenType.VariableRate.ToString();

                    DisplayVariableRate();
                }
            }
        }


        /// <summary>
        /// Same pattern as the Crops handler, for Harvest.
        /// </summary>
        private void checkBoxHarvest_CheckStateChanged(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                if (checkBoxHarvest.Checked == false)
                {
                    checkBoxHarvest.Checked = true;
                }
                else
                {
                    _App.SaveNavigationState();
                    _ParentControl.SubScreenName = Farm_View_SubScreenType.Harvest.ToString();

                    DisplayHarvest();
                }
            }
        }

        /// <summary>
        /// Wired to CheckedChanged instead of CheckStateChanged; for a two-state check box both
        /// fire on every Checked change, so it behaves like the other handlers.
        /// </summary>
        private void checkBoxScouting_CheckedChanged(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                if (checkBoxScouting.Checked == false)
                {
                    checkBoxScouting.Checked = true;
                }
                else
                {
                    _App.SaveNavigationState();
                    _ParentControl.SubScreenName = Farm_View_SubScreenType.Scouting.ToString();

                    DisplayScouting();
                }
            }
        }

        /// <summary>
        /// Subscribed in the designer alongside checkBoxSeed_CheckStateChanged; it has no body.
        /// </summary>
        private void checkBoxSeed_CheckedChanged(object sender, EventArgs e)
        {

        }
    }

}
