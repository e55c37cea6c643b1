/*
 * Pairs a company's display name with its id; both default to empty values rather than null.
 */
namespace RenraTec.ClimateFieldView
{
    public class ClimateFieldView_Configuration_WelteToCompany
    {
        #region Public Properties

        public string CompanyName { get; set; } = "";
        public Guid CompanyID { get; set; } = Guid.Empty;

        #endregion Public Properties
    }
}
