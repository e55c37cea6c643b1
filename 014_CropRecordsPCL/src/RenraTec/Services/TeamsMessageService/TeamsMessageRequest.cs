/*
 * Builds the JSON payload for a Teams message card. The constructor renders the body and color
 * through TeamsMessageExtensions, and ToJson serializes the object with System.Text.Json.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using CropRecordsPCL.Services.TeamsMessageService;

namespace RenraTec.Services.TeamsMessageService;

public class TeamsMessageRequest
{
    [JsonPropertyName("themeColor")]
    public string ThemeColor { get; }
    [JsonPropertyName("title")]
    public string Title { get; }
    [JsonPropertyName("text")]
    public string Text { get; }
    /// <summary>
    /// Left out of the JSON; it records only which channel the card belongs to.
    /// </summary>
    [JsonIgnore]
    public TeamsChannelType ChannelType { get; }
    [JsonPropertyName("@type")]
    public string Type { get; } = "MessageCard";
    [JsonPropertyName("@context")]
    public string Context { get; } = "http://schema.org/extensions";

    public TeamsMessageRequest(TeamsChannelType channelType, string title, string subTitle,
        IEnumerable<string> messages, TeamsCardTheme? theme, TeamsMessageFormat? format)
    {
        ChannelType = channelType;
        Title = title;
        // A null format defaults to Paragraph and a null theme to Info, so both optional arguments
        // can be passed as null.
        Text = (format ?? TeamsMessageFormat.Paragraph).ToMessageBody(subTitle, messages);
        ThemeColor = (theme ?? TeamsCardTheme.Info).ThemeToHex();
    }

    public string ToJson(JsonSerializerOptions? options = null)
    {
        // The default options skip null properties, so a null title is omitted from the JSON
        // rather than written as null. Options passed in are used exactly as given.
        options ??= new JsonSerializerOptions
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
        };
        
        return JsonSerializer.Serialize(this, options);
    }
}
