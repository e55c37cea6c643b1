/*
 * Declares one void navigation method taking a farm ID, farm name, acresUnit and grower ID.
 */
using System;

namespace DalbeZo.Views.UserView.AdminConsultantInvoicing;

public interface IAdminConsultantInvoicing_FarmNavigation
{
    void NavigateToFarm(Guid farmID, string farmName, string acresUnit, Guid growerId);
}
