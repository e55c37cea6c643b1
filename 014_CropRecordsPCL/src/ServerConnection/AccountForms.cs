/*
 * Gives MELLAREXServerConnection extension methods for company account actions: affiliates,
 * identifier codes, farm permissions, administrators, user accounts, exports and A and L lab
 * imports and settings. Each method follows the same pattern. It copies its arguments into a
 * request DTO, awaits SimpleServerRequest with that request and result type, and returns the
 * server's result DTO. If the request envelope reports failure, most methods return null and one
 * returns an error DTO. No state is shared between the calls, and they can be made in any order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    #region AddCompanyAffiliate
    public static class AddCompanyAffiliateRequest
    {
        /// <summary>
        /// Sends only the identifier code. On success the returned DTO's CompanyName holds the name
        /// the server reports for that code. Callers must null-check the result before reading
        /// Errors or CompanyName, because a failed request yields null instead of a DTO.
        /// </summary>
        public static async Task<AddCompanyAffiliateResultDTO> AddCompanyAffiliate(this MELLAREXServerConnection serverConnection, string identifierCode)
        {
            var request = new AddCompanyAffiliateRequestDTO
            {
                IdentifierCode = identifierCode
            };
            // ConfigureAwait(false) lets the continuation run on any thread pool thread instead of
            // the caller's synchronization context. Nothing after the await touches UI state, so
            // no context is needed.
            var result = await serverConnection.SimpleServerRequest<AddCompanyAffiliateRequestDTO, AddCompanyAffiliateResultDTO>(request).ConfigureAwait(false);

            // A failed envelope is turned into null, and the failure details carried by the
            // envelope are dropped here. A successful envelope can still carry a result whose
            // Errors flag is set, so callers check both.
            if (!result.Success)
                return null;

            return result.Result;
        }
    }

    public class AddCompanyAffiliateRequestDTO
    {
        public string IdentifierCode { get; set; } = String.Empty;
    }

    /// <summary>
    /// Errors and Success are separate flags filled in by the server. Only the fields the server
    /// sets change from their defaults of false and empty.
    /// </summary>
    public class AddCompanyAffiliateResultDTO
    {
        public bool Errors { get; set; }
        public string CompanyName { get; set; } = String.Empty;
        public bool Success { get; set; }
    }
    #endregion

    #region AddCompanyFarmPermission
    public static class AddCompanyFarmPermissionRequest
    {
        /// <summary>
        /// The eleven role flags are positional bools of the same type, so swapping two arguments
        /// still compiles. The order here must match the assignments below. Active and IsOwner are
        /// not parameters: every request built here is active and not an owner.
        /// </summary>
        public static async Task<AddCompanyFarmPermissionResultDTO> AddCompanyFarmPermission(this MELLAREXServerConnection serverConnection, Guid farmID, Guid companyID, bool isConsultant, bool isFarmer, bool isSprayOperator, bool isHarvester, bool isVariableRateOperator, bool wholeFarmPermission, bool isSeederOperator, bool isSoilTestOperator, bool isFieldOperator, bool isFertilizerOperator, bool isFieldScoutingOperator)
        {
            // Active is always true and IsOwner always false, whatever the caller passes. A
            // permission cannot be added as inactive or as owner through this method.
            var request = new AddCompanyFarmPermissionRequestDTO
            {
                FarmID = farmID,
                CompanyID = companyID,
                IsConsultant = isConsultant,
                IsFarmer = isFarmer,
                IsSprayOperator = isSprayOperator,
                IsHarvester = isHarvester,
                IsVariableRateOperator = isVariableRateOperator,
                WholeFarmPermission = wholeFarmPermission,
                Active = true,
                IsSeederOperator = isSeederOperator,
                IsSoilTestOperator = isSoilTestOperator,
                IsFieldOperator = isFieldOperator,
                IsFertilizerOperator = isFertilizerOperator,
                IsFieldScoutingOperator = isFieldScoutingOperator,
                IsOwner = false
            };
            var result = await serverConnection.SimpleServerRequest<AddCompanyFarmPermissionRequestDTO, AddCompanyFarmPermissionResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }

    /// <summary>
    /// This DTO has the same shape and field names as EditCompanyFarmPermissionRequestDTO. A field
    /// added to one is not added to the other, so keep both in step.
    /// </summary>
    public class AddCompanyFarmPermissionRequestDTO
    {
        public Guid FarmID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;
        public bool IsConsultant { get; set; }
        public bool IsFarmer { get; set; }
        public bool IsSprayOperator { get; set; }
        public bool IsHarvester { get; set; }
        public bool IsVariableRateOperator { get; set; }
        public bool WholeFarmPermission { get; set; }
        public bool Active { get; set; }
        public bool IsSeederOperator { get; set; }
        public bool IsSoilTestOperator { get; set; }
        public bool IsFieldOperator { get; set; }
        public bool IsFertilizerOperator { get; set; }
        public bool IsFieldScoutingOperator { get; set; }
        public bool IsOwner { get; set; }
    }

    public class AddCompanyFarmPermissionResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
    }
    #endregion

    #region Add Company Identifier
    public static class AddCompanyIdentifierRequest
    {
        /// <summary>
        /// Sends the identifier code only; no company ID is passed. The result exposes just Errors
        /// and Success, and a failed request returns null.
        /// </summary>
        public static async Task<AddCompanyIdentifierResultDTO> AddCompanyIdentifier(this MELLAREXServerConnection serverConnection, string identifierCode)
        {
            var request = new AddCompanyIdentifierRequestDTO
            {
                IdentifierCode = identifierCode
            };
            var result = await serverConnection.SimpleServerRequest<AddCompanyIdentifierRequestDTO, AddCompanyIdentifierResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }

    public class AddCompanyIdentifierRequestDTO
    {
        public string IdentifierCode { get; set; } = String.Empty;
    }

    public class AddCompanyIdentifierResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
    }
    #endregion

    #region AdminSetCompanyAdministrator

    public static class AdminSetCompanyAdministratorRequest
    {
        /// <summary>
        /// Carries the contact's ID and the administrator flag that the caller wants set for that
        /// contact.
        /// </summary>
        public static async Task<AdminSetCompanyAdministratorResultDTO> AdminSetCompanyAdministrator(this MELLAREXServerConnection serverConnection, Guid contactID, bool isCompanyAdministrator)
        {
            var request = new AdminSetCompanyAdministratorRequestDTO
            {
                ContactID = contactID,
                IsCompanyAdministrator = isCompanyAdministrator
            };
            var result = await serverConnection.SimpleServerRequest<AdminSetCompanyAdministratorRequestDTO, AdminSetCompanyAdministratorResultDTO>(request).ConfigureAwait(false);

            // This is the only method in the file that returns an object on failure: a new DTO
            // with Errors true and Success left false. Callers can read Errors without a null
            // check, unlike the other methods here.
            if (!result.Success)
                return new AdminSetCompanyAdministratorResultDTO() { Errors = true };

            return result.Result;
        }
    }

    public class AdminSetCompanyAdministratorRequestDTO
    {
        public Guid ContactID { get; set; } = Guid.Empty;
        public bool IsCompanyAdministrator { get; set; }
    }

    public class AdminSetCompanyAdministratorResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
    }
    #endregion

    #region CreateCompanyEldafenExport
    public static class CreateCompanyEldafenExportRequest
    {
        /// <summary>
        /// Sends only the company ID. The result carries the Errors and Success flags and no export
        /// data, and a failed request returns null.
        /// </summary>
        public static async Task<CreateCompanyEldafenExportResultDTO> CreateCompanyEldafenExport(this MELLAREXServerConnection serverConnection, Guid companyID)
        {
            var request = new CreateCompanyEldafenExportRequestDTO
            {
                CompanyID = companyID
            };
            var result = await serverConnection.SimpleServerRequest<CreateCompanyEldafenExportRequestDTO, CreateCompanyEldafenExportResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }

    public class CreateCompanyEldafenExportRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
    }

    public class CreateCompanyEldafenExportResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
    }
    #endregion

    #region CreateCompanyUserAccount2
    public static class CreateCompanyUserAccount2Request
    {
        /// <summary>
        /// Unlike CreateCompanyUserAccount, this sends no password, password hash, contact details,
        /// auto-email or directory flags. Only company, email, names, time zone and a derived user
        /// type go to the server.
        /// </summary>
        public static async Task<CreateCompanyUserAccount2ResultDTO> CreateCompanyUserAccount2(
            this MELLAREXServerConnection serverConnection,
            Guid companyID,
            string newUserEmail,
            bool isConsultant,
            bool isFarmer,
            string firstName,
            string lastName,
            string timeZoneID)
        {
            // User type is derived from the two flags, and Consultant takes priority. For example,
            // isConsultant=true with isFarmer=true gives "Consultant", isConsultant=false with
            // isFarmer=true gives "Farmer", and both false gives "Operator".
            string userType = "Operator";

            if (isConsultant)
                userType = "Consultant";
            else if (isFarmer)
                userType = "Farmer";

            // TimeZone is always assigned from timeZoneID, so the DTO's "Saskatchewan" default
            // never applies here. A null timeZoneID is sent as null.
            var request = new CreateCompanyUserAccount2RequestDTO
            {
                CompanyID = companyID,
                Email = newUserEmail,
                FirstName = firstName,
                LastName = lastName,
                TimeZone = timeZoneID,
                UserType = userType
            };
            var result = await serverConnection.SimpleServerRequest<CreateCompanyUserAccount2RequestDTO, CreateCompanyUserAccount2ResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }

    public class CreateCompanyUserAccount2RequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
        public string Email { get; set; } = String.Empty;
        public string UserType { get; set; } = String.Empty;
        public string FirstName { get; set; } = String.Empty;
        public string LastName { get; set; } = String.Empty;
        /// <summary>
        /// The "Saskatchewan" default only holds for a DTO whose TimeZone is never assigned. Both
        /// account-creation methods in this file overwrite it.
        /// </summary>
        public string TimeZone { get; set; } = "Saskatchewan";
    }

    /// <summary>
    /// The server reports separate failure reasons through UserAlreadyExists, InvalidUserName,
    /// NotAuthorized and MissingData, alongside Errors and ErrorMessage. Email carries the address
    /// the server reports back.
    /// </summary>
    public class CreateCompanyUserAccount2ResultDTO
    {
        public bool Success { get; set; }

        public bool UserAlreadyExists { get; set; }
        public bool InvalidUserName { get; set; }
        public bool NotAuthorized { get; set; }
        public bool MissingData { get; set; }

        public bool Errors { get; set; }

        public string Email { get; set; } = String.Empty;
        public string ErrorMessage { get; set; } = String.Empty;
    }
    #endregion

    #region CreateCompanyUserAccount

    public static class CreateCompanyUserAccountRequest
    {
        /// <summary>
        /// Builds the fuller account request, which carries both the plain password and a password
        /// hash from the caller. User type is derived the same way as in CreateCompanyUserAccount2,
        /// with Consultant over Farmer over Operator.
        /// </summary>
        public static async Task<CreateCompanyUserAccountResultDTO> CreateCompanyUserAccount(this MELLAREXServerConnection serverConnection, Guid companyID, string newUserEmail, string newUserPassword, string newUserPasswordHash, bool isConsultant, bool isFarmer, string firstName, string lastName, bool autoEmail, string timeZoneID, bool showInDirectory)
        {
            string userType = "Operator";

            if (isConsultant)
                userType = "Consultant";
            else if (isFarmer)
                userType = "Farmer";

            // Address, phone, fax, city, province, postal code and Email2 are sent as empty
            // strings. The new user's email fills both UserName and Email1, so the login name is
            // always the email address.
            var request = new CreateCompanyUserAccountRequestDTO
            {
                CompanyID = companyID,
                AddressLine1 = "",
                AddressLine2 = "",
                BusinessPhone = "",
                Cellular = "",
                City = "",
                Email1 = newUserEmail,
                Email2 = "",
                Fax = "",
                FirstName = firstName,
                HomePhone = "",
                LastName = lastName,
                Password = newUserPassword,
                PasswordHash = newUserPasswordHash,
                PostalCode = "",
                Province = "",
                UserName = newUserEmail,
                ShowInDirectory = showInDirectory,
                UserType = userType,
                AutoEmail = autoEmail,
                TimeZone = timeZoneID
            };
            var result = await serverConnection.SimpleServerRequest<CreateCompanyUserAccountRequestDTO, CreateCompanyUserAccountResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }

    /// <summary>
    /// Field defaults matter only for DTOs built elsewhere, because the builder above assigns every
    /// field. TimeZone is the only field that does not default to empty or false.
    /// </summary>
    public class CreateCompanyUserAccountRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
        public string UserName { get; set; } = String.Empty;
        public string Password { get; set; } = String.Empty;
        public string PasswordHash { get; set; } = String.Empty;
        public string UserType { get; set; } = String.Empty;
        public string FirstName { get; set; } = String.Empty;
        public string LastName { get; set; } = String.Empty;
        public string AddressLine1 { get; set; } = String.Empty;
        public string AddressLine2 { get; set; } = String.Empty;
        public string City { get; set; } = String.Empty;
        public string Province { get; set; } = String.Empty;
        public string PostalCode { get; set; } = String.Empty;
        public string Email1 { get; set; } = String.Empty;
        public string Email2 { get; set; } = String.Empty;
        public string HomePhone { get; set; } = String.Empty;
        public string BusinessPhone { get; set; } = String.Empty;
        public string Cellular { get; set; } = String.Empty;
        public string Fax { get; set; } = String.Empty;
        public bool AutoEmail { get; set; }
        public string TimeZone { get; set; } = "Saskatchewan";
        public bool ShowInDirectory { get; set; }
    }

    /// <summary>
    /// Has the same failure flags as the CreateCompanyUserAccount2 result, but reports UserName
    /// where that type reports Email.
    /// </summary>
    public class CreateCompanyUserAccountResultDTO
    {
        public string UserName { get; set; } = String.Empty;
        public string ErrorMessage { get; set; } = String.Empty;

        public bool Success { get; set; }

        public bool UserAlreadyExists { get; set; }
        public bool InvalidUserName { get; set; }
        public bool NotAuthorized { get; set; }
        public bool MissingData { get; set; }

        public bool Errors { get; set; }
    }
    #endregion

    #region DeleteCompanyAffiliate
    public static class DeleteCompanyAffiliateRequest
    {
        /// <summary>
        /// Removes an affiliate by company ID, whereas AddCompanyAffiliate adds one by identifier
        /// code. Returns null when the request fails.
        /// </summary>
        public static async Task<DeleteCompanyAffiliateResultDTO> DeleteCompanyAffiliate(this MELLAREXServerConnection serverConnection, Guid companyID)
        {
            var request = new DeleteCompanyAffiliateRequestDTO
            {
                CompanyID = companyID
            };
            var result = await serverConnection.SimpleServerRequest<DeleteCompanyAffiliateRequestDTO, DeleteCompanyAffiliateResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }

    public class DeleteCompanyAffiliateRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
    }

    public class DeleteCompanyAffiliateResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
    }
    #endregion

    #region DeleteCompanyIdentifier
    public static class DeleteCompanyIdentifierRequest
    {
        /// <summary>
        /// Removes by identifier code, matching AddCompanyIdentifier. Returns null when the request
        /// fails.
        /// </summary>
        public static async Task<DeleteCompanyIdentifierResultDTO> DeleteCompanyIdentifier(this MELLAREXServerConnection serverConnection, string identifierCode)
        {
            var request = new DeleteCompanyIdentifierRequestDTO
            {
                IdentifierCode = identifierCode
            };
            var result = await serverConnection.SimpleServerRequest<DeleteCompanyIdentifierRequestDTO, DeleteCompanyIdentifierResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }

    public class DeleteCompanyIdentifierRequestDTO
    {
        public string IdentifierCode { get; set; } = String.Empty;
    }

    public class DeleteCompanyIdentifierResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
    }
    #endregion

    #region EditCompanyFarmPermission
    public static class EditCompanyFarmPermissionRequest
    {
        /// <summary>
        /// Takes the same eleven flags, in the same order, as AddCompanyFarmPermission and builds
        /// an identically shaped DTO. Only the request type tells the server to edit rather than
        /// add.
        /// </summary>
        public static async Task<EditCompanyFarmPermissionResultDTO> EditCompanyFarmPermission(this MELLAREXServerConnection serverConnection,
            Guid farmID,
            Guid companyID,
            bool isConsultant,
            bool isFarmer,
            bool isSprayOperator,
            bool isHarvester,
            bool isVariableRateOperator,
            bool wholeFarmPermission,
            bool isSeederOperator,
            bool isSoilTestOperator,
            bool isFieldOperator,
            bool isFertilizerOperator,
            bool isFieldScoutingOperator)
        {
            // As in the add path, Active is forced to true and IsOwner to false. An edit sent
            // through this method also re-marks the permission active.
            var request = new EditCompanyFarmPermissionRequestDTO
            {
                FarmID = farmID,
                CompanyID = companyID,
                IsConsultant = isConsultant,
                IsFarmer = isFarmer,
                IsSprayOperator = isSprayOperator,
                IsHarvester = isHarvester,
                IsVariableRateOperator = isVariableRateOperator,
                WholeFarmPermission = wholeFarmPermission,
                Active = true,
                IsSeederOperator = isSeederOperator,
                IsSoilTestOperator = isSoilTestOperator,
                IsFieldOperator = isFieldOperator,
                IsFertilizerOperator = isFertilizerOperator,
                IsFieldScoutingOperator = isFieldScoutingOperator,
                IsOwner = false
            };
            var result = await serverConnection.SimpleServerRequest<EditCompanyFarmPermissionRequestDTO, EditCompanyFarmPermissionResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }

    public class EditCompanyFarmPermissionRequestDTO
    {
        public Guid FarmID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;
        public bool IsConsultant { get; set; }
        public bool IsFarmer { get; set; }
        public bool IsSprayOperator { get; set; }
        public bool IsHarvester { get; set; }
        public bool IsVariableRateOperator { get; set; }
        public bool WholeFarmPermission { get; set; }
        public bool Active { get; set; }
        public bool IsSeederOperator { get; set; }
        public bool IsSoilTestOperator { get; set; }
        public bool IsFieldOperator { get; set; }
        public bool IsFertilizerOperator { get; set; }
        public bool IsFieldScoutingOperator { get; set; }
        public bool IsOwner { get; set; }
    }

    public class EditCompanyFarmPermissionResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
    }
    #endregion

    #region Get Companies And Certifications
    public static class GetCompaniesAndCertificationsRequest
    {
        /// <summary>
        /// The caller passes a HashSet, so the IDs sent are already distinct. The server returns
        /// one certifications entry per company in CompaniesAndCertifications.
        /// </summary>
        public static async Task<GetCompaniesAndCertificationsResultDTO> GetCompaniesAndCertifications(this MELLAREXServerConnection serverConnection, HashSet<Guid> companyIDs)
        {
            var request = new GetCompaniesAndCertificationsRequestDTO();
            // The set is copied into the DTO's list in the set's enumeration order, which is not
            // defined. An empty set sends an empty list, and a null set throws
            // NullReferenceException at the foreach.
            foreach (var id in companyIDs)
            {
                request.CompanyOrFarmIDs.Add(id);
            }

            var result = await serverConnection.SimpleServerRequest<GetCompaniesAndCertificationsRequestDTO, GetCompaniesAndCertificationsResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }

    public class GetCompaniesAndCertificationsRequestDTO
    {
        /// <summary>
        /// The list is initialized, so the loop above can call Add without creating it first.
        /// </summary>
        public List<Guid> CompanyOrFarmIDs { get; set; } = new List<Guid>();
    }

    public class GetCompaniesAndCertificationsResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
        /// <summary>
        /// Initialized to an empty list, so a result built without data still enumerates safely.
        /// </summary>
        public List<ServerSync_GetCompanyCertificationsResult_V1> CompaniesAndCertifications { get; set; } = new List<ServerSync_GetCompanyCertificationsResult_V1>();
    }
    #endregion

    #region Get Companies And Default Map Builders
    public static class GetCompaniesAndDefaultMapBuildersRequest
    {
        /// <summary>
        /// Sends a single company ID. The result lists company and map-builder contact pairs, and a
        /// failed request returns null.
        /// </summary>
        public static async Task<GetCompaniesAndDefaultMapBuildersResultDTO> GetCompaniesAndDefaultMapBuilders(this MELLAREXServerConnection serverConnection, Guid companyID)
        {
            var request = new GetCompaniesAndDefaultMapBuildersRequestDTO
            {
                CompanyID = companyID
            };

            var result = await serverConnection.SimpleServerRequest<GetCompaniesAndDefaultMapBuildersRequestDTO, GetCompaniesAndDefaultMapBuildersResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }

    public class GetCompaniesAndDefaultMapBuildersRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
    }

    /// <summary>
    /// This result has no Success property. Problems come back through Errors and ErrorMessage. In
    /// each tuple, Item1 is the company and Item2 is its default map-builder contact.
    /// </summary>
    public class GetCompaniesAndDefaultMapBuildersResultDTO
    {
        public bool Errors { get; set; }
        public string ErrorMessage { get; set; } = String.Empty;
        public List<Tuple<ServerSync_GetCompaniesAndDefaultMapBuilders_Company_V1, ServerSync_GetCompaniesAndDefaultMapBuilders_Contact_V1>> CompaniesAndDefaultMapBuilders { get; set; }
            = new List<Tuple<ServerSync_GetCompaniesAndDefaultMapBuilders_Company_V1, ServerSync_GetCompaniesAndDefaultMapBuilders_Contact_V1>>();
    }
    #endregion

    #region Get Company A and L Import Details
    public static class GetCompanyAandLImportDetailsRequest
    {
        /// <summary>
        /// Sends both the company and the specific import ID, and returns that single import's
        /// details, or null when the request fails.
        /// </summary>
        public static async Task<GetCompanyAandLImportDetailsResultDTO> GetCompanyAandLImportDetails(this MELLAREXServerConnection serverConnection, Guid companyID, Guid companyAandLSamplesImportID)
        {
            var request = new GetCompanyAandLImportDetailsRequestDTO
            {
                CompanyID = companyID,
                CompanyAandLSamplesImportID = companyAandLSamplesImportID
            };

            var result = await serverConnection.SimpleServerRequest<GetCompanyAandLImportDetailsRequestDTO, GetCompanyAandLImportDetailsResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }

    public class GetCompanyAandLImportDetailsRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
        public Guid CompanyAandLSamplesImportID { get; set; } = Guid.Empty;
    }

    /// <summary>
    /// The date fields are tick counts, which can be turned back into dates with new
    /// DateTime(ticks). ResultsJson and FailedItemsJson are JSON text returned as-is and default to
    /// empty strings. NumberImported and NumberFailed count the imported and failed samples.
    /// </summary>
    public class GetCompanyAandLImportDetailsResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }

        public Guid CompanyAandLSamplesImportID { get; set; } = Guid.Empty;
        public long ImportDateTicks { get; set; }
        public long ReportDateTicks { get; set; }
        public string ReportNo { get; set; }
        public bool Processed { get; set; }
        public bool ActionRequired { get; set; }
        public int NumberImported { get; set; }
        public int NumberFailed { get; set; }
        public string ResultsJson { get; set; } = String.Empty;
        public string FailedItemsJson { get; set; } = String.Empty;
    }
    #endregion

    #region Get Company A and L Imports
    public static class GetCompanyAandLImportsRequest
    {
        /// <summary>
        /// initiateAandLDownload and maxImports are passed through unchanged. No range check is
        /// made here, so the meaning of zero or negative limits is left to the server.
        /// </summary>
        public static async Task<GetCompanyAandLImportsResultDTO> GetCompanyAandLImports(this MELLAREXServerConnection serverConnection, Guid companyID, bool initiateAandLDownload, int maxImports)
        {
            var request = new GetCompanyAandLImportsRequestDTO
            {
                CompanyID = companyID,
                InitiateAandLDownload = initiateAandLDownload,
                MaxImports = maxImports
            };

            var result = await serverConnection.SimpleServerRequest<GetCompanyAandLImportsRequestDTO, GetCompanyAandLImportsResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }

    public class GetCompanyAandLImportsRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
        public bool InitiateAandLDownload { get; set; }
        public int MaxImports { get; set; }
    }

    public class GetCompanyAandLImportsResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }

        /// <summary>
        /// Status is a free-text status string from the server, separate from the Errors and
        /// Success flags.
        /// </summary>
        public string Status { get; set; } = String.Empty;

        public List<ServerSync_GetCompanyAandLImportsResult_Import_V1> Imports { get; set; } = new List<ServerSync_GetCompanyAandLImportsResult_Import_V1>();
    }
    #endregion

    #region Get Company A and L Settings
    public static class GetCompanyAandLSettingsRequest
    {
        /// <summary>
        /// Sends the company ID and returns its A and L settings, or null when the request fails.
        /// </summary>
        public static async Task<GetCompanyAandLSettingsResultDTO> GetCompanyAandLSettings(this MELLAREXServerConnection serverConnection, Guid companyID)
        {
            var request = new GetCompanyAandLSettingsRequestDTO
            {
                CompanyID = companyID
            };

            var result = await serverConnection.SimpleServerRequest<GetCompanyAandLSettingsRequestDTO, GetCompanyAandLSettingsResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }

    public class GetCompanyAandLSettingsRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
    }

    /// <summary>
    /// Active, Username and ErrorEmail describe the company's A and L link. Each defaults to false
    /// or an empty string until filled from the server's reply.
    /// </summary>
    public class GetCompanyAandLSettingsResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }

        public bool Active { get; set; }
        public string Username { get; set; } = String.Empty;
        public string ErrorEmail { get; set; } = String.Empty;
    }
    #endregion
}
