using CropRecordsPCL.ServerConnection;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
   /// <summary>
   /// Extension class for the ServerConnection object
   /// Which handles the outgoing request and incoming response
   /// </summary>
   public static class AddNewUserEulaHistoryRequest
   {
      /// <summary>
      /// Records a user's acceptance of a eula
      /// </summary>
      /// <param name="serverConnection"></param>
      /// <param name="userId"></param>
      /// <param name="clientDeviceId"></param>
      /// <param name="contactID"></param>
      /// <param name="eulaVersion"></param>
      /// <param name="acceptedDateUtcTicks"></param>
      /// <returns></returns>
      public async static Task<UserEulaHistoryResultDto?> AddNewUserEulaHistory(
              this MELLAREXServerConnection serverConnection,
              Guid userId,
              Guid clientDeviceId,
              Guid contactID,
              string eulaVersion,
              long acceptedDateUtcTicks)
      {

         // The ticks value is sent unchanged, so the caller must supply a UTC time.
         AddNewUserEulaHistoryRequestDTO data = new AddNewUserEulaHistoryRequestDTO()
         {
            UserID = userId,
            ClientDeviceID = clientDeviceId,
            EulaVersion = eulaVersion,
            AcceptedDateUtcTicks = acceptedDateUtcTicks,
            ContactID = contactID
         };

         var result = await serverConnection.SimpleServerRequest<AddNewUserEulaHistoryRequestDTO,
                                                             UserEulaHistoryResultDto>(data).ConfigureAwait(false);


         // Null means the request failed.
         return !result.Success ? null : result.Result;


      }
   }
}
