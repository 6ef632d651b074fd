// Stand-in for the gallery server, on the framework's own web server. Settings (command line or
// environment): --urls, --Data (the folder of the galleries, "galleries" unless set) and
// --ApiVersion (1.1 unless set). JSON is written and read with Newtonsoft's defaults, as the app's
// Rest client does.
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Pellelor.Moments.Server.Contracts.Messages.GalleryService;

namespace GalleryServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        public static WebApplication Build(string[] args)
        {
            var app = WebApplication.CreateBuilder(args).Build();
            var galleries = new GalleryService(app.Configuration["Data"] ?? "galleries",
                                               Version.Parse(app.Configuration["ApiVersion"] ?? "1.1"));

            app.MapGet("/api/Galleries/{code}/1", (string code) =>
            {
                var response = galleries.Get(code);
                return response == null ? Results.NoContent() : Json(response);
            });
            app.MapPost("/api/Galleries/{code}", async (string code, HttpRequest request) =>
            {
                var body = await new StreamReader(request.Body).ReadToEndAsync();
                var response = await galleries.Post(code, JsonConvert.DeserializeObject<PostRequest>(body));
                return response == null ? Results.BadRequest() : Json(response);
            });
            return app;
        }

        static IResult Json(object value)
        {
            return Results.Content(JsonConvert.SerializeObject(value), "application/json");
        }
    }
}
