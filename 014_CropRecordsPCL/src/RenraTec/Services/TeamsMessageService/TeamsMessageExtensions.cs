/*
 * Extension methods that turn message options into the strings a Teams card needs: a webhook
 * address per channel, a hex theme color, and an HTML body built from a subtitle and message
 * lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Services.TeamsMessageService;

namespace RenraTec.Services.TeamsMessageService;

public static class TeamsMessageExtensions
{
    /// <summary>
    /// Only QualeVexMonitoring has an address; every other channel type yields an empty string.
    /// </summary>
    public static string GetWebHookByType(this TeamsChannelType channelType) => channelType switch
    {
        TeamsChannelType.QualeVexMonitoring => "https://webhook.example/webhookb2/WEBHOOK_ID_PLACEHOLDER/IncomingWebhook/WEBHOOK_KEY_PLACEHOLDER",
        _ => string.Empty
    };

    /// <summary>
    /// Colors are six hex digits with no leading '#'. Unlisted themes fall back to the Info color.
    /// </summary>
    public static string ThemeToHex(this TeamsCardTheme theme) =>
        theme switch
        {
            TeamsCardTheme.Info => "0078D7",
            TeamsCardTheme.Warning => "FFA500",
            TeamsCardTheme.Error => "FF0000",
            _ => "0078D7"
        };
    
    /// <summary>
    /// With List format, lines "a" and "b" and a blank subtitle, the result is
    /// &lt;ul&gt;&lt;li&gt;a&lt;/li&gt;&lt;li&gt;b&lt;/li&gt;&lt;/ul&gt;. Any format other than
    /// Paragraph or List throws ArgumentOutOfRangeException.
    /// </summary>
    public static string ToMessageBody(this TeamsMessageFormat format, string subTitle, IEnumerable<string> messages)
    {
        var subTitleSection = string.IsNullOrWhiteSpace(subTitle) ? "" : $"</br><i>{subTitle}</i></br></br>";

        return format switch
        {
            TeamsMessageFormat.Paragraph => $"{subTitleSection}<p>" + string.Join(" ", messages) + "</p>",
            TeamsMessageFormat.List => $"{subTitleSection}<ul>{string.Join("", messages.Select(m => $"<li>{m}</li>"))}</ul>",
            _ => throw new ArgumentOutOfRangeException(nameof(format), format, null)
        };
    }
}
