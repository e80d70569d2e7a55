// Stand-in for the operator's API: starts it from the command line (Program) or in process for tests (ServerHost).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ScooterServer
{
    /// <summary>
    /// dotnet run --project stubs/ScooterServer -- [--urls http://127.0.0.1:5080] [--data PATH]
    /// (the data file can also come from SCOOTER_SERVER_DATA; the default is seed.json beside the server).
    /// </summary>
    public class Program
    {
        public static async Task<int> Main(string[] args)
        {
            string urls = "http://127.0.0.1:5080", data = Environment.GetEnvironmentVariable("SCOOTER_SERVER_DATA");
            args = args.SelectMany(a => a.StartsWith("--") && a.Contains('=') ? a.Split('=', 2) : new[] { a }).ToArray();
            for (int i = 0; i < args.Length; i += 2)
            {
                if (i + 1 < args.Length && args[i] == "--urls") urls = args[i + 1];
                else if (i + 1 < args.Length && args[i] == "--data") data = args[i + 1];
                else
                {
                    Console.Error.WriteLine("usage: ScooterServer [--urls http://127.0.0.1:5080] [--data seed.json]");
                    return 2;
                }
            }
            RunningServer server;
            try
            {
                server = await ServerHost.StartAsync(string.IsNullOrEmpty(data) ? null : data, urls);
            }
            catch (Exception e) when (e is ArgumentException || e is IOException || e is UriFormatException || e is Newtonsoft.Json.JsonException)
            {
                Console.Error.WriteLine("ScooterServer: " + e.Message);
                return 1;
            }
            Console.WriteLine("Operator's API stand-in at " + server.BaseUrl + " (data " + server.DataFile + ", secret hash " + server.SecretHash + "); Ctrl+C stops it.");
            await server.WaitForShutdownAsync();
            await server.DisposeAsync();
            return 0;
        }
    }

    public static class ServerHost
    {
        /// <summary>seed.json beside the server's assembly (copied there by the build, also into a referencing test's output).</summary>
        public static string DefaultDataFile => Path.Combine(Path.GetDirectoryName(typeof(ServerHost).Assembly.Location), "seed.json");

        /// <summary>
        /// Starts the server with a fresh state read from dataFile (default: DefaultDataFile), on
        /// loopback only; the default urls take a free port.
        /// </summary>
        public static async Task<RunningServer> StartAsync(string dataFile = null, string urls = "http://127.0.0.1:0")
        {
            foreach (var url in urls.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                var host = new Uri(url).Host;
                if (host != "localhost" && !(IPAddress.TryParse(host.Trim('[', ']'), out var ip) && IPAddress.IsLoopback(ip)))
                    throw new ArgumentException(url + ": the stand-in binds to loopback only (127.0.0.1, [::1] or localhost).");
            }
            dataFile = Path.GetFullPath(dataFile ?? DefaultDataFile);
            var state = ServerState.Load(dataFile);
            var api = new ScooterApi(state);

            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(urls);
            var app = builder.Build();
            app.MapPost("/api/{name}", async (HttpContext context) =>
            {
                string body;
                using (var reader = new StreamReader(context.Request.Body))
                    body = await reader.ReadToEndAsync();
                var reply = api.Handle((string)context.Request.RouteValues["name"], body, context.Request.Scheme + "://" + context.Request.Host);
                if (reply == null)
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                context.Response.ContentType = "application/json; charset=utf-8";
                await context.Response.WriteAsync(reply);
            });
            // The payment provider stand-in: StartPayment's and SaveCard's links lead here.
            app.MapGet("/pay/{id}", (string id) => api.PaymentPage(id) is string page
                ? Results.Content(page, "text/html; charset=utf-8")
                : Results.NotFound("No such payment."));
            await app.StartAsync();
            return new RunningServer(app, app.Urls.First().TrimEnd('/') + "/", state, dataFile);
        }
    }

    public sealed class RunningServer : IAsyncDisposable, IDisposable
    {
        readonly WebApplication _app;
        bool _stopped;

        internal RunningServer(WebApplication app, string url, ServerState state, string dataFile)
        {
            _app = app;
            Url = url;
            State = state;
            DataFile = dataFile;
        }

        /// <summary>The server's root, e.g. http://127.0.0.1:5080/.</summary>
        public string Url { get; }
        /// <summary>The API's base for Consts.SetUrl, ending in "/api/".</summary>
        public string BaseUrl => Url + "api/";
        public string SecretHash => State.SecretHash;
        public string DataFile { get; }
        /// <summary>The live state (users, vehicles, rides, notes, payments).</summary>
        public ServerState State { get; }

        public Task WaitForShutdownAsync() => _app.WaitForShutdownAsync();

        public async ValueTask DisposeAsync()
        {
            if (_stopped) return;
            _stopped = true;
            await _app.StopAsync();
            await _app.DisposeAsync();
        }

        public void Dispose() => DisposeAsync().AsTask().GetAwaiter().GetResult();
    }
}
