/*
 * Hosts a navigation tree on the left and one editor at a time in the right panel, for the farm
 * and crop planting held in App.NavigationState. Tree clicks (matched by node text) and
 * RefreshData screen names (matched against CropPlanting_View_SubScreenType names) both lead to
 * Show methods. Some of these build a CropPlanting_UserControl, record its SubScreenName and host
 * it in the right panel; others open a WPF tabbed window whose view model comes from the current
 * user's service provider or is created directly. AppSet must run first: it restores splitter
 * positions and creates the handlers that re-dispatch SubScreenName when the farm or crop planting
 * changes.
 */
using DalbeZo.Views;
using DalbeZo.Views.BayMaps.BayMapObservationMainView;
using DalbeZo.Views.CropsWPF.FieldCropPlantingsHistory;
using DalbeZo.Views.FieldMapsBlazor3D;
using DalbeZo.Views.FieldView.FieldFiles;
using DalbeZo.Views.FieldView.FieldMaps;
using DalbeZo.Views.Map3DObservation.Map3DObservationMainView;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.Notes;
using DalbeZo.Views.ObservationsWPF.WeedObservations;
using DalbeZo.Views.Reports.FieldHistoryReportWPF;
using DalbeZo.Views.Reports.VariableRateMapReportWPF;
using DalbeZo.Views.SoilTests.SoilTestMenu;
using DalbeZo.Views.VariableRate.FieldVRDefaults;
using DalbeZo.Views.YieldPotentialProgram;
using DalbeZo.Views.VRZones;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using DalbeZo.Views.BayMaps.BayMapsObservationMainView;
using MessageBox = System.Windows.MessageBox;


namespace DalbeZo.Views
{
	public partial class CropPlanting_View : CRUserControl
	{

		/// <summary>
		/// Created once in AppSet and then reused. SetActive and SetInactive only touch the
		/// subscription when this is non-null, so before AppSet runs they do nothing to
		/// FarmIDChanged.
		/// </summary>
		NavigationState.FarmIDChangedEventHandler farmidchangedeventhandler;
		/// <summary>
		/// Same lifecycle as the farm handler, but for NavigationState.CropPlantingIDChanged.
		/// </summary>
		NavigationState.CropPlantingIDChangedEventHandler cropplantingidchangedeventhandler;

		/// <summary>
		/// The single editor hosted in splitContainerLeftRight.Panel2, or null when the panel is
		/// empty. OkToLeaveCurrentScreen asks it before any switch, and ClearRightPanel removes and
		/// disposes it.
		/// </summary>
		private CropPlanting_UserControl _SelectedScreen;
		/// <summary>
		/// Flipped by the Menu button. ShowNavigationTree and HideNavigationTree also set it, so it
		/// stays in step with treeView1.Visible.
		/// </summary>
		private bool _TreeViewVisible = true;
		/// <summary>
		/// Copy of NavigationState.VREnabled, refreshed only in RefreshData1. Tree clicks read this
		/// copy, so they see the value from the last refresh, not a live one.
		/// </summary>
		bool vrEnabled;

		/// <summary>
		/// Loaded from settings in AppSet. ShowNavigationTree uses it to restore the tree width,
		/// and CleanUp compares against it to decide whether the setting needs saving.
		/// </summary>
		private int _startSplitterDistance;
		/// <summary>
		/// Top/bottom counterpart of _startSplitterDistance, loaded in AppSet and compared in
		/// CleanUp.
		/// </summary>
		private int _startTopBottomSplitterDistance;

		public CropPlanting_View()
		{
			// The designer builds the tree here, and the scan below depends on those nodes already
			// existing.
			InitializeComponent();

			// remove developer nodes

			TreeNode cropsNode = null, baymapsNode = null, swatmapsNode = null, fieldNode = null, filesNode = null;
			
			// Walks only the top-level nodes and their direct children, matching on Text. If a
			// node is renamed in the designer, the matching variable stays null and that node is
			// not removed.
			foreach (TreeNode n in treeView1.Nodes)
			{
				// Remembers the parent as well, because Remove must be called on the parent's
				// Nodes collection.
				if (n.Text == "Crops")
				{
					cropsNode = n;
					foreach (TreeNode tn in n.Nodes)
					{
						if (tn.Text == "Bay Maps")
						{
							baymapsNode = tn;
						}

						if (tn.Text == "Swat Maps")
						{
							swatmapsNode = tn;
						}
					}
				}

				// A child such as Files can only be found inside its parent's branch, so fieldNode
				// is always set whenever filesNode is.
				if (n.Text == "Field")
				{
					fieldNode = n;
					foreach (TreeNode tn in n.Nodes)
					{
						if (tn.Text == "Files")
						{
							filesNode = tn;
						}
					}
				}
			}

			// When GlobalFlags.IsDebug() returns false, Bay Maps and Swat Maps are taken out of
			// Crops and Files out of Field. In debug builds all nodes stay, so those tree cases
			// can only be reached there.
			if (!GlobalFlags.IsDebug())
			{
				if (baymapsNode != null)
				{ 
					cropsNode.Nodes.Remove(baymapsNode);
				}

				if (swatmapsNode != null)
				{
					cropsNode.Nodes.Remove(swatmapsNode);
				}

				if (filesNode != null)
				{
					fieldNode.Nodes.Remove(filesNode);
				}
			}

		}
		/// <summary>
		/// Tells the farm and field picker to work in farm plus crop planting mode while this view
		/// is shown.
		/// </summary>
		public override FarmAndFieldPicker.FarmAndFieldPickerMode FarmAndFieldPickerMode()
		{
			return DalbeZo.Views.FarmAndFieldPicker.FarmAndFieldPickerMode.FarmAndCropPlanting;
		}

		/// <summary>
		/// Navigates only if the hosted editor agrees to close. SetInactive runs first, so the farm
		/// and crop planting handlers are detached and the editor is disposed before
		/// App.NavigateBack changes the state.
		/// </summary>
		public override void BackButtonPressed()
		{
			if (OkToLeaveCurrentScreen(false))
			{
				SetInactive();
				App.NavigateBack();
			}
		}

		/// <summary>
		/// Same leave check and teardown as BackButtonPressed, then App.NavigateForward.
		/// </summary>
		public override void ForwardButtonPressed()
		{
			if (OkToLeaveCurrentScreen(false))
			{
				SetInactive();
				App.NavigateForward();
			}
		}

		/// <summary>
		/// Same leave check and teardown as the other navigation buttons. When nothing handles the
		/// press, the navigation state is saved and the farm crops view is displayed.
		/// </summary>
		public override void UpButtonPressed()
		{
			if (OkToLeaveCurrentScreen(false))
			{
				SetInactive();

				bool DidSomething = false;
				if (_SelectedScreen != null)
				{
					DidSomething = _SelectedScreen.UpButtonPressed();
				}

				if (DidSomething == false)
				{
					// Saving before the switch records the current farm and crop planting, so
					// later back navigation has a state to return to.
					App.SaveNavigationState();
					App.Display_FarmCrops_View();
				}
			}
		}

		/// <summary>
		/// Must run before SetActive can do anything, because the handler delegates are created
		/// here.
		/// </summary>
		public override void AppSet()
		{
			_startSplitterDistance = DalbeZo.Properties.Settings.Default.CropPlantingSplitterDistance;
			_startTopBottomSplitterDistance = DalbeZo.Properties.Settings.Default.CropPlantingTopBottomSplitterDistance;

			// Applies the persisted splitter positions. CleanUp writes them back only if they have
			// changed since this point.
			splitContainerLeftRight.SplitterDistance = _startSplitterDistance;
			splitContainerTopBottom.SplitterDistance = _startTopBottomSplitterDistance;

			if (treeView1 != null)
			{
				// Expands every branch so all of the menu items the constructor kept are visible.
				treeView1.ExpandAll();
			}

			if (farmidchangedeventhandler == null)
			{
				farmidchangedeventhandler = new NavigationState.FarmIDChangedEventHandler(NavigationState_FarmIDChanged);
			}

			// Removing before adding leaves exactly one subscription, even when AppSet is called
			// more than once. Removing a handler that is not attached does nothing.
			App.NavigationState.FarmIDChanged -= farmidchangedeventhandler;
			App.NavigationState.FarmIDChanged += farmidchangedeventhandler;

			if (cropplantingidchangedeventhandler == null)
			{
				cropplantingidchangedeventhandler = new NavigationState.CropPlantingIDChangedEventHandler(NavigationState_CropPlantingIDChanged);
			}

			App.NavigationState.CropPlantingIDChanged -= cropplantingidchangedeventhandler;
			App.NavigationState.CropPlantingIDChanged += cropplantingidchangedeventhandler;
		}

		/// <summary>
		/// Re-attaches both handlers with the same remove-then-add pattern. RefreshData1 calls this
		/// at the end of every path except the early return for NewScoutingOperation.
		/// </summary>
		public override void SetActive()
		{
			if (farmidchangedeventhandler != null)
			{
				App.NavigationState.FarmIDChanged -= farmidchangedeventhandler;
				App.NavigationState.FarmIDChanged += farmidchangedeventhandler;
			}

			if (cropplantingidchangedeventhandler != null)
			{
				App.NavigationState.CropPlantingIDChanged -= cropplantingidchangedeventhandler;
				App.NavigationState.CropPlantingIDChanged += cropplantingidchangedeventhandler;
			}
		}

		/// <summary>
		/// Detaches both navigation handlers and empties the right panel. It is called before every
		/// back, forward or up navigation.
		/// </summary>
		public override void SetInactive()
		{

			if (farmidchangedeventhandler != null)
			{
				App.NavigationState.FarmIDChanged -= farmidchangedeventhandler;
			}

			if (cropplantingidchangedeventhandler != null)
			{
				App.NavigationState.CropPlantingIDChanged -= cropplantingidchangedeventhandler;
			}

			// Passing null means no control is spared, so the hosted editor is disposed as well as
			// removed.
			ClearRightPanel(null);

		}

		/// <summary>
		/// Entry point used by the app. FieldChanged is false, so record-specific screens such as
		/// EditSprayWorkOrder open as requested rather than falling back.
		/// </summary>
		public override void RefreshData(string ScreenParameter)
		{
			RefreshData1(ScreenParameter, false);
		}
		
		/// <summary>
		/// Maps a screen name to a Show method by comparing it with each
		/// CropPlanting_View_SubScreenType name. When FieldChanged is true, screens tied to a
		/// single order or operation fall back to their list editor. For example,
		/// ("EditSprayWorkOrder", true) leads to ShowSpraying, and ("EditSprayWorkOrder", false)
		/// leads to ShowEditSprayWorkOrder.
		/// </summary>
		void RefreshData1(string ScreenParameter, bool FieldChanged)
		{
			Guid farmid = App.NavigationState.FarmID;
			// Refreshes the cached VR flag before any branch reads it.
			vrEnabled = App.NavigationState.VREnabled;

			// Checked before the empty-farm test, so this name bypasses it.
			// ShowWeedObservationsView still needs a selected field.
			if (ScreenParameter == CropPlanting_View_SubScreenType.WeedObservationsView.ToString())
			{
				ShowWeedObservationsView();
			}
			else if (farmid == Guid.Empty)
			{
				// With no farm selected, every other screen name ends here and clears the right
				// panel.
				ShowNoSubscreen();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.Undefined.ToString())
			{
				// Undefined and FieldOverview both open the overview dialog. That dialog leaves
				// SubScreenName and the right panel unchanged.
				ShowOverview();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.None.ToString())
			{
				ShowNoSubscreen();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.FieldOverview.ToString())
			{
				ShowOverview();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.Seeding.ToString())
			{
				ShowSeeding();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.NewSeedWorkOrder.ToString())
			{
				// Each New/Edit seeding screen is reopened only for a plain refresh; after a farm
				// or crop planting change the seeding list editor is shown in its place.
				if (FieldChanged == false)
					ShowNewFieldWorkOrder();
				else
					ShowSeeding();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.EditSeedWorkOrder.ToString())
			{
				if (FieldChanged == false)
					ShowSeedWorkOrder();
				else
					ShowSeeding();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.EditSeedOperation.ToString())
			{
				if (FieldChanged == false)
					ShowEditFieldOperation();
				else
					ShowSeeding();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.NewSeedOperation.ToString())
			{
				if (FieldChanged == false)
					ShowNewFieldOperation();
				else
					ShowSeeding();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.NewSeedOperationMenu.ToString())
			{
				if (FieldChanged == false)
					ShowNewSeedOperationMenu();
				else
					ShowSeeding();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.FieldOperationFieldWorks.ToString())
			{
				// List editors like this one are opened whatever FieldChanged is.
				ShowFieldOperationFieldWorks();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.NewFieldWorkOrderFieldWork.ToString())
			{
				if (FieldChanged == false)
					ShowNewFieldWorkOrderFieldWork();
				else
					ShowFieldOperationFieldWorks();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.EditFieldOperationFieldWork.ToString())
			{
				if (FieldChanged == false)
					ShowEditFieldOperationFieldWork();
				else
					ShowFieldOperationFieldWorks();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.NewFieldOperationFieldWork.ToString())
			{
				// This name reopens its add view whatever FieldChanged is, unlike the other
				// field-work add screens.
				ShowNewFieldOperationFieldWork();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.NewFieldOperationFieldWorkMenu.ToString())
			{
				if (FieldChanged == false)
					ShowNewFieldOperationFieldWorkMenu();
				else
					ShowFieldOperationFieldWorks();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.EditFieldWorkOrderFieldWork.ToString())
			{
				if (FieldChanged == false)
					ShowEditFieldWorkOrderFieldWork();
				else
					ShowFieldOperationFieldWorks();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.Harvesting.ToString())
			{
				ShowHarvests();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.NewHarvestWorkOrder.ToString())
			{
				if (FieldChanged == false)
					ShowNewHarvestWorkOrder();
				else
					ShowHarvests();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.EditHarvestWorkOrder.ToString())
			{
				if (FieldChanged == false)
					ShowEditHarvestWorkOrder();
				else
					ShowHarvests();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.EditHarvestOperation.ToString())
			{
				if (FieldChanged == false)
					ShowEditHarvestOperation();
				else
					ShowHarvests();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.NewHarvestOperation.ToString())
			{
				if (FieldChanged == false)
					ShowNewHarvestOperation();
				else
					ShowHarvests();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.Spraying.ToString())
			{
				ShowSpraying();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.SprayingFast.ToString())
			{
				ShowSprayingFast();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.NewSprayWorkOrder.ToString())
			{
				if (FieldChanged == false)
					ShowNewSprayWorkOrder();
				else
					ShowSpraying();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.EditSprayWorkOrder.ToString())
			{
				if (FieldChanged == false)
					ShowEditSprayWorkOrder();
				else
					ShowSpraying();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.EditSprayApplication.ToString())
			{
				if (FieldChanged == false)
					ShowEditSprayApplication();
				else
					ShowSpraying();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.FieldNotes.ToString())
			{
				ShowFieldNotes();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.FieldVRDefaults.ToString())
			{
				// The VR gate is applied here as well as in the tree, because this path calls
				// ShowFieldVRDefaults directly.
				if (vrEnabled == true)
				{
					ShowFieldVRDefaults();
				}
				else
				{
					App.DisplayVRNotEnabledWarning();
				}
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.FieldHistory.ToString())
			{
				ShowHistory();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.CropHistory.ToString())
			{
				ShowCropHistory();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.NewSprayApplication.ToString())
			{
				if (FieldChanged == false)
					ShowNewSprayApplication();
				else
					ShowSpraying();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.NewSprayApplicationMenu.ToString())
			{
				if (FieldChanged == false)
					ShowNewSprayApplicationMenu();
				else
					ShowSpraying();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.Fertilizing.ToString())
			{
				ShowFertilizing();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.NewFertilizerWorkOrder.ToString())
			{
				if (FieldChanged == false)
					ShowNewFertilizerWorkOrder();
				else
					ShowFertilizing();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.NewFertilizerApplication.ToString())
			{
				if (FieldChanged == false)
					ShowNewFertilizerApplication();
				else
					ShowFertilizing();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.NewFertilizerApplicationMenu.ToString())
			{
				if (FieldChanged == false)
					ShowNewFertilizerApplicationMenu();
				else
					ShowFertilizing();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.EditFertilizerApplication.ToString())
			{
				if (FieldChanged == false)
					ShowEditFertilizerApplication();
				else
					ShowFertilizing();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.EditFertilizerWorkOrder.ToString())
			{
				if (FieldChanged == false)
					ShowEditFertilizerWorkOrder();
				else
					ShowFertilizing();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.NewHarvestOperationMenu.ToString())
			{
				// The fallback goes through ShowHarvesting, which sets the same Harvesting name
				// and builds the same editor type as ShowHarvests.
				if (FieldChanged == false)
					ShowNewHarvestOperationMenu();
				else
					ShowHarvesting();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.VariableRateEditor.ToString())
			{
				// ShowVariableRateEditor has no VR check of its own, so this name opens it
				// regardless of the flag.
				ShowVariableRateEditor();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.VariableRatePrescriptionsEditor.ToString())
			{
				ShowVariableRatePrescriptionsEditor();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.VariableRateMapReportEditor.ToString())
			{
				// ShowVariableRateMapReportEditor checks the VR flag itself, so this path is gated
				// too.
				ShowVariableRateMapReportEditor();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.Scouting.ToString())
			{
				ShowScouting();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.EditScoutingOperation.ToString())
			{
				// With FieldChanged false nothing is shown, and the right panel keeps whatever it
				// already holds.
				if (FieldChanged == true)
				{
					ShowScouting();
				}
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.NewScoutingWorkOrder.ToString())
			{
				if (FieldChanged == false)
					ShowNewScoutingWorkOrder();
				else
					ShowScouting();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.NewScoutingOperation.ToString())
			{
				// Returns before SetActive, so the handler subscriptions are left exactly as they
				// were.
				if (FieldChanged == false)
				{					
					return;
				}
				else
				{
					ShowScouting();
				}
				
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.EditScoutingWorkOrder.ToString())
			{
				if (FieldChanged == false)
					ShowEditScoutingWorkOrder();
				else
					ShowScouting();
			}
			else if (ScreenParameter == CropPlanting_View_SubScreenType.FieldFileSyncFilesView.ToString())
			{
				ShowFieldFileSyncFilesView();
			}
			else
			{
				// Any name not matched above, including an empty string, clears the right panel
				// and records None.
				ShowNoSubscreen();
			}

			// Re-attaches the state-change handlers, so they are live again after the refresh.
			SetActive();
		}

		/// <summary>
		/// Passes RequireClose as true. If the editor refuses, no refresh happens; otherwise the
		/// last recorded SubScreenName is replayed with FieldChanged true.
		/// </summary>
		private void NavigationState_FarmIDChanged(Guid FarmID)
		{
			if (OkToLeaveCurrentScreen(true) == true)
			{
				RefreshData1(this.SubScreenName, true);
			}
		}

		/// <summary>
		/// Same handling as a farm change, so record-specific editors fall back to their list
		/// editors for the new crop planting.
		/// </summary>
		private void NavigationState_CropPlantingIDChanged(Guid CropPlantingID)
		{
			if (OkToLeaveCurrentScreen(true) == true)
			{
				RefreshData1(this.SubScreenName, true);
			}
		}

		/// <summary>
		/// Wired in the designer through an async lambda. It runs each time the selected node
		/// changes.
		/// </summary>
		private async Task treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			 await OpenSelectedPage();
		}

		/// <summary>
		/// AfterSelect does not fire when the user clicks the node that is already selected, so
		/// double-clicking is how that page is reopened.
		/// </summary>
		private async Task treeView1_DoubleClick(object sender, EventArgs e)
		{
			await OpenSelectedPage();
		}

		/// <summary>
		/// Opens the page for treeView1.SelectedNode. It stops if no node is selected or the hosted
		/// editor refuses to close, and clears the panel when no farm is chosen.
		/// </summary>
		private async Task OpenSelectedPage()
		{
			if (treeView1.SelectedNode != null)
			{
				
					// Passes false for RequireClose, the same value the back, forward and up
					// buttons use.
					if (OkToLeaveCurrentScreen(false) == true)
					{
					if (App.NavigationState.FarmID == Guid.Empty)
					{
						ShowNoSubscreen();
					}
					else
					{
						// Dispatch is on the node's display text, so each case label must match
						// the designer Text exactly. Parent nodes and unmatched text reach default
						// and do nothing.
						switch (treeView1.SelectedNode.Text)
						{
							case "Crop History":
								// Cases that host a panel editor, and some dialog cases, save the
								// navigation state first. Others, such as Overview and Field
								// Notes, do not save it.
								App.SaveNavigationState();
								ShowCropHistory();
								break;

							case "Job History":
								App.SaveNavigationState();
								ShowHistory();
								break;

							case "Current Crop":
								App.SaveNavigationState();
								ShowCurrentCrop();
								break;

							case "Fertilizing":
								App.SaveNavigationState();
								ShowFertilizing();
								break;

							case "Field History Report":
								ShowFieldHistoryReport();
								break;

							// Field Map Report further down opens this same field maps window.
							case "Field Maps":
								ShowFieldMapsWPF();
								break;
							case "3D Field Maps":
								// Opens the 3D window without its file management functions.
								ShowFieldMapsBlazor3D(false);
								break;
							case "Field Variable Rate Defaults":
								// The cached vrEnabled flag decides between the editor and the
								// warning; the same pattern is used for the other VR-only nodes.
								if (vrEnabled == true)
								{
									ShowFieldVRDefaults();
								}
								else
								{
									App.DisplayVRNotEnabledWarning();
								}
								break;
							case "Field Map Report":
								ShowFieldMapsWPF();
								break;

							case "Field Notes":
								ShowFieldNotes();
								break;

							case "Field Scouting Report":
								ShowFieldScoutingReport();
								break;

							case "Field Work":
								App.SaveNavigationState();
								ShowFieldOperationFieldWorks();
								break;

							case "Harvesting":
								App.SaveNavigationState();
								ShowHarvesting();
								break;

							case "Overview":
								ShowOverview();
								break;

							case "Plant Stands":
								if (vrEnabled == true)
								{
									App.SaveNavigationState();
									ShowPlantStandObservationsView();

								}
								else
								{
									App.DisplayVRNotEnabledWarning();
								}
								break;

							case "Variable Rate Zone Observations":
								if (vrEnabled == true)
								{
									App.SaveNavigationState();
									ShowVRZoneObservationsView();
								}
								else
								{
									App.DisplayVRNotEnabledWarning();
								}
								break;

							case "Swat Maps":
								if (vrEnabled == true)
								{
									App.SaveNavigationState();
									ShowSwatMapsView();
								}
								else
								{
									App.DisplayVRNotEnabledWarning();
								}
								break;

							case "Bay Maps":
								if (vrEnabled == true)
								{
									ShowBayMapsView();
								}
								else
								{
									App.DisplayVRNotEnabledWarning();
								}
								break;

							case "3D Map":
								if (vrEnabled == true)
								{
									ShowSwatMap3DView();
								}
								else
								{
									App.DisplayVRNotEnabledWarning();
								}
								break;

							// Scout Field opens the weed observations window, while Scouting below
							// hosts the scouting editor in the right panel.
							case "Scout Field":
								App.SaveNavigationState();
								ShowWeedObservationsView();
								break;

							case "Scouting":
								App.SaveNavigationState();
								ShowScouting();
								break;

							case "Seeding":
								App.SaveNavigationState();
								ShowSeeding();
								break;

							case "Soil Survey": 
								// The only awaited case, because ShowSoilSurvey awaits the edit
								// field screen.
								await ShowSoilSurvey();
								break;

							case "Soil Test Report":
								// The view model is resolved from the current user's service
								// provider. OwnedByCompany is read with ?., so ownedInCompany is
								// null when no Farm object is set. The window opens as a modal
								// 1000×800 tab with no close button.
								SoilTestMenu_ViewModel viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<SoilTestMenu_ViewModel>();
								ClientDeviceUser clientDeviceUser = App.Data.SelectedClientDeviceUser;
								Company ownedInCompany = App.NavigationState.Farm?.OwnedByCompany;
								viewModel.ShowTabCloseButton = false;
								viewModel.SetField(App, clientDeviceUser, ownedInCompany, App.NavigationState.Farm, App.NavigationState.Field);
								App.DisplayWPFTabbedWindow(showDialog: true, "Soil Tests Menu", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800, null, null);
								break;

							case "Spraying":
								App.SaveNavigationState();
								ShowSpraying();
								break;

							case "Spray Recommendations":
								App.SaveNavigationState();
								ShowSprayingFast();
								break;

							case "Variable Rate":
								if (vrEnabled == true)
								{
									App.SaveNavigationState();
									ShowVariableRateEditor();
								}
								else
								{
									App.DisplayVRNotEnabledWarning();
								}
								break;

							case "Variable Rate Prescriptions":
								if (vrEnabled == true)
								{
									ShowVariableRatePrescriptionsEditor();
								}
								else
								{
									App.DisplayVRNotEnabledWarning();
								}
								break;

							case "Variable Rate Map Report":
								if (vrEnabled == true)
								{
									App.SaveNavigationState();
									ShowVariableRateMapReportEditor();
								}
								else
								{
									App.DisplayVRNotEnabledWarning();
								}
								break;

							case "Files":
								// Fetches the file sync settings synchronously. The files view
								// opens only when Activated is true; otherwise the click does
								// nothing. In non-debug builds the constructor removes this node,
								// so this case is not reached there.
								var FileSyncRepository = App.Data.SelectedClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<IFileSyncSettingRepository>();
								var fileSyncSetting = FileSyncRepository.FileSyncSettings().GetAwaiter().GetResult();

								if (fileSyncSetting.Activated)
								{
									App.SaveNavigationState();
									this.ShowFieldFileSyncFilesView();
								}
								break;

							case "Yield Analytics":								
								// Returns silently unless the user is an administrator with a
								// current user.
								DisplayYieldPotentialProgram();
								break;

							default:
								break;
						}
					}
				}
					
			}
		}


		/// <summary>
		/// Needs a selected field and shows a warning without one. Missing user objects or a
		/// missing service provider end the method silently, with no window.
		/// </summary>
		private void ShowFieldScoutingReport()
		{
			if (App.NavigationState.Field == null)
			{
				MessageBox.Show("Please select a field.", "Field Scouting Report", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			ClientDeviceUser _clientDeviceUser = App.NavigationState.ClientDeviceUser;
			if (_clientDeviceUser == null)
			{
				return;
			}

			ICurrentUser currentUser = _clientDeviceUser.CurrentUser;
			if (currentUser == null)
			{
				return;
			}

			IServiceProvider serviceProvider = currentUser.ServiceProvider;
			if (serviceProvider == null)
			{
				return;
			}

			// A new tab navigator is built per call from the current user's service provider; the
			// dialog is opened for the current farm.
			FieldScoutingReportView_TabNavigator tabNavigator = new FieldScoutingReportView_TabNavigator(serviceProvider, App);
			tabNavigator.Display_FieldScoutingReport_Dialog(App.NavigationState.Farm);

		}


		/// <summary>
		/// Returns true when no editor is hosted; otherwise the editor's OkToLeave decides.
		/// RequireClose is true for farm or crop planting changes and false for user navigation.
		/// </summary>
		private bool OkToLeaveCurrentScreen(bool RequireClose)
		{
			
			bool DidSomething = false;
			if (_SelectedScreen == null)
			{
				DidSomething = true;
			}
			else
			{
				DidSomething = _SelectedScreen.OkToLeave(RequireClose);
			}

			return DidSomething;
		}

		/// <summary>
		/// Leaves _SelectedScreen null and Panel2 without that editor. The control passed in is
		/// spared from Dispose, so it can be shown again if it is the one already hosted.
		/// </summary>
		private void ClearRightPanel(CropPlanting_UserControl currentUserControl)
		{
			if (_SelectedScreen != null)
			{
				splitContainerLeftRight.Panel2.Controls.Remove(_SelectedScreen);
				// Skipping Dispose for the incoming control keeps it usable. Each Show method in
				// this class builds a new instance, so in practice the old editor is disposed.
				if (_SelectedScreen != currentUserControl)
				{
					_SelectedScreen?.Dispose();
				}
				_SelectedScreen = null;

			}
		}

		/// <summary>
		/// Order matters: the tree is shown or hidden, the old editor is cleared, then the new one
		/// gets App, enters Panel2, becomes _SelectedScreen and fills the panel. Passing null only
		/// clears the panel.
		/// </summary>
		private void ShowInRightPanel(CropPlanting_UserControl control1, bool ShowTree)
		{

			if (ShowTree == true)
			{
				ShowNavigationTree();
			}
			else
			{
				HideNavigationTree();
			}

			// Clearing first keeps at most one editor in Panel2.
			ClearRightPanel(control1);
			if (control1 != null)
			{
				// App is handed over before the control is added to the panel.
				control1.SetAPP(App);

				splitContainerLeftRight.Panel2.Controls.Add(control1);
				_SelectedScreen = control1;

				control1.Dock = DockStyle.Fill;

			}
			else
			{
				_SelectedScreen = null;
			}
		}
		/// <summary>
		/// Every call in this class goes through this overload, so showing an editor, or clearing
		/// the panel with null, also brings the tree back.
		/// </summary>
		private void ShowInRightPanel(CropPlanting_UserControl control1)
		{
			ShowInRightPanel(control1, true);
		}

		/// <summary>
		/// Opens a modal 1000×800 overview tab for the current farm and field. It does not touch
		/// the right panel or SubScreenName.
		/// </summary>
		private void ShowOverview()
		{
			if (App.NavigationState.Field == null)
			{
				MessageBox.Show("Please select a field.", "Field Overview", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			FieldOverview_View_ViewModel viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<FieldOverview_View_ViewModel>();

			viewModel.SetField(App, App.NavigationState.ClientDeviceUser, App.NavigationState.Farm, App.NavigationState.Field);
			viewModel.ShowTabCloseButton = false;
			App.DisplayWPFTabbedWindow(showDialog: true, "Field Overview",
				ResizeMode.CanResizeWithGrip,
				viewModel,
				1000, 800, null, null);
		}

		/// <summary>
		/// Used by both Field Maps and Field Map Report. The view model is loaded with the farm and
		/// field before the modal window opens.
		/// </summary>
		private void ShowFieldMapsWPF()
		{
			if (App.NavigationState.Field == null)
			{
				MessageBox.Show("Please select a field.", "Field Maps", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			FieldMaps_View_ViewModel viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<FieldMaps_View_ViewModel>();
			viewModel.Load(App.NavigationState.Farm, App.NavigationState.Field);
			viewModel.ShowTabCloseButton = false;
			App.DisplayWPFTabbedWindow(showDialog: true, "Field Maps",
				ResizeMode.CanResizeWithGrip,
				viewModel,
				1000, 800, null, null);
		}

		/// <summary>
		/// Opens non-modally (showDialog false) at 1000×600, so control comes back here at once.
		/// </summary>
		private void ShowFieldHistoryReport()
		{
			if (App.NavigationState.Field == null)
			{
				MessageBox.Show("Please select a field.", "Field History Report", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			FieldHistoryReport_ViewModel viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<FieldHistoryReport_ViewModel>();

			viewModel.SetApp(App.NavigationState.Farm, App.NavigationState.Field);
			viewModel.ShowTabCloseButton = false;
			App.DisplayWPFTabbedWindow(showDialog: false, "Field History Report", ResizeMode.CanResizeWithGrip, viewModel, 1000, 600, null, null);
		}

		/// <summary>
		/// The flag is passed straight to the view model. The only caller here passes false.
		/// </summary>
		private void ShowFieldMapsBlazor3D(bool showFileManagementFunctions)
		{
			if (App.NavigationState.Field == null)
			{
				MessageBox.Show("Please select a field.", "3D Field Map", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			FieldMapsBlazor3D_ViewModel viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<FieldMapsBlazor3D_ViewModel>();
			viewModel.SetField(App, App.NavigationState.Farm, App.NavigationState.Field, showFileManagementFunctions);
			viewModel.ShowTabCloseButton = false;
			App.DisplayWPFTabbedWindow(showDialog: true, "3D Field Maps", ResizeMode.CanResizeWithGrip, viewModel, 1200, 800, null, null);
		}

		/// <summary>
		/// Callers check the VR flag before this runs. The third SetField argument is false.
		/// </summary>
		private void ShowFieldVRDefaults()
		{
			if (App.NavigationState.Field == null)
			{
				MessageBox.Show("Please select a field.", "Field VR Defaults", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			FieldVRDefaultsView_ViewModel viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<FieldVRDefaultsView_ViewModel>();

			viewModel.SetField(App.NavigationState.Farm, App.NavigationState.Field, false);
			viewModel.ShowTabCloseButton = false;
			App.DisplayWPFTabbedWindow(showDialog: true, "Field VR Defaults", ResizeMode.CanResizeWithGrip, viewModel, 800, 600, null, null);
		}

		/// <summary>
		/// Builds the notes viewer for the current farm and field and shows it modally at 1000×800.
		/// </summary>
		private void ShowFieldNotes()
		{
			if (App.NavigationState.Field == null)
			{
				MessageBox.Show("Please select a field.", "Field Notes", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			FieldNotesViewer_View_ViewModel viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<FieldNotesViewer_View_ViewModel>();

			viewModel.SetField(App, App.NavigationState.ClientDeviceUser, App.NavigationState.Farm, App.NavigationState.Field);
			viewModel.ShowTabCloseButton = false;
			App.DisplayWPFTabbedWindow(showDialog: true, "Field Notes", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800, null, null);
		}

		/// <summary>
		/// SubScreenName is set before the editor is shown. A later farm or crop planting change
		/// replays this name through RefreshData1 and rebuilds the seeding editor.
		/// </summary>
		private void ShowSeeding()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.Seeding.ToString();

			CropPlanting_Seeding_Editor View = new CropPlanting_Seeding_Editor();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Loads the field from the database by NavigationState.FieldID and opens the edit field
		/// screen for it. The screen gets the current client device user and farm, and no parent.
		/// </summary>
		private async Task ShowSoilSurvey()
		{
			if (App.NavigationState.Field == null)
			{
				MessageBox.Show("Please select a field.", "Soil Survey", MessageBoxButton.OK, MessageBoxImage.Warning);
			}
			else
			{
				var field = new Field(App.NavigationState.dbinfo, App.NavigationState.FieldID);

				await App.DisplayEditFieldScreen(null, App.NavigationState.ClientDeviceUser, field, App.NavigationState.Farm);
			}
		}

		private void ShowSpraying()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.Spraying.ToString();

			CropPlanting_Spraying_Editor View = new CropPlanting_Spraying_Editor();
			ShowInRightPanel(View);
		}

		private void ShowSprayingFast()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.SprayingFast.ToString();

			CropPlanting_SprayingFast_Editor View = new CropPlanting_SprayingFast_Editor();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Requires a crop planting rather than a field, and warns when CropPlantingID is empty.
		/// </summary>
		private void ShowCurrentCrop()
		{
			
			if (App.NavigationState.CropPlantingID == Guid.Empty)
			{
				MessageBox.Show("Please select a crop planting.", "Edit Crop", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			EditCropViewModel viewModel = new EditCropViewModel();

			viewModel.SetApp(App);
			viewModel.ShowTabCloseButton = false;

			// Sized at three quarters of the main form, rounded down. For example, a 1601×900 form
			// gives 1200×675.
			int width = (int)Math.Floor(this.App.MainForm.Width * 0.75);
			int height = (int)Math.Floor(this.App.MainForm.Height * 0.75);

			App.DisplayWPFTabbedWindow(showDialog: true, "Edit Crop", ResizeMode.CanResizeWithGrip, viewModel, width: width, height: height);
		}
		/// <summary>
		/// Records NewSeedWorkOrder, the name RefreshData1 maps back to this method.
		/// </summary>
		private void ShowNewFieldWorkOrder()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.NewSeedWorkOrder.ToString();

			CropPlanting_AddFieldWorkOrder_View View = new CropPlanting_AddFieldWorkOrder_View();
			ShowInRightPanel(View);
		}
		/// <summary>
		/// Records NewSeedOperation; RefreshData1 reopens it only on a plain refresh.
		/// </summary>
		private void ShowNewFieldOperation()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.NewSeedOperation.ToString();

			CropPlanting_AddFieldOperation_View View = new CropPlanting_AddFieldOperation_View();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records NewSeedOperationMenu; after a farm change RefreshData1 shows the seeding list
		/// editor instead.
		/// </summary>
		private void ShowNewSeedOperationMenu()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.NewSeedOperationMenu.ToString();

			CropPlanting_AddSeedOperationMenu_View View = new CropPlanting_AddSeedOperationMenu_View();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records EditSeedWorkOrder and hosts the seed work order editor.
		/// </summary>
		private void ShowSeedWorkOrder()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.EditSeedWorkOrder.ToString();

			CropPlanting_SeedWorkOrder_Editor View = new CropPlanting_SeedWorkOrder_Editor();
			ShowInRightPanel(View);
		}
		/// <summary>
		/// Records EditSeedOperation, so a refresh reopens this field operation editor.
		/// </summary>
		private void ShowEditFieldOperation()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.EditSeedOperation.ToString();

			CropPlanting_FieldOperation_Editor View = new CropPlanting_FieldOperation_Editor();
			ShowInRightPanel(View);
		}
		/// <summary>
		/// Unlike the other panel editors, this one first checks that a field is selected.
		/// </summary>
		private void ShowHistory()
		{
			if (App.NavigationState.Field == null)
			{
				MessageBox.Show("Please select a field.", "Job History", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			this.SubScreenName = CropPlanting_View_SubScreenType.FieldHistory.ToString();

			CropPlanting_History_View View = new CropPlanting_History_View();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// A modal dialog, not a panel editor. Its view model is created directly, not resolved
		/// from the service provider.
		/// </summary>
		private void ShowCropHistory()
		{
			if (App.NavigationState.Field == null)
			{
				MessageBox.Show("Please select a field.", "Field Crop History", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			FieldCropPlantingsHistoryViewModel viewModel = new FieldCropPlantingsHistoryViewModel();

			viewModel.SetField(App, App.NavigationState.Farm, App.NavigationState.Field);
			viewModel.ShowTabCloseButton = false;

			int width = (int)Math.Floor(this.App.MainForm.Width * 0.75);
			int height = (int)Math.Floor(this.App.MainForm.Height * 0.75);

			App.DisplayWPFTabbedWindow(showDialog: true, "Field Crop History", ResizeMode.CanResizeWithGrip, viewModel, width: width, height: height);
		}

		/// <summary>
		/// Records the field-work list screen, the fallback for the field-work add and edit screens
		/// after a farm change.
		/// </summary>
		private void ShowFieldOperationFieldWorks()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.FieldOperationFieldWorks.ToString();

			CropPlanting_FieldOperationFieldWorks_Editor View = new CropPlanting_FieldOperationFieldWorks_Editor();
			ShowInRightPanel(View);
		}
		/// <summary>
		/// Records NewFieldOperationFieldWorkMenu and hosts the add menu for field-work operations.
		/// </summary>
		private void ShowNewFieldOperationFieldWorkMenu()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.NewFieldOperationFieldWorkMenu.ToString();

			CropPlanting_AddFieldOperationFieldWorkMenu_View View = new CropPlanting_AddFieldOperationFieldWorkMenu_View();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records NewFieldWorkOrderFieldWork and hosts the add view for field-work orders.
		/// </summary>
		private void ShowNewFieldWorkOrderFieldWork()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.NewFieldWorkOrderFieldWork.ToString();

			CropPlanting_AddFieldWorkOrderFieldWork_View View = new CropPlanting_AddFieldWorkOrderFieldWork_View();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records EditFieldOperationFieldWork and hosts the field-work operation editor.
		/// </summary>
		private void ShowEditFieldOperationFieldWork()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.EditFieldOperationFieldWork.ToString();

			CropPlanting_FieldOperationFieldWork_Editor View = new CropPlanting_FieldOperationFieldWork_Editor();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records NewFieldOperationFieldWork and hosts the add view for field-work operations.
		/// </summary>
		private void ShowNewFieldOperationFieldWork()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.NewFieldOperationFieldWork.ToString();

			CropPlanting_AddFieldOperationFieldWork_View View = new CropPlanting_AddFieldOperationFieldWork_View();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records EditFieldWorkOrderFieldWork and hosts the field-work order editor.
		/// </summary>
		private void ShowEditFieldWorkOrderFieldWork()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.EditFieldWorkOrderFieldWork.ToString();

			CropPlanting_FieldWorkOrderFieldWork_Editor View = new CropPlanting_FieldWorkOrderFieldWork_Editor();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Same effect as ShowHarvesting: both record Harvesting and host a new harvest editor.
		/// </summary>
		private void ShowHarvests()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.Harvesting.ToString();

			CropPlanting_Harvest_Editor View = new CropPlanting_Harvest_Editor();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records NewHarvestWorkOrder; after a farm change RefreshData1 shows the harvest list
		/// instead.
		/// </summary>
		private void ShowNewHarvestWorkOrder()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.NewHarvestWorkOrder.ToString();

			CropPlanting_AddHarvestWorkOrder_View View = new CropPlanting_AddHarvestWorkOrder_View();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records EditHarvestWorkOrder and hosts the harvest work order editor.
		/// </summary>
		private void ShowEditHarvestWorkOrder()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.EditHarvestWorkOrder.ToString();

			CropPlanting_HarvestWorkOrder_Editor View = new CropPlanting_HarvestWorkOrder_Editor();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records EditHarvestOperation and hosts the harvest operation editor.
		/// </summary>
		private void ShowEditHarvestOperation()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.EditHarvestOperation.ToString();

			CropPlanting_HarvestOperation_Editor View = new CropPlanting_HarvestOperation_Editor();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records NewHarvestOperation and hosts the add view for harvest operations.
		/// </summary>
		private void ShowNewHarvestOperation()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.NewHarvestOperation.ToString();

			CropPlanting_AddHarvestOperation_View View = new CropPlanting_AddHarvestOperation_View();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Reached from the Harvesting tree node and from the NewHarvestOperationMenu fallback.
		/// </summary>
		private void ShowHarvesting()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.Harvesting.ToString();
			CropPlanting_Harvest_Editor View = new CropPlanting_Harvest_Editor();
			ShowInRightPanel(View);
		}
		/// <summary>
		/// Records NewSprayWorkOrder; its fallback is the spraying list editor.
		/// </summary>
		private void ShowNewSprayWorkOrder()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.NewSprayWorkOrder.ToString();

			CropPlanting_AddSprayWorkOrder_View View = new CropPlanting_AddSprayWorkOrder_View();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records NewSprayApplication and hosts the add view for spray applications.
		/// </summary>
		private void ShowNewSprayApplication()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.NewSprayApplication.ToString();
			CropPlanting_AddSprayApplication_View View = new CropPlanting_AddSprayApplication_View();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records EditSprayWorkOrder and hosts the spray work order editor.
		/// </summary>
		private void ShowEditSprayWorkOrder()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.EditSprayWorkOrder.ToString();

			CropPlanting_SprayWorkOrder_Editor View = new CropPlanting_SprayWorkOrder_Editor();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records EditSprayApplication and hosts the spray application editor.
		/// </summary>
		private void ShowEditSprayApplication()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.EditSprayApplication.ToString();

			CropPlanting_SprayApplication_Editor View = new CropPlanting_SprayApplication_Editor();
			ShowInRightPanel(View);
		}
		/// <summary>
		/// Records None and empties the right panel through ShowInRightPanel(null), which also
		/// shows the tree.
		/// </summary>
		private void ShowNoSubscreen()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.None.ToString();

			ShowInRightPanel(null);


		}

		/// <summary>
		/// Records NewSprayApplicationMenu and hosts the add menu for spray applications.
		/// </summary>
		private void ShowNewSprayApplicationMenu()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.NewSprayApplicationMenu.ToString();

			CropPlanting_AddSprayApplicationMenu_View View = new CropPlanting_AddSprayApplicationMenu_View();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records Fertilizing, the fallback for every fertilizer add and edit screen.
		/// </summary>
		private void ShowFertilizing()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.Fertilizing.ToString();

			CropPlanting_Fertilizing_Editor View = new CropPlanting_Fertilizing_Editor();
			ShowInRightPanel(View);
		}
		/// <summary>
		/// Records NewFertilizerWorkOrder and hosts the add view for fertilizer work orders.
		/// </summary>
		private void ShowNewFertilizerWorkOrder()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.NewFertilizerWorkOrder.ToString();

			CropPlanting_AddFertilizerWorkOrder_View View = new CropPlanting_AddFertilizerWorkOrder_View();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records NewFertilizerApplication and hosts the add view for fertilizer applications.
		/// </summary>
		private void ShowNewFertilizerApplication()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.NewFertilizerApplication.ToString();
			CropPlanting_AddFertilizerApplication_View View = new CropPlanting_AddFertilizerApplication_View();
			ShowInRightPanel(View);
		}
		/// <summary>
		/// Records NewFertilizerApplicationMenu and hosts the add menu for fertilizer applications.
		/// </summary>
		private void ShowNewFertilizerApplicationMenu()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.NewFertilizerApplicationMenu.ToString();

			CropPlanting_AddFertilizerApplicationMenu_View View = new CropPlanting_AddFertilizerApplicationMenu_View();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records EditFertilizerWorkOrder and hosts the fertilizer work order editor.
		/// </summary>
		private void ShowEditFertilizerWorkOrder()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.EditFertilizerWorkOrder.ToString();

			CropPlanting_FertilizerWorkOrder_Editor View = new CropPlanting_FertilizerWorkOrder_Editor();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records EditFertilizerApplication and hosts the fertilizer application editor.
		/// </summary>
		private void ShowEditFertilizerApplication()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.EditFertilizerApplication.ToString();

			CropPlanting_FertilizerApplication_Editor View = new CropPlanting_FertilizerApplication_Editor();
			ShowInRightPanel(View);
		}
		/// <summary>
		/// Records NewHarvestOperationMenu and hosts the add menu for harvest operations.
		/// </summary>
		private void ShowNewHarvestOperationMenu()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.NewHarvestOperationMenu.ToString();

			CropPlanting_AddHarvestOperationMenu_View View = new CropPlanting_AddHarvestOperationMenu_View();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Checks the VR flag itself, because RefreshData1 calls it without a check. The window is
		/// non-modal, and SetApp with the farm runs after the window has been displayed.
		/// </summary>
		private void ShowVariableRateMapReportEditor()
		{
			if (vrEnabled == true)
			{
				VariableRateMapReport_ViewModel viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<VariableRateMapReport_ViewModel>();

				viewModel.App = App;

				App.DisplayWPFTabbedWindow(showDialog: false, "Variable Rate Map Report", ResizeMode.CanResizeWithGrip, viewModel, 1200, 600, null, null, null, false, null, true);

				viewModel.SetApp(App, App.NavigationState.Farm);
			}
			else
			{
				App.DisplayVRNotEnabledWarning();
			}
		}

		/// <summary>
		/// Records VariableRateEditor and hosts the editor with no VR check of its own.
		/// </summary>
		private void ShowVariableRateEditor()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.VariableRateEditor.ToString();

			CropPlanting_VariableRate_Editor View = new CropPlanting_VariableRate_Editor();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Shows an error and returns when either the farm or the field is missing. With both
		/// present it opens a modal 1000×800 tab.
		/// </summary>
		private void ShowVariableRatePrescriptionsEditor()
		{
			FieldVariableRatePrescriptions_View_ViewModel viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<FieldVariableRatePrescriptions_View_ViewModel>();
			Farm_Desktop farm = App.NavigationState.Farm;
			Field field = App.NavigationState.Field;

			if (farm == null)
			{
				MessageBox.Show("No Farm Selected!", "Error");
				return;
			}

			if (field == null)
			{
				MessageBox.Show("No Field Selected!", "Error");
				return;
			}

			viewModel.SetField(App, App.NavigationState.ClientDeviceUser, farm, field);
			viewModel.ShowTabCloseButton = false;

			App.DisplayWPFTabbedWindow(showDialog: true, "Variable Rate Prescriptions", ResizeMode.CanResizeWithGrip, viewModel, 1000, 800, null, null);
		}
		/// <summary>
		/// Records Scouting, the fallback for every scouting add and edit screen.
		/// </summary>
		private void ShowScouting()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.Scouting.ToString();

			CropPlanting_Scouting_Editor View = new CropPlanting_Scouting_Editor();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records EditScoutingWorkOrder and hosts the scouting work order editor.
		/// </summary>
		private void ShowEditScoutingWorkOrder()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.EditScoutingWorkOrder.ToString();

			CropPlanting_ScoutingWorkOrder_Editor View = new CropPlanting_ScoutingWorkOrder_Editor();
			ShowInRightPanel(View);
		}

		/// <summary>
		/// Records NewScoutingWorkOrder and hosts the add view for scouting work orders.
		/// </summary>
		private void ShowNewScoutingWorkOrder()
		{
			this.SubScreenName = CropPlanting_View_SubScreenType.NewScoutingWorkOrder.ToString();

			CropPlanting_AddScoutingWorkOrder_View View = new CropPlanting_AddScoutingWorkOrder_View();
			ShowInRightPanel(View);

		}

		/// <summary>
		/// Resolved from the service provider and sized to three quarters of the main form, like
		/// the other observation windows.
		/// </summary>
		private void ShowPlantStandObservationsView()
		{
			if (App.NavigationState.Field == null)
			{
				MessageBox.Show("Please select a field.", "Plant Stands", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			PlantStandObservationsViewModel viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<PlantStandObservationsViewModel>();
			viewModel.SetField(App, App.NavigationState.Farm, App.NavigationState.Field);
			viewModel.ShowTabCloseButton = false;

			int width = (int)Math.Floor(this.App.MainForm.Width * 0.75);
			int height = (int)Math.Floor(this.App.MainForm.Height * 0.75);

			App.DisplayWPFTabbedWindow(showDialog: true, "Plant Stands", ResizeMode.CanResizeWithGrip, viewModel, width: width, height: height);
		}


		/// <summary>
		/// The view model is built from the client device user. It receives a CropPlanting loaded
		/// by NavigationState.CropPlantingID along with the farm and field.
		/// </summary>
		private void ShowVRZoneObservationsView()
		{
			if (App.NavigationState.Field == null)
			{
				MessageBox.Show("Please select a field.", "Variable Rate Zone Observations", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			VRZone_MainView_ViewModel viewModel = new VRZone_MainView_ViewModel(App.NavigationState.ClientDeviceUser);
			viewModel.SetApp(App, App.NavigationState.Farm, App.NavigationState.Field, new CropPlanting(App.NavigationState.dbinfo, App.NavigationState.CropPlantingID));
			viewModel.ShowTabCloseButton = false;

			int width = (int)Math.Floor(this.App.MainForm.Width * 0.75);
			int height = (int)Math.Floor(this.App.MainForm.Height * 0.75);

			App.DisplayWPFTabbedWindow(showDialog: true, "Variable Rate Zone Observations", ResizeMode.CanResizeWithGrip, viewModel, width: width, height: height);
		}

		/// <summary>
		/// The wrapper view model is created directly and opened modally at three quarters of the
		/// main form.
		/// </summary>
		private void ShowSwatMapsView()
		{
			if (App.NavigationState.Field == null)
			{
				MessageBox.Show("Please select a field.", "Swat Maps", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			SwatMapObservationsWrapperViewModel viewModel = new SwatMapObservationsWrapperViewModel();
			viewModel.SetApp(App, App.NavigationState.Farm, App.NavigationState.Field);
			viewModel.ShowTabCloseButton = false;

			int width = (int)Math.Floor(this.App.MainForm.Width * 0.75);
			int height = (int)Math.Floor(this.App.MainForm.Height * 0.75);

			App.DisplayWPFTabbedWindow(showDialog: true, "Swat Maps", ResizeMode.CanResizeWithGrip, viewModel, width: width, height: height);
		}
		/// <summary>
		/// Loads the current crop planting by id and opens a modal 800×600 3D maps tab.
		/// </summary>
		private void ShowSwatMap3DView()
		{
			if (App.NavigationState.Field == null)
			{
				MessageBox.Show("Please select a field.", "Swat Map 3D", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			Map3DObservationsMainView_ViewModel viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<Map3DObservationsMainView_ViewModel>();
			CropPlanting cropPlanting = new CropPlanting(App.NavigationState.dbinfo, App.NavigationState.CropPlantingID);
			viewModel.SetApp(App, App.NavigationState.Farm, App.NavigationState.Field, cropPlanting);
			viewModel.ShowTabCloseButton = false;
			App.DisplayWPFTabbedWindow(showDialog: true, "3D Maps", ResizeMode.CanResizeWithGrip, viewModel, 800, 600, null, null);
		}
		/// <summary>
		/// Same setup as the 3D map window, with the bay maps view model.
		/// </summary>
		private void ShowBayMapsView()
		{
			if (App.NavigationState.Field == null)
			{
				MessageBox.Show("Please select a field.", "Bay Maps", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			BayMapsObservationMainViewModel viewModel = App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<BayMapsObservationMainViewModel>();
			CropPlanting cropPlanting = new CropPlanting(App.NavigationState.dbinfo, App.NavigationState.CropPlantingID);

			viewModel.SetApp(App, App.NavigationState.Farm, App.NavigationState.Field, cropPlanting);
			viewModel.ShowTabCloseButton = false;
			App.DisplayWPFTabbedWindow(showDialog: true, "Bay Maps", ResizeMode.CanResizeWithGrip, viewModel, 800, 600, null, null);
		}

		/// <summary>
		/// Reached from the Scout Field node and from the WeedObservationsView screen name. It
		/// needs a selected field.
		/// </summary>
		private void ShowWeedObservationsView()
		{
			if (App.NavigationState.Field == null)
			{
				MessageBox.Show("Please select a field.", "Scout Field", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			WeedObservationsViewModel viewModel = new WeedObservationsViewModel();
			viewModel.SetField(App, App.NavigationState.Farm, App.NavigationState.Field);
			viewModel.ShowTabCloseButton = false;

			int width = (int)Math.Floor(this.App.MainForm.Width * 0.75);
			int height = (int)Math.Floor(this.App.MainForm.Height * 0.75);

			App.DisplayWPFTabbedWindow(showDialog: true, "Scout Field", ResizeMode.CanResizeWithGrip, viewModel, width: width, height: height);
		}

		/// <summary>
		/// Stops only when there is no current user. The farm and field are passed to the view
		/// model as they are.
		/// </summary>
		private void ShowFieldFileSyncFilesView()
		{
			ICurrentUser currentUser = App.NavigationState.ClientDeviceUser.CurrentUser;


			if (currentUser == null)
			{
				return;
			}

			FieldFiles_View_ViewModel viewModel = currentUser.ServiceProvider.GetRequiredService<FieldFiles_View_ViewModel>();

			viewModel.Load(App.NavigationState.Farm, App.NavigationState.Field);
			viewModel.ShowTabCloseButton = false;
			App.DisplayWPFTabbedWindow(showDialog: true, "Field Files", ResizeMode.CanResizeWithGrip, viewModel, 800, 600);

		}
		/// <summary>
		/// Narrows the left panel to the toolstrip's width, 34 in the designer, so only the
		/// vertical Menu button stays visible.
		/// </summary>
		private void HideNavigationTree()
		{
			this.treeView1.Visible = false;
			splitContainerLeftRight.SplitterDistance = toolStripShowHideTree.Width;
			_TreeViewVisible = false;
		}
		/// <summary>
		/// Restores the width loaded in AppSet, not any width the user dragged to later.
		/// </summary>
		private void ShowNavigationTree()
		{
			this.treeView1.Visible = true;
			splitContainerLeftRight.SplitterDistance = _startSplitterDistance;
			_TreeViewVisible = true;

		}

		/// <summary>
		/// Flips the flag and then applies it. The Show and Hide methods set the flag again to the
		/// same value.
		/// </summary>
		private void toolStripButtonShowMenu_Click(object sender, EventArgs e)
		{
			_TreeViewVisible = !_TreeViewVisible;
			if (_TreeViewVisible == true)
			{
				ShowNavigationTree();
			}
			else
			{
				HideNavigationTree();
			}
		}

		/// <summary>
		/// Black text while the pointer is over the button; MouseLeave restores white.
		/// </summary>
		private void toolStripButtonShowMenu_MouseEnter(object sender, EventArgs e)
		{
			this.toolStripButtonShowMenu.ForeColor = Color.Black;
		}

		/// <summary>
		/// Restores the designer's white text when the pointer leaves the button.
		/// </summary>
		private void toolStripButtonShowMenu_MouseLeave(object sender, EventArgs e)
		{
			this.toolStripButtonShowMenu.ForeColor = Color.White;
		}

		/// <summary>
		/// Returns silently when there is no client device user, the user is not an administrator,
		/// or there is no current user.
		/// </summary>
		private void DisplayYieldPotentialProgram()
		{
			if (App.NavigationState.ClientDeviceUser == null)
			{
				return;
			}

			if (App.NavigationState.ClientDeviceUser.IsAdministrator == false)
			{
				return;
			}

			var currentUser = App.NavigationState.ClientDeviceUser.CurrentUser;

			if (currentUser == null)
			{
				return;
			}

			YieldPotentialProgramViewOnly_ViewModel viewModel
				= currentUser.ServiceProvider.GetRequiredService<YieldPotentialProgramViewOnly_ViewModel>();

			// Farm, field and crop year are taken from the crop planting record loaded by
			// CropPlantingID, not from NavigationState.Farm or Field.
			CropPlanting cropPlanting = new CropPlanting(App.NavigationState.dbinfo, App.NavigationState.CropPlantingID);

			viewModel.SetField(cropPlanting.Farm, cropPlanting.Field, cropPlanting.CropYear);
			viewModel.ShowTabCloseButton = false;

			App.DisplayWPFTabbedWindow(showDialog: true, "Field Files", ResizeMode.CanResizeWithGrip, viewModel, 800, 600);
		}

		/// <summary>
		/// Writes each splitter position back to user settings only when it differs from the value
		/// loaded in AppSet. Each change is saved at once.
		/// </summary>
		public override void CleanUp()
		{
			if (splitContainerLeftRight.SplitterDistance != _startSplitterDistance)
			{
				DalbeZo.Properties.Settings.Default.CropPlantingSplitterDistance = splitContainerLeftRight.SplitterDistance;
				DalbeZo.Properties.Settings.Default.Save();
			}

			if (splitContainerTopBottom.SplitterDistance != _startTopBottomSplitterDistance)
			{
				DalbeZo.Properties.Settings.Default.CropPlantingTopBottomSplitterDistance = splitContainerTopBottom.SplitterDistance;
				DalbeZo.Properties.Settings.Default.Save();
			}
		}
	}
}
