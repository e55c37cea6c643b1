/*
 * Holds one user's acceptance of a EULA version for display: who accepted it, on which client
 * device, for which company and role, and when.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Views.Admin
{
	[SRDITransient]
	public class UserEulaHistoryViewModel : ViewModelBase
	{
		/// <summary>
		/// Copies every DTO field; the acceptance time arrives as UTC ticks and is stored as local
		/// time. The properties have private setters and raise no change notification, so a later
		/// call changes values without notifying bound views.
		/// </summary>
		public void LoadFromDTO(UserEulaHistoryDTO userEulaHistoryDto)
		{
			UserId = userEulaHistoryDto.UserID;
			UserName = userEulaHistoryDto.UserName;
			ClientDeviceId = userEulaHistoryDto.ClientDeviceID;
			ClientDeviceDescription = userEulaHistoryDto.ClientDeviceDescription;
			EulaVersion = userEulaHistoryDto.EulaVersion;
			AcceptedDate = CRDateTimeHelper.UtcTicksToLocalDateTime(userEulaHistoryDto.AcceptedDateUtcTicks);
			CompanyName = userEulaHistoryDto.CompanyName;
			CompanyType = userEulaHistoryDto.CompanyType;
			UserRoleAtCompany = userEulaHistoryDto.UserRoleAtCompany;
		}
		public Guid UserId { get; private set; }

		public string UserName { get; private set; }

		public string CompanyName { get; private set; }

		public string CompanyType { get; private set; }


		public Guid ClientDeviceId { get; private set; }

		public string ClientDeviceDescription { get; private set; }
		public string EulaVersion { get; private set; }

		public DateTime AcceptedDate { get; private set; }

		public string UserRoleAtCompany { get; private set; }




	}
}
