// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace EvbeNex.Api
{
    /// <summary>
    /// Maps the url of an ApiConfig property ("api/x/y?key={0}&amp;other={1}", placeholders in the path or the query)
    /// to a route; the handler gets the placeholders' values by their index
    /// </summary>
    public static class ApiRoute
    {
        private static readonly Regex Placeholder = new Regex(@"\{(\d+)(:[^}]*)?\}");

        public static void MapApi(this WebApplication app, string method, string configUrl, bool needsUser, Store store, Func<ApiRequest, IResult> handler)
        {
            var parts = configUrl.Split('?');
            var pattern = "/" + Placeholder.Replace(parts[0], match => "{p" + match.Groups[1].Value + "}");
            var sources = new Dictionary<int, Func<HttpContext, string>>();
            foreach (Match match in Placeholder.Matches(parts[0]))
            {
                var name = "p" + match.Groups[1].Value;
                sources[int.Parse(match.Groups[1].Value)] = context => context.Request.RouteValues[name]?.ToString();
            }

            if (parts.Length > 1)
            {
                foreach (var pair in parts[1].Split('&'))
                {
                    var keyValue = pair.Split('=');
                    var match = keyValue.Length == 2 ? Placeholder.Match(keyValue[1]) : Match.Empty;
                    if (match.Success)
                    {
                        var key = keyValue[0];
                        sources[int.Parse(match.Groups[1].Value)] = context => context.Request.Query[key].FirstOrDefault();
                    }
                }
            }

            var count = sources.Count == 0 ? 0 : sources.Keys.Max() + 1;
            app.MapMethods(pattern, new[] { method }, async (HttpContext context) =>
            {
                var request = new ApiRequest
                {
                    Context = context,
                    BodyText = await new StreamReader(context.Request.Body).ReadToEndAsync(),
                    Args = Enumerable.Range(0, count).Select(i => sources.TryGetValue(i, out var source) ? source(context) : null).ToArray(),
                    User = store.UserOfToken(TokenOf(context))
                };
                if (needsUser && request.User == null)
                {
                    return Results.StatusCode(StatusCodes.Status401Unauthorized);
                }

                return handler(request);
            });
        }

        public static string TokenOf(HttpContext context) => context.Request.Headers["AccessToken"].FirstOrDefault();

        /// <summary>
        /// The body as JSON, written with Newtonsoft.Json like the app reads it (DataMember names)
        /// </summary>
        public static IResult Json(object value, int statusCode = StatusCodes.Status200OK)
            => Results.Content(JsonConvert.SerializeObject(value), "application/json", Encoding.UTF8, statusCode);
    }

    public class ApiRequest
    {
        public HttpContext Context { get; set; }

        /// <summary>
        /// The values of the url's placeholders {0}, {1}… (null where absent)
        /// </summary>
        public string[] Args { get; set; }

        /// <summary>
        /// The user of the AccessToken header, if it is a live token
        /// </summary>
        public Account User { get; set; }

        public string BodyText { get; set; }

        /// <summary>
        /// The JSON body read as T (default when there is none)
        /// </summary>
        public T Body<T>() => string.IsNullOrEmpty(BodyText) ? default(T) : JsonConvert.DeserializeObject<T>(BodyText);
    }
}
