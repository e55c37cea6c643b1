namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Keeps the user's licence-agreement status.
    /// </summary>
    public interface IUserEulaStatusRepository
    {
        bool Save(UserEulaStatus userEulaStatus);
        UserEulaStatus Get();
    }
}
