/*
 * Runs a four-step wizard that turns a fertility plan into field work orders: pick fields, pick
 * blends, set defaults, then view the result. The Ok button moves the wizard forward. Its click
 * handler reads the current mode, builds or reuses the matching screen control, and ShowControl
 * swaps that control into the content panel. Setting the mode also relabels the button. Each
 * screen keeps its selections until CreateWorkOrders reads the fields, blends and defaults
 * controls together, so the steps must run in order. SetFertilityPlan must be called before the
 * dialog is used, since it supplies the app and the plan and shows the first screen.
 */
namespace DalbeZo.Views;
public class FertilityPlan_CreateWorkOrders_Dialog : System.Windows.Forms.Form
{
    private CropRecordsClientDB.FertilityPlan _fertilityPlan;

    /// <summary>
    /// Step controls are created on first use and then kept, so later steps and CreateWorkOrders
    /// can read selections made on earlier screens.
    /// </summary>
    private FertilityPlan_CreateWorkOrders_SelectFields _selectfieldscontrol;
    private FertilityPlan_CreateWorkOrders_WorkOrderDefaults _workorderdefaultscontrol;
    private FertilityPlan_CreateWorkOrders_PickBlends _pickblendscontrol;
    private FertilityPlan_CreateWorkOrders_Created _workorderscreatedcontrol;

    private CropRecordsApp _app;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel panelFooter;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Panel panelContent;

    /// <summary>
    /// Current wizard step, which buttonOk_Click reads to decide what the next click does.
    /// </summary>
    CreateWorkOrdersMode _CreateWorkOrdersMode;
    [System.ComponentModel.DefaultValue(CreateWorkOrdersMode.PickFields)]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
    public CreateWorkOrdersMode CreateWorkOrdersMode
    {
        get { return _CreateWorkOrdersMode; }
        // Setting the mode relabels the Ok button. SelectBlends, and any other value not listed,
        // falls to the else branch and shows Next.
        set
        {
            _CreateWorkOrdersMode = value;
            if (_CreateWorkOrdersMode == CreateWorkOrdersMode.PickFields)
            {
                buttonOk.Text = "Next";
            }
            else if (_CreateWorkOrdersMode == CreateWorkOrdersMode.SelectDefaults)
            {
                buttonOk.Text = "Create";
            }
            else if (_CreateWorkOrdersMode == CreateWorkOrdersMode.Completed)
            {
                buttonOk.Text = "Done";
            }
            else
            {
                buttonOk.Text = "Next";
            }
        }
    }

    //------------------------------------
    public FertilityPlan_CreateWorkOrders_Dialog()
    {
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        InitializeComponent();
    }

    //------------------------------------
    public void SetFertilityPlan(CropRecordsApp app, CropRecordsClientDB.FertilityPlan fertilityPlan)
    {
        // Stores the app and the plan that CreateWorkOrders and the Completed step use later, then
        // starts the wizard on the field picker.
        _app = app;
        _fertilityPlan = fertilityPlan;

        _selectfieldscontrol = new FertilityPlan_CreateWorkOrders_SelectFields();
        _selectfieldscontrol.SetFertilityPlan(_fertilityPlan);
        ShowControl(_selectfieldscontrol);

        CreateWorkOrdersMode = CreateWorkOrdersMode.PickFields;

    } // End_Function

    //------------------------------------
    private void ShowDefaultsScreen()
    {
        CreateWorkOrdersMode = CreateWorkOrdersMode.SelectDefaults;
        if (_workorderdefaultscontrol == null)
        {
            _workorderdefaultscontrol = new FertilityPlan_CreateWorkOrders_WorkOrderDefaults();
        }

        // Reads the blends checked on the previous screen, so this runs only after
        // ShowBlendsScreen has created the blends control. buttonOk_Click reaches it only from
        // SelectBlends.
        System.Collections.Generic.List<CropRecordsClientDB.FertilityPlanBlend> fertilityPlanBlends = _pickblendscontrol.FertilityPlanBlendsOnReport;

        _workorderdefaultscontrol.SetFertilityPlan(fertilityPlanBlends);
        ShowControl(_workorderdefaultscontrol);

    } // End_Function

    //------------------------------------
    private void ShowBlendsScreen()
    {
        CreateWorkOrdersMode = CreateWorkOrdersMode.SelectBlends;
        if (_pickblendscontrol == null)
        {
            _pickblendscontrol = new FertilityPlan_CreateWorkOrders_PickBlends();
        }

        // Reloading the plan clears and rebuilds the list, so any earlier blend checks are lost
        // each time this screen is shown.
        _pickblendscontrol.SetFertilityPlan(_fertilityPlan);

        ShowControl(_pickblendscontrol);

    } // End_Function

    //------------------------------------
    private void ShowCompletedScreen(System.Collections.Generic.List<string> messages)
    {
        CreateWorkOrdersMode = CreateWorkOrdersMode.Completed;
        if (_workorderscreatedcontrol == null)
        {
            _workorderscreatedcontrol = new FertilityPlan_CreateWorkOrders_Created();
        }

        _workorderscreatedcontrol.SetMessages(messages);

        ShowControl(_workorderscreatedcontrol);

    } // End_Function

    //------------------------------------
    private void ShowControl(System.Windows.Forms.UserControl uc)
    {
        // Clear takes the previous step's control off the panel, but the dialog's fields still
        // hold it, so its selections can still be read.
        panelContent.Controls.Clear();
        panelContent.Controls.Add(uc);
        uc.Dock = System.Windows.Forms.DockStyle.Fill;
    }

    //------------------------------------
    private void buttonOk_Click(object sender, System.EventArgs e)
    {
        if (CreateWorkOrdersMode == CreateWorkOrdersMode.PickFields)
        {
            _CreateWorkOrdersMode = CreateWorkOrdersMode.SelectDefaults;
            // ShowBlendsScreen sets the mode again, to SelectBlends, so the next click goes to the
            // defaults screen.
            ShowBlendsScreen();
        }
        else if (CreateWorkOrdersMode == CreateWorkOrdersMode.SelectBlends)
        {
            ShowDefaultsScreen();
        }
        else if (CreateWorkOrdersMode == CreateWorkOrdersMode.SelectDefaults)
        {
            // Work orders are written here, once, as the defaults step is left. The Completed
            // screen then only shows the result text.
            var result = CreateWorkOrders();
            ShowCompletedScreen(result);
        }
        else if (CreateWorkOrdersMode == CreateWorkOrdersMode.Completed)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
            _app.Display_FertilizeFields_View();
        }
        else
        {
            // Any mode not handled above just closes the dialog with OK.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
    }

    //------------------------------------
    private void buttonCancel_Click(object sender, System.EventArgs e)
    {
        DialogResult = System.Windows.Forms.DialogResult.Cancel;
        Close();
    }

    //------------------------------------
    private System.Collections.Generic.List<string> CreateWorkOrders()
    {
        var dbinfo = _app.NavigationState.dbinfo;

        // The null-conditional fallbacks give empty lists for a screen that was never created. If
        // no fields are checked, the method returns a single message and creates nothing.
        var fertilityPlanCropPlantingRows = _selectfieldscontrol?.SelectedFertilityPlanCropPlantings ?? new();
        if (fertilityPlanCropPlantingRows.Count == 0)
        {
            return ["No Fields Selected"];
        }

        var fertilityPlanBlends = _pickblendscontrol?.FertilityPlanBlendsOnReport ?? new();
        var fertilityPlanBlendsWithSeed = _workorderdefaultscontrol?.FertilityPlanBlendsWithSeed ?? new();

        // One farm contact is loaded from the app's navigation state and shared by the work orders
        // of every field.
        CropRecordsClientDB.FarmContact farmcontact =
            new(dbinfo, _app.NavigationState.FarmContactID);

        int workOrdersCreated = 0;
        foreach (var fertilityPlanCropPlantingRow in fertilityPlanCropPlantingRows)
        {
            // retrieve the fertilityPlanCropPlanting using its row
            CropRecordsClientDB.FertilityPlanCropPlanting fertilityPlanCropPlanting =
                new(dbinfo, fertilityPlanCropPlantingRow.FertilityPlanCropPlantingID);

            // Each selected field gets its work orders from the same checked blends, defaults
            // list, contact and farm acres unit, and the counts returned are summed.
            var workOrdersCreatedPerField =
                CropRecordsClientDB.FertilityPlanCropPlanting_Manager.AddFieldWorkOrder(
                    fertilityPlanCropPlanting,
                    fertilityPlanBlends,
                    fertilityPlanBlendsWithSeed,
                    farmcontact,
                    _fertilityPlan.Farm.AcresUnit);

            workOrdersCreated += workOrdersCreatedPerField;

        } // Next

        // For example, three fields returning 2, 0 and 1 give the message "Created 3 Jobs".
        var result = new System.Collections.Generic.List<string>();
        result.Add($"Created {workOrdersCreated} Jobs");
        return result;
    }

    //------------------------------------
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    //------------------------------------
    private void InitializeComponent()
    {
        panelFooter = new System.Windows.Forms.Panel();
        buttonCancel = new System.Windows.Forms.Button();
        buttonOk = new System.Windows.Forms.Button();
        panelContent = new System.Windows.Forms.Panel();
        panelFooter.SuspendLayout();
        SuspendLayout();
        // 
        // panelFooter
        // 
        panelFooter.Controls.Add(buttonCancel);
        panelFooter.Controls.Add(buttonOk);
        panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
        panelFooter.Location = new System.Drawing.Point(0, 461);
        panelFooter.Name = "panelFooter";
        panelFooter.Size = new System.Drawing.Size(776, 45);
        panelFooter.TabIndex = 0;
        // 
        // buttonCancel
        // 
        buttonCancel.Location = new System.Drawing.Point(689, 6);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new System.Drawing.Size(75, 32);
        buttonCancel.TabIndex = 1;
        buttonCancel.Text = "Cancel";
        buttonCancel.UseVisualStyleBackColor = true;
        buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
        // 
        // buttonOk
        // 
        buttonOk.Location = new System.Drawing.Point(608, 6);
        buttonOk.Name = "buttonOk";
        buttonOk.Size = new System.Drawing.Size(75, 32);
        buttonOk.TabIndex = 0;
        buttonOk.Text = "Ok";
        buttonOk.UseVisualStyleBackColor = true;
        buttonOk.Click += new System.EventHandler(buttonOk_Click);
        // 
        // panelContent
        // 
        panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
        panelContent.Location = new System.Drawing.Point(0, 0);
        panelContent.Name = "panelContent";
        panelContent.Size = new System.Drawing.Size(776, 461);
        panelContent.TabIndex = 1;
        // 
        // FertilityPlan_CreateWorkOrders_Dialog
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(776, 506);
        Controls.Add(panelContent);
        Controls.Add(panelFooter);
        Name = "FertilityPlan_CreateWorkOrders_Dialog";
        Text = "Create Seed and Fertilizer Jobs";
        panelFooter.ResumeLayout(false);
        ResumeLayout(false);
    }

} // End_Class
