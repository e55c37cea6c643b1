/*
 * Makes the app's authenticated calls to the server's SRAuthenticatedSimple endpoints, and also
 * downloads map tiles and logs out. Most calls get a bearer token from the login token provider
 * and build a URL from the base's ApiURL, device ID and URL-encoded client version. The C# type
 * name of the request is sent as the requesttype query value. JSON requests go through
 * CRHttpWrapper, while the file downloads, byte downloads and map tiles use their own HttpClient.
 * In the looping calls, a status meaning the token is invalid removes that token from the provider
 * and allows one more attempt. Inside their try blocks, failures come back as false, empty
 * strings, null or an unsuccessful result.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Http;
using CropRecordsPCL.FileDownloads;
using CropRecordsClientDB.Http;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.ServerConnection.Logout;
using Newtonsoft.Json;
using System.Web;

namespace CropRecordsPCL.ServerConnection
{
	/// <summary>
	/// Builds on SRServerConnectionBase, which supplies the device user, API URL and version used
	/// to build request URLs.
	/// </summary>
	public class SRServerConnection2 : SRServerConnectionBase, MELLAREXServerConnection
	{
		private ILogger<SRServerConnection2>? _logger;
		/// <summary>
		/// Holds the same IClientDeviceUser that is passed to the base. DownloadMapTile and Logout
		/// read this field, while the other calls read the base's ClientDeviceUser property.
		/// </summary>
		private IClientDeviceUser _clientDeviceUser;
		private CRHttpWrapper _httpWrapper;
		private IParentWindowLocator _parentWindowLocator;
		/// <summary>
		/// Supplies bearer tokens, is told to drop tokens the server rejects, and performs the
		/// local logout.
		/// </summary>
		private ILoginTokenProvider _loginTokenProvider;

		public SRServerConnection2(ILogger<SRServerConnection2>? logger,
			IClientDeviceUser clientDeviceUser,
			CRHttpWrapper crHttpWrapper,
			string apiUrl,
			string clientDeviceVersion,
			IParentWindowLocator parentWindowLocator,
			ILoginTokenProvider loginTokenProvider) : base(clientDeviceUser, apiUrl, clientDeviceVersion)
		{
			this._logger = logger;
			this._clientDeviceUser = clientDeviceUser;
			this._httpWrapper = crHttpWrapper;
			this._parentWindowLocator = parentWindowLocator;
			this._loginTokenProvider = loginTokenProvider;
		}

		/// <summary>
		/// Posts the JSON of any request object and decodes the reply as ResultType. Success is the
		/// negation of the wrapper's Errors flag, and DiagnosticTimingData holds token and post
		/// timings. Exceptions are logged and turned into Success = false, with the exception text
		/// as ErrorMessage.
		/// </summary>
		public async Task<SRServerRequestResult<ResultType>> SimpleServerRequest<RequestType,  ResultType>(RequestType request, CancellationToken cancellationToken = default)
		{
			var clientDeviceUser = this.ClientDeviceUser;
			var urlEncodedClientDeviceVersion = WebUtility.UrlEncode(this.ClientDeviceVersion);
			var requestTypeName = typeof(RequestType).Name;
			// Only this URL carries contactid; the download URLs send just the device ID, the
			// version and the request type.
			var requestUri = $"{this.ApiURL}/SRAuthenticatedSimple/SRSimpleRequest?" +
							 $"clientdeviceid={clientDeviceUser.ClientDeviceID}" +
							 $"&contactid={clientDeviceUser.ContactID}" +
							 $"&clientdeviceversion={urlEncodedClientDeviceVersion}" +
							 $"&requesttype={requestTypeName}";
			try
			{
				var tokenRetrievalStopwatch = Stopwatch.StartNew();
				PostRequestResult result = null;
				var diagnosticTimingData = new List<SRServerRequestResultTiming>();
				var done = false;
				// Allows one retry: the loop runs at most twice, and the second pass happens only
				// when the first reply's status means the token was invalid.
				var numRetries = 1;

				while (!done)
				{
					var getTokenArgs = new GetTokenArgs
					{
						UserName = clientDeviceUser.UserName,
						UserID = clientDeviceUser.UserID,
						ParentWindowLocator = this._parentWindowLocator,
						CancellationToken = cancellationToken,
						ClientDeviceUser = clientDeviceUser,
						ForceRelogin = false,
						Mode = GetTokenArgsMode.RequestTokenAndAutomaticallySendOTP
					};
					var token = await this._loginTokenProvider.GetToken(getTokenArgs).ConfigureAwait(false);
					tokenRetrievalStopwatch.Stop();
					var postRequestAsyncStopWatch = Stopwatch.StartNew();
					result = await this._httpWrapper.PostRequestAsync<ResultType>(requestUri, JsonConvert.SerializeObject(request), false, true, false, cancellationToken, token).ConfigureAwait(false);
					postRequestAsyncStopWatch.Stop();
					// Two timing entries are appended per attempt, so a retried call returns four.
					diagnosticTimingData.Add(new SRServerRequestResultTiming()
					{
						Description = "TokenRetrievalTime",
						ElapsedMilliseconds = tokenRetrievalStopwatch.ElapsedMilliseconds
					});
					diagnosticTimingData.Add(new SRServerRequestResultTiming()
					{
						Description = "PostRequestAsyncTime",
						ElapsedMilliseconds = postRequestAsyncStopWatch.ElapsedMilliseconds
					});
					// The rejected token is removed from the provider before the next pass asks it
					// for a token again. Once the retry is used up, the rejected reply falls
					// through and becomes the returned result.
					if (HttpStatusCodeHelper.StatusCodeMeansTokenIsInvalid(result.HttpStatusCode))
					{
						await this._loginTokenProvider.RemoveInvalidTokenAsync(token);
						if (numRetries > 0)
						{
							numRetries--;
							continue; // don't setting the done to true
						}
					}
					// the following code will only be reached IF a retry is not called for
					done = true;
				}
				// After the loop, result holds the last PostRequestAsync return value, so this
				// branch is taken only if that call returned null.
				if (result == null)
				{
					return new SRServerRequestResult<ResultType>()
					{
						Success = false,
						ErrorMessage = "PostRequestResult result == null"
					};
				}
				// The wrapper's untyped Result is cast to ResultType. A value of another type
				// throws here, and the catch below handles it.
				var converted_result = (ResultType?)result?.Result;

				
				return new SRServerRequestResult<ResultType>()
				{
					Success = !result.Errors,
					ErrorMessage = result.ErrorMessage,
					Result = converted_result,
					DiagnosticTimingData = diagnosticTimingData
				};

			}
			catch (Exception ex)
			{
				this._logger?.LogError($"SRServerRequest-GetResult Error:{ex}");
				return new SRServerRequestResult<ResultType>()
				{
					Success = false,
					ErrorMessage = ex.ToString()
				};
			}
		}

		/// <summary>
		/// Posts the request and returns the response body as a string decoded with
		/// Encoding.Unicode (UTF-16). It returns an empty string on a failed status, after a second
		/// token rejection, or when an exception is caught.
		/// </summary>
		public async Task<string> SimpleServerDownloadBytesRequest<TRequestType>(TRequestType request, CancellationToken cancellationToken, CRFileDownloadProcessor? processor = null)
		{
			var clientDeviceUser = this.ClientDeviceUser;
			var urlEncodedClientDeviceVersion = WebUtility.UrlEncode(this.ClientDeviceVersion);
			var requestTypeName = typeof(TRequestType).Name;
			var requestUri = $"{this.ApiURL}/SRAuthenticatedSimple/SRSimpleDownloadFileRequest?" +
							 $"clientdeviceid={clientDeviceUser.ClientDeviceID}" +
							 $"&clientdeviceversion={urlEncodedClientDeviceVersion}" +
							 $"&requesttype={requestTypeName}";
			try
			{
				var retval = "";
				using (var httpClient = new System.Net.Http.HttpClient())
				{
					// The request is serialized twice, so the body is a JSON string literal whose
					// contents are the request's JSON, not a JSON object.
					var jsonContent = JsonConvert.SerializeObject(JsonConvert.SerializeObject(request));


					var done = false;
					var numRetries = 1;
					while (!done)
					{
						var getTokenArgs = new GetTokenArgs
						{
							UserName = clientDeviceUser.UserName,
							UserID = clientDeviceUser.UserID,
							ParentWindowLocator = this._parentWindowLocator,
							CancellationToken = cancellationToken,
							ClientDeviceUser = clientDeviceUser,
							ForceRelogin = false,
							Mode = GetTokenArgsMode.RequestTokenAndAutomaticallySendOTP
						};
						var token = await this._loginTokenProvider.GetToken(getTokenArgs).ConfigureAwait(false);

						using (var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, requestUri))
						{
							httpRequestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
							httpRequestMessage.Content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

							var response = await httpClient.SendAsync(httpRequestMessage).ConfigureAwait(false);

							if (response.IsSuccessStatusCode)
							{
								var contentBytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
								retval = Encoding.Unicode.GetString(contentBytes);
								// Leaves the retry loop at once, with the decoded body in retval.
								break;
							}

							// A rejected token is removed, and while the single retry remains the
							// loop fetches a new token. Otherwise done is set and retval stays
							// empty.
							if (HttpStatusCodeHelper.StatusCodeMeansTokenIsInvalid(response.StatusCode))
							{
								await this._loginTokenProvider.RemoveInvalidTokenAsync(token);
								if (numRetries > 0)
								{
									numRetries--;
									continue; // don't setting the done to true
								}
							}
						}
						// the following code will only be reached IF a retry is not called for
						done = true;
					}
				}

				return retval;
			}
			catch (Exception ex)
			{
				this._logger?.LogError($"SRServerDownloadFileRequest-GetResult Error:{ex}");
				return "";
			}
		}

		

		/// <summary>
		/// Downloads into request.DestinationFilePath and returns true once the body has been
		/// copied there. It returns false on a non-success status, after a second token rejection,
		/// or when an exception is caught.
		/// </summary>
		public async Task<bool> SimpleServerDownloadFileRequest<TRequestType>(TRequestType request, CancellationToken cancellationToken = default, CRFileDownloadProcessor? processor = null) where TRequestType : SRServerDownloadFileRequestBaseDTO
		{
			var clientDeviceUser = this.ClientDeviceUser;
			var urlEncodedClientDeviceVersion = WebUtility.UrlEncode(this.ClientDeviceVersion);

			// Overwrites the caller's DestinationFileName with the URL-encoded file name, without
			// its extension. For example, a path ending in field map.pdf gives field map, which is
			// sent as field+map.
			request.DestinationFileName = WebUtility.UrlEncode(Path.GetFileNameWithoutExtension(request.DestinationFilePath));
						  
			var requestTypeName = typeof(TRequestType).Name;
			var requestUri = $"{this.ApiURL}/SRAuthenticatedSimple/SRSimpleDownloadFileRequest?" +
							 $"clientdeviceid={clientDeviceUser.ClientDeviceID}" +
							 $"&clientdeviceversion={urlEncodedClientDeviceVersion}" +
							 $"&requesttype={requestTypeName}";

			

			try
			{
				using (var httpClient = new System.Net.Http.HttpClient())
				{
					// Serialized once, after DestinationFileName has been set, so the server
					// receives the encoded name.
					var jsonContent = JsonConvert.SerializeObject(request);


					var done = false;
					var numRetries = 1;
					while (!done)
					{
						var getTokenArgs = new GetTokenArgs
						{
							UserName = clientDeviceUser.UserName,
							UserID = clientDeviceUser.UserID,
							ParentWindowLocator = this._parentWindowLocator,
							CancellationToken = cancellationToken,
							ClientDeviceUser = clientDeviceUser,
							ForceRelogin = false,
							Mode = GetTokenArgsMode.RequestTokenAndAutomaticallySendOTP
						};
						var token = await this._loginTokenProvider.GetToken(getTokenArgs).ConfigureAwait(false);

						using (var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, requestUri))
						{
							httpRequestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
							httpRequestMessage.Content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

							var response = await httpClient.SendAsync(httpRequestMessage).ConfigureAwait(false);

							if (response.IsSuccessStatusCode)
							{
								// FileMode.Create replaces any existing file at the path, and
								// FileShare.None keeps other handles off it until the copy ends.
								using (var fileStream = new FileStream(request.DestinationFilePath,
									FileMode.Create,
									FileAccess.Write,
									FileShare.None))
								{
									await response.Content.CopyToAsync(fileStream).ConfigureAwait(false);
									Console.WriteLine("File downloaded to: " + request.DestinationFilePath);
									return true;
								}
							}


							if (HttpStatusCodeHelper.StatusCodeMeansTokenIsInvalid(response.StatusCode))
							{
								await this._loginTokenProvider.RemoveInvalidTokenAsync(token);
								if (numRetries > 0)
								{
									numRetries--;
									continue; // don't setting the done to true
								}
							}
							// Unlike the bytes request, any failed status other than a retried
							// token rejection returns false straight away.
							return false;
						}
						
					}
					return false;
				}
			}
			catch (Exception ex)
			{
				this._logger?.LogError($"SRServerDownloadFileRequest-GetResult Error:{ex}");
				return false;
			}
		}

		/// <summary>
		/// Gets one token up front, hands the URL, destination, processor, request and token to a
		/// new CRHttpFileDownload2, and returns what StartDownload returns. There is no token retry
		/// here. GetToken runs before the try block, so its exceptions reach the caller; only
		/// exceptions inside the try become a logged null.
		/// </summary>
		public async Task<CRFileDownloadStatus?> SimpleServerDownloadFileWithStatusRequest<TRequestType>(TRequestType request, CRFileDownloadProcessor processor, CancellationToken cancellationToken = default) where TRequestType : SRServerDownloadFileRequestBaseDTO
		{
			var clientDeviceUser = this.ClientDeviceUser;
			var getTokenArgs = new GetTokenArgs
			{
				UserName = clientDeviceUser.UserName,
				UserID = clientDeviceUser.UserID,
				ParentWindowLocator = this._parentWindowLocator,
				CancellationToken = cancellationToken,
				ClientDeviceUser = clientDeviceUser,
				ForceRelogin = false,
				Mode = GetTokenArgsMode.RequestTokenAndAutomaticallySendOTP
			};
			var token = await this._loginTokenProvider.GetToken(getTokenArgs).ConfigureAwait(false);
			var urlEncodedClientDeviceVersion = WebUtility.UrlEncode(this.ClientDeviceVersion);
			var requestTypeName = typeof(TRequestType).Name;
			var requestUri = $"{this.ApiURL}/SRAuthenticatedSimple/SRSimpleDownloadFileRequest?" +
							 $"clientdeviceid={clientDeviceUser.ClientDeviceID}" +
							 $"&clientdeviceversion={urlEncodedClientDeviceVersion}" +
							 $"&requesttype={requestTypeName}";
		   
			try
			{
				var crHttpFileDownload = new CRHttpFileDownload2();
				return crHttpFileDownload.StartDownload(requestUri, request.DestinationFilePath, processor, request, token);
					
			}
			catch (Exception ex)
			{
				this._logger?.LogError($"SRServerDownloadFileRequest-GetResult Error:{ex}");
				return null;
			}
		}

		/// <summary>
		/// Posts a LogoutEverywhereRequest carrying the user ID as a string. It returns true only
		/// when the reply's Result converts to the exact lowercase string true. Token retrieval
		/// happens outside the try block.
		/// </summary>
		public async Task<bool> LogOutEverywhere(CancellationToken cancellationToken)
		{
			var clientDeviceUser = this.ClientDeviceUser;
			var getTokenArgs = new GetTokenArgs
			{
				UserName = clientDeviceUser.UserName,
				UserID = clientDeviceUser.UserID,
				ParentWindowLocator = this._parentWindowLocator,
				CancellationToken = cancellationToken,
				ClientDeviceUser = clientDeviceUser,
				ForceRelogin = false,
				Mode = GetTokenArgsMode.RequestTokenAndAutomaticallySendOTP
			};
			var token = await this._loginTokenProvider.GetToken(getTokenArgs).ConfigureAwait(false);
			var requestUri = $"{this.ApiURL}/SRAuthenticatedSimple/LogoutEverywhere";
			try
			{
				var request = new LogoutEverywhereRequest()
				{
					UserId = clientDeviceUser.UserID.ToString()
				};
				var result = await _httpWrapper.PostRequestAsync<bool>(requestUri, request, false, false, true, cancellationToken, token).ConfigureAwait(false);

				return result.Result.ToString() == "true";
			}
			catch (Exception ex)
			{
				this._logger?.LogError($"SRServerDownloadFileRequest-GetResult Error:{ex}");
				return false;
			}
		}

		/// <summary>
		/// Fetches one map tile by x, y and z from the AzureTiles endpoint and writes it to
		/// destinationFilePath, returning true on success. The 0/0/0 tile is refused without making
		/// a request. Exceptions are written to the console rather than the logger, and the method
		/// returns false.
		/// </summary>
		public async Task<bool> DownloadMapTile(string mapType, int x, int y, int z, string destinationFilePath, CancellationToken cancellationToken)
		{
			if (x == 0 && y == 0 && z == 0)
			{
				return false;
			}
			// HttpUtility encodes a space as a plus sign, so a mapType of road map goes out as
			// road+map.
			var urlEncodedMaptype = HttpUtility.UrlEncode(mapType);
			var requestUri = $"{this.ApiURL}/AzureTiles/GetTile?x={x}&y={y}&z={z}&mapType={urlEncodedMaptype}";
			using (var httpClient = new System.Net.Http.HttpClient())
			{
				try
				{
					var done = false;
					var numRetries = 1;
					while (!done)
					{
						var getTokenArgs = new GetTokenArgs
						{
							UserName = this._clientDeviceUser.UserName,
							UserID = this._clientDeviceUser.UserID,
							ParentWindowLocator = this._parentWindowLocator,
							CancellationToken = cancellationToken,
							ClientDeviceUser = this._clientDeviceUser,
							ForceRelogin = false,
							Mode = GetTokenArgsMode.RequestTokenAndAutomaticallySendOTP
						};
						var token = await this._loginTokenProvider.GetToken(getTokenArgs).ConfigureAwait(false);
						using (var httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, requestUri))
						{
							httpRequestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
							using (var response = await httpClient.SendAsync(httpRequestMessage))
							{
								if (response.IsSuccessStatusCode)
								{
									using (var stream = await response.Content.ReadAsStreamAsync())
									using (var fileStream = new FileStream(destinationFilePath,
											   FileMode.Create,
											   FileAccess.Write,
											   FileShare.None))
									{
										await stream.CopyToAsync(fileStream);
									}
									return true;
								}
								// A rejected token is removed and one new attempt is made. Any
								// other failed status returns false.
								if (HttpStatusCodeHelper.StatusCodeMeansTokenIsInvalid(response.StatusCode))
								{
                                    await this._loginTokenProvider.RemoveInvalidTokenAsync(token);
                                    if (numRetries > 0)
									{
										numRetries--;
										continue; // don't setting the done to true
									}
								}
								return false;
							}
						}
					   
					}
					return false;
				}
				catch (Exception ex)
				{
					Console.WriteLine("An error occurred: " + ex.Message);
					return false;
				}
			}
		}

		/// <summary>
		/// Ends the session through the token provider only and makes no request of its own; it
		/// always returns true.
		/// </summary>
		public async Task<bool> Logout(CancellationToken cancellationToken)
		{
			await this._loginTokenProvider.Logout(_clientDeviceUser.UserName, _clientDeviceUser.UserID);
			return true;
		}

		/// <summary>
		/// The server-side call runs before the local logout, and its bool result is ignored. True
		/// is returned whenever LogOutEverywhere completes.
		/// </summary>
		public async Task<bool> LogoutEverywhere(CancellationToken cancellationToken)
		{
			await LogOutEverywhere(cancellationToken);
			await Logout(cancellationToken);
			return true;
		}
	}
}
