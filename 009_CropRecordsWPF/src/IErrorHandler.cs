using System;

namespace CropRecordsWPF;

/// <summary>
/// Receives the exceptions of fire-and-forget tasks (TaskUtilities.FireAndForgetSafeAsync).
/// </summary>
public interface IErrorHandler
{
    void HandleError(Exception ex);
}
