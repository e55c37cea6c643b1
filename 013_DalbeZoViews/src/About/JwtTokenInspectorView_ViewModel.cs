/*
 * Decodes a pasted JWT for display and shows its time claims. Setting RawJwtToken runs
 * DecodeJwtToken. That method splits the token, turns the header and payload segments from
 * Base64Url into indented JSON text through DecodeBase64UrlToJson and FormatJson, and describes
 * the signature only by its length. The payload text then goes to ParseDateTimeInfo, which fills
 * the issued-at, expires-at and warning strings and their Visibility flags. ClearDateTimeInfo
 * resets all of those together when the token is empty or can't be read. Every setter compares
 * before assigning, so bindings are notified only on real changes.
 */
using System;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Windows;
using DalbeZo.Views.Main;

namespace DalbeZo.Views.About
{
    public class JwtTokenInspectorView_ViewModel : ViewModelBase
    {
        private string _rawJwtToken = string.Empty;
        private string _decodedJwtJson = string.Empty;
        private string _issuedAtDisplay = string.Empty;
        private string _expiresAtDisplay = string.Empty;
        private string _expirationWarning = string.Empty;
        
        /// <summary>
        /// The Visibility fields start Collapsed, so the date panel stays hidden until a token with
        /// a usable iat or exp claim is decoded.
        /// </summary>
        private Visibility _dateTimeInfoVisibility = Visibility.Collapsed;
        private Visibility _issuedAtVisibility = Visibility.Collapsed;
        private Visibility _expiresAtVisibility = Visibility.Collapsed;
        private Visibility _expirationWarningVisibility = Visibility.Collapsed;

        public string RawJwtToken
        {
            get => _rawJwtToken;
            set
            {
                // The equality check also stops a second decode when the same text is assigned
                // again, for example when a binding writes back the current value.
                if (_rawJwtToken != value)
                {
                    _rawJwtToken = value;
                    RaisePropertyChanged(nameof(RawJwtToken));
                    // Decoding runs after the change notification, so the derived properties
                    // update right after RawJwtToken itself.
                    DecodeJwtToken();
                }
            }
        }

        public string DecodedJwtJson
        {
            get => _decodedJwtJson;
            // The derived properties have private setters, so only the decoding methods below
            // write them.
            private set
            {
                if (_decodedJwtJson != value)
                {
                    _decodedJwtJson = value;
                    RaisePropertyChanged(nameof(DecodedJwtJson));
                }
            }
        }

        public string IssuedAtDisplay
        {
            get => _issuedAtDisplay;
            private set
            {
                if (_issuedAtDisplay != value)
                {
                    _issuedAtDisplay = value;
                    RaisePropertyChanged(nameof(IssuedAtDisplay));
                }
            }
        }

        public string ExpiresAtDisplay
        {
            get => _expiresAtDisplay;
            private set
            {
                if (_expiresAtDisplay != value)
                {
                    _expiresAtDisplay = value;
                    RaisePropertyChanged(nameof(ExpiresAtDisplay));
                }
            }
        }

        public string ExpirationWarning
        {
            get => _expirationWarning;
            private set
            {
                if (_expirationWarning != value)
                {
                    _expirationWarning = value;
                    RaisePropertyChanged(nameof(ExpirationWarning));
                }
            }
        }

        public Visibility DateTimeInfoVisibility
        {
            get => _dateTimeInfoVisibility;
            private set
            {
                if (_dateTimeInfoVisibility != value)
                {
                    _dateTimeInfoVisibility = value;
                    RaisePropertyChanged(nameof(DateTimeInfoVisibility));
                }
            }
        }

        public Visibility IssuedAtVisibility
        {
            get => _issuedAtVisibility;
            private set
            {
                if (_issuedAtVisibility != value)
                {
                    _issuedAtVisibility = value;
                    RaisePropertyChanged(nameof(IssuedAtVisibility));
                }
            }
        }

        public Visibility ExpiresAtVisibility
        {
            get => _expiresAtVisibility;
            private set
            {
                if (_expiresAtVisibility != value)
                {
                    _expiresAtVisibility = value;
                    RaisePropertyChanged(nameof(ExpiresAtVisibility));
                }
            }
        }

        public Visibility ExpirationWarningVisibility
        {
            get => _expirationWarningVisibility;
            private set
            {
                if (_expirationWarningVisibility != value)
                {
                    _expirationWarningVisibility = value;
                    RaisePropertyChanged(nameof(ExpirationWarningVisibility));
                }
            }
        }

        /// <summary>
        /// Reports the WPF view type that pairs with this view model.
        /// </summary>
        public override Type WPFViewType() => typeof(JwtTokenInspectorView);

        public JwtTokenInspectorView_ViewModel () : base()
        {
            HeaderText = "Inspect Jwt Tokens";
        }

        /// <summary>
        /// Stores the application object in the base class's App property.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
        }

        /// <summary>
        /// Rebuilds DecodedJwtJson from RawJwtToken as labeled Header, Payload and Signature
        /// sections. Example: "a.b.c" gives three parts and is decoded, while "a.b" or "a.b.c.d"
        /// gets the format message instead. The outer catch turns any other failure into a single
        /// error line and clears the date fields.
        /// </summary>
        private void DecodeJwtToken()
        {
            try
            {
                // Blank or whitespace-only input clears the output instead of reporting a format
                // error.
                if (string.IsNullOrWhiteSpace(RawJwtToken))
                {
                    DecodedJwtJson = string.Empty;
                    ClearDateTimeInfo();
                    return;
                }

                // Split the JWT into its three parts
                string[] parts = RawJwtToken.Split('.');
                // Split keeps empty segments, so "a..c" still counts as three parts and reaches
                // the decoders with an empty payload.
                if (parts.Length != 3)
                {
                    DecodedJwtJson = "Invalid JWT format. JWT should have 3 parts separated by dots.";
                    ClearDateTimeInfo();
                    return;
                }

                StringBuilder result = new StringBuilder();
                
                // Decode header (first part)
                try
                {
                    // The header and the payload each have their own try. A bad header still lets
                    // the payload and its dates show, and the reverse also holds.
                    string headerJson = DecodeBase64UrlToJson(parts[0]);
                    result.AppendLine("Header:");
                    result.AppendLine(FormatJson(headerJson));
                    result.AppendLine();
                }
                catch (Exception ex)
                {
                    result.AppendLine($"Error decoding header: {ex.Message}");
                    result.AppendLine();
                }

                // Decode payload (second part) - this is where the useful claims are
                string? payloadJson = null;
                try
                {
                    // If this decode throws, payloadJson stays null, and ParseDateTimeInfo later
                    // clears the date fields.
                    payloadJson = DecodeBase64UrlToJson(parts[1]);
                    result.AppendLine("Payload:");
                    result.AppendLine(FormatJson(payloadJson));
                    result.AppendLine();
                }
                catch (Exception ex)
                {
                    result.AppendLine($"Error decoding payload: {ex.Message}");
                    result.AppendLine();
                }

                // Don't decode signature (third part) - it's binary data that can't be read as text
                result.AppendLine("Signature:");
                // Only the segment's character count is shown, and the signature is not checked
                // here.
                result.AppendLine($"[Base64Url encoded signature - {parts[2].Length} characters]");

                DecodedJwtJson = result.ToString();

                // Parse and display date/time information
                ParseDateTimeInfo(payloadJson);
            }
            catch (Exception ex)
            {
                DecodedJwtJson = "Error decoding JWT: " + ex.Message;
                ClearDateTimeInfo();
            }
        }

        /// <summary>
        /// Turns one Base64Url segment into UTF-8 text. The two replacements map the URL-safe
        /// alphabet back to standard Base64, and the padding brings the length up to a multiple of
        /// 4: a 22-character segment has remainder 2 and gains "==", and a 23-character one gains
        /// "=". Remainder 0 needs no padding. Remainder 1 is left as it is,
        /// Convert.FromBase64String throws FormatException, and the caller's try reports it as a
        /// decode error.
        /// </summary>
        private static string DecodeBase64UrlToJson(string base64Url)
        {
            // Replace URL-safe characters with standard Base64 characters
            string base64 = base64Url.Replace('-', '+').Replace('_', '/');
            
            // Add padding if necessary
            switch (base64.Length % 4)
            {
                case 2: base64 += "=="; break;
                case 3: base64 += "="; break;
            }

            // Decode Base64 to bytes then to string
            byte[] bytes = Convert.FromBase64String(base64);
            // The bytes are read as UTF-8, the encoding the JWT standard uses for its JSON parts.
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Re-serializes JSON with indentation by parsing it into a JsonDocument and writing it
        /// back through a Utf8JsonWriter into memory. Text that is not valid JSON, including an
        /// empty string, is returned unchanged, so the decode does not fail.
        /// </summary>
        private static string FormatJson(string json)
        {
            try
            {
                using var document = JsonDocument.Parse(json);
                using var stream = new MemoryStream();
                using var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true });
                document.WriteTo(writer);
                // Flush pushes the writer's buffered bytes into the stream before ToArray reads
                // them; without it the output could be empty or cut short.
                writer.Flush();
                return Encoding.UTF8.GetString(stream.ToArray());
            }
            catch
            {
                // If parsing fails, return the raw JSON
                return json;
            }
        }

        /// <summary>
        /// Reads the iat and exp claims as Unix seconds and sets the display strings and flags. An
        /// exp earlier than now shows an expired warning, an exp less than an hour ahead shows an
        /// expires-soon warning, and otherwise the warning is hidden. A payload that is not a JSON
        /// object or can't be parsed ends in the catch, which clears everything.
        /// </summary>
        private void ParseDateTimeInfo(string? payloadJson)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(payloadJson))
                {
                    ClearDateTimeInfo();
                    return;
                }

                using var document = JsonDocument.Parse(payloadJson);
                var root = document.RootElement;

                // Becomes true when either claim parses, and it decides the overall
                // DateTimeInfoVisibility.
                bool hasDateTimeInfo = false;
                DateTime? issuedAt = null;
                DateTime? expiresAt = null;

                // Parse 'iat' (issued at) claim
                if (root.TryGetProperty("iat", out var iatElement))
                {
                    // TryGetInt64 succeeds only for whole numbers that fit in a long, so a string
                    // or fractional claim is not shown as a date.
                    if (iatElement.TryGetInt64(out long iatValue))
                    {
                        // The DateTimeOffset has zero offset, so .DateTime holds the UTC clock
                        // time that the label marks as UTC. A value outside the range
                        // DateTimeOffset supports throws and ends in the catch.
                        issuedAt = DateTimeOffset.FromUnixTimeSeconds(iatValue).DateTime;
                        IssuedAtDisplay = $"Issued At (iat): {issuedAt:yyyy-MM-dd HH:mm:ss UTC} ({iatValue})";
                        IssuedAtVisibility = Visibility.Visible;
                        hasDateTimeInfo = true;
                    }
                }
                else
                {
                    IssuedAtVisibility = Visibility.Collapsed;
                }

                // Parse 'exp' (expires at) claim
                if (root.TryGetProperty("exp", out var expElement))
                {
                    if (expElement.TryGetInt64(out long expValue))
                    {
                        expiresAt = DateTimeOffset.FromUnixTimeSeconds(expValue).DateTime;
                        ExpiresAtDisplay = $"Expires At (exp): {expiresAt:yyyy-MM-dd HH:mm:ss UTC} ({expValue})";
                        ExpiresAtVisibility = Visibility.Visible;
                        hasDateTimeInfo = true;

                        // Check if token is expired or about to expire
                        var now = DateTime.UtcNow;
                        // The comparison uses DateTime.UtcNow to match the UTC values built from
                        // the claims.
                        if (expiresAt < now)
                        {
                            var expired = now - expiresAt.Value;
                            ExpirationWarning = $"⚠️ TOKEN EXPIRED! Expired {FormatTimeSpan(expired)} ago";
                            ExpirationWarningVisibility = Visibility.Visible;
                        }
                        else
                        {
                            var timeUntilExpiry = expiresAt.Value - now;
                            // Example: 45 minutes left gives "Expires in 45 minute(s)", and 2
                            // hours left gives no warning.
                            if (timeUntilExpiry.TotalHours < 1)
                            {
                                ExpirationWarning = $"⚠️ Token expires soon! Expires in {FormatTimeSpan(timeUntilExpiry)}";
                                ExpirationWarningVisibility = Visibility.Visible;
                            }
                            else
                            {
                                ExpirationWarningVisibility = Visibility.Collapsed;
                            }
                        }
                    }
                }
                else
                {
                    ExpiresAtVisibility = Visibility.Collapsed;
                    ExpirationWarningVisibility = Visibility.Collapsed;
                }

                DateTimeInfoVisibility = hasDateTimeInfo ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception)
            {
                ClearDateTimeInfo();
            }
        }

        /// <summary>
        /// Resets every date string and flag at once, so no dates from an earlier token stay on
        /// screen after empty, malformed or unparseable input.
        /// </summary>
        private void ClearDateTimeInfo()
        {
            IssuedAtDisplay = string.Empty;
            ExpiresAtDisplay = string.Empty;
            ExpirationWarning = string.Empty;
            DateTimeInfoVisibility = Visibility.Collapsed;
            IssuedAtVisibility = Visibility.Collapsed;
            ExpiresAtVisibility = Visibility.Collapsed;
            ExpirationWarningVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Uses the largest unit that reaches at least 1 and adds the next smaller unit: 26 hours
        /// gives "1 day(s), 2 hour(s)", 90 minutes gives "1 hour(s), 30 minute(s)", and 45 seconds
        /// gives "45 second(s)". The int casts truncate rather than round.
        /// </summary>
        private static string FormatTimeSpan(TimeSpan timeSpan)
        {
            if (timeSpan.TotalDays >= 1)
                return $"{(int)timeSpan.TotalDays} day(s), {timeSpan.Hours} hour(s)";
            if (timeSpan.TotalHours >= 1)
                return $"{(int)timeSpan.TotalHours} hour(s), {timeSpan.Minutes} minute(s)";
            if (timeSpan.TotalMinutes >= 1)
                return $"{(int)timeSpan.TotalMinutes} minute(s)";
            return $"{(int)timeSpan.TotalSeconds} second(s)";
        }

        /// <summary>
        /// Adds no cleanup beyond the base class.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
