// Stand-in for the company's web API (the EvbeNex CMS): serves the urls of the core's *ApiConfig classes over an in-memory store seeded from seed.json.
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace EvbeNex.Api
{
    public class Program
    {
        public static void Main(string[] args)
        {
            CreateApp(args).Run();
        }

        /// <summary>
        /// The server, listening where --urls says; the store is read from seedPath (default: seed.json beside this assembly)
        /// </summary>
        public static WebApplication CreateApp(string[] args, string seedPath = null)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.AddFilter("Microsoft", LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);

            var store = Store.Load(seedPath ?? Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "seed.json"));
            var app = builder.Build();
            app.Use(LogRequest);

            AccountRoutes.Map(app, store);
            SettingRoutes.Map(app, store);
            OrderRoutes.Map(app, store);
            SupportRoutes.Map(app, store);
            TutorialRoutes.Map(app, store);
            NewsRoutes.Map(app, store);
            VisitRoutes.Map(app, store);
            MyCustomerRoutes.Map(app, store);
            ProductRoutes.Map(app, store);
            ProductCodeRoutes.Map(app, store);
            PromotionRoutes.Map(app, store);
            ProCustomerRoutes.Map(app, store);
            AboutRoutes.Map(app, store);
            CmsImageRoutes.Map(app);
            return app;
        }

        /// <summary>
        /// One console line a request: method, url and the status answered
        /// </summary>
        private static async Task LogRequest(HttpContext context, Func<Task> next)
        {
            await next();
            Console.WriteLine($"{context.Request.Method} {context.Request.Path}{context.Request.QueryString} -> {context.Response.StatusCode}");
        }
    }
}
