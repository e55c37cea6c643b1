/*
 * Asks the server for the deletion status of users, sending a request DTO with no fields.
 * GetDeletionStatus_ForUsers returns the result DTO when the transport reports success and null
 * otherwise; the Users list starts empty, so a freshly constructed result can be enumerated
 * without a null check.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using System.Collections.Generic;

using NodaTime;
using SkiaSharp;

using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;


namespace CropRecordsPCL.ServerConnection 
{
	public class GetDeletionStatusforUsers_RequestDTO  
	{
		public GetDeletionStatusforUsers_RequestDTO ()
		{
		}
	}

	public class GetDeletionStatusforUsers_ResultDTO
	{
		public List<UserDeletionApproval_DataObj> Users { get; set; } = new List<UserDeletionApproval_DataObj>();

	}

	public static class GetDeletionStatusforUsers
    {
		public static async Task<GetDeletionStatusforUsers_ResultDTO> GetDeletionStatus_ForUsers(
            this MELLAREXServerConnection serverConnection
        ) {
			var requestDTO = new GetDeletionStatusforUsers_RequestDTO();

			var response = await serverConnection.SimpleServerRequest<
					GetDeletionStatusforUsers_RequestDTO,
					GetDeletionStatusforUsers_ResultDTO
				>(requestDTO).ConfigureAwait(false);

			if (!response.Success)
				return null;

			return response.Result;

		}
	}	
}
