/*
 * Choices from the add weed observation menu dialog: cancel, add new, copy as new, or attach
 * existing.
 */
using System.Windows.Forms;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Views.Observations.WeedObservationEditorWPF;

public enum AddWeedObservationMenuDialogResult
{
    Cancelled,
    AddNew,
    CopyAsNew,
    AttachExisting
}
