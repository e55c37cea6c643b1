namespace DalbeZo.Views;

// The work order editors of spraying, fertilizing, scouting and field work ask for the job status
// as the seed work order editor does: the same three choices in the same order, so each dialog is
// the seed status dialog under its own title and status type.

public enum SprayJobStatus { Open, Complete, CompleteWithChanges }

public enum FertilizerJobStatus { Open, Complete, CompleteWithChanges }

public enum ScoutingJobStatus { Open, Complete, CompleteWithChanges }

public enum FieldWorkOrderFieldWorkStatus { Open, Complete, CompleteWithChanges }

public class CropPlanting_SprayJobStatus_Dialog : CropPlanting_SeedJobStatus_Dialog
{
    public CropPlanting_SprayJobStatus_Dialog() { Text = "Spraying Status"; }

    public SprayJobStatus SprayJobStatus { get => (SprayJobStatus)SeedJobStatus; set => SeedJobStatus = (SeedJobStatus)value; }
}

public class CropPlanting_FertilizerJobStatus_Dialog : CropPlanting_SeedJobStatus_Dialog
{
    public CropPlanting_FertilizerJobStatus_Dialog() { Text = "Fertilizing Status"; }

    public FertilizerJobStatus FertilizerJobStatus { get => (FertilizerJobStatus)SeedJobStatus; set => SeedJobStatus = (SeedJobStatus)value; }
}

public class CropPlanting_ScoutingJobStatus_Dialog : CropPlanting_SeedJobStatus_Dialog
{
    public CropPlanting_ScoutingJobStatus_Dialog() { Text = "Scouting Status"; }

    public ScoutingJobStatus ScoutingJobStatus { get => (ScoutingJobStatus)SeedJobStatus; set => SeedJobStatus = (SeedJobStatus)value; }
}

public class CropPlanting_FieldWorkOrderFieldWorkStatus_Dialog : CropPlanting_SeedJobStatus_Dialog
{
    public CropPlanting_FieldWorkOrderFieldWorkStatus_Dialog() { Text = "Field Work Status"; }

    public FieldWorkOrderFieldWorkStatus FieldWorkOrderFieldWorkStatus { get => (FieldWorkOrderFieldWorkStatus)SeedJobStatus; set => SeedJobStatus = (SeedJobStatus)value; }
}
