using DalbeZo.Views.Admin.AdminInvoicing.AdminFarmInvoicing;
using System.Threading.Tasks;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep
{
    /// <summary>
    /// Interface for handling field edit requests
    /// </summary>
    public interface IAdminFarmInvoicingFieldEditor
    {
        /// <summary>
        /// Requests to edit a field
        /// </summary>
        /// <param name="fieldRow">The field that the user wants to edit</param>
        /// <returns>Task to indicate when the edit request has finished</returns>
        Task EditField(AdminFarmInvoicing_FieldRow fieldRow);
    }
}
