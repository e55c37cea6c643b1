using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Models;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
   /// <summary>
   /// Request class to get a specific Eula given its version
   /// </summary>
   public class GetEulaByVersionRequestDTO
   {
      /// <summary>
      /// EulaVersion has no initializer, so it stays null unless set.
      /// </summary>
      public GetEulaByVersionRequestDTO()
      {
      }
      /// <summary>
      /// The version of the eula requested
      /// </summary>
      public string EulaVersion { get; set; }
   }

   /// <summary>
   /// returned with the eula requested
   /// </summary>
   public class GetEulaResultDTO
   {
      /// <summary>
      /// Null when no agreement matches the version, separate from a null result for a failed
      /// request.
      /// </summary>
      public Eula? Eula { get; set; }
   }

   /// <summary>
   /// Extension class for the ServerConnection object
   /// Which handles the outgoing request and incoming response
   /// </summary>
   public static class GetEulaByVersionRequest
   {
      /// <summary>
      /// Just a simple request to find a eula
      /// </summary>
      /// <param name="serverConnection"></param>
      /// <param name="eulaVersion"></param>
      /// <returns></returns>
      public async static Task<GetEulaResultDTO> GetEulaByVersion(
              this MELLAREXServerConnection serverConnection,
              string eulaVersion)
      {

         // The version string is matched by the server; no trimming or case change happens here.
         GetEulaByVersionRequestDTO data = new GetEulaByVersionRequestDTO()
         {
            EulaVersion = eulaVersion,
         };

         var result = await serverConnection.SimpleServerRequest<GetEulaByVersionRequestDTO,
                                                             GetEulaResultDTO>(data).ConfigureAwait(false);

         // Null means the request failed, not that the version was missing.
         return !result.Success ? null : result.Result;
      }
   }
}
