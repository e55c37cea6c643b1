namespace CropRecordsPCL.Models;

/// <summary>
///     Track current EULA acceptance for a company as a whole
/// </summary>
public class CompanyEulaInformation
{
    /// <summary>
    /// Acceptance state for one company.
    /// </summary>
    public Guid CompanyId { get; set; }
    public bool HasAcceptedCurrentEula { get; set; }
    public Eula? CurrentEula { get; set; }
    public string AcceptedBy { get; set; } = "";
    /// <summary>
    /// MinValue ticks together with an empty AcceptedBy mean nobody has accepted yet.
    /// </summary>
    public long AcceptedDateUtcTicks { get; set; } = DateTime.MinValue.Ticks;
}
