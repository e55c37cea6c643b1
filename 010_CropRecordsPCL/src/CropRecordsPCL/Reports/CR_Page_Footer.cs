/*
 * Holds the printed date and two consultant lines for a report page footer, all filled in one step
 * by Load from a contact.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Reports
{
    public class CR_Page_Footer
    {
        // ---- public data ----

        public string DatePrinted { get; set; } = "";
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";

        // ---- public methods ----

        public void Load(IContact contact, string datePrinted)
        {
            DatePrinted = datePrinted;
            ConsultantInfoLine1 = contact.FullName;
            // A contact with no cellular number gets an empty second line rather than a bare
            // "cell:" label.
            ConsultantInfoLine2 = String.IsNullOrEmpty(contact.Cellular) ? "" : "cell:" + contact.Cellular;
        }
    }
}
