using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;

namespace RenraTec.ClimateFieldView
{
    public static class QueryStringExtensions
    {
        /// <summary>
        /// The parameters as an encoded query string, starting with '?'.
        /// </summary>
        public static string BuildQuery(this Dictionary<string, StringValues> query)
        {
            return QueryHelpers.AddQueryString(string.Empty, query);
        }
    }
}
