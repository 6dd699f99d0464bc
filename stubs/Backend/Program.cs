// Backend stand-in: the app's backend, which can't be had; start: dotnet run --project stubs/Backend -- --urls http://127.0.0.1:5080
using MessagePack;
using MessagePack.Resolvers;
using Newtonsoft.Json;
using PELVARA.Api.DTO.Error;
using PELVARA.Backend;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var data = Path.Combine(AppContext.BaseDirectory, "Data");
var state = new State(Catalogue.Load(Path.Combine(data, "products.json")), Timetable.Load(Path.Combine(data, "timetable.json")));
builder.Services.AddSingleton(state);
// PELVARA.PosRoi.DTO's generated formatters first, as the app's client resolves them (enums as numbers).
builder.Services.AddSignalR().AddMessagePackProtocol(o => o.SerializerOptions = MessagePackSerializerOptions.Standard
    .WithResolver(CompositeResolver.Create(GeneratedResolver.Instance, StandardResolver.Instance)));
builder.Services.AddHostedService<PositionFeed>();

var app = builder.Build();
app.Use(async (http, next) =>
{
    // PELVARA.App.Portable's UrlBuilder appends "/api/..." to a base path of "/", so one call arrives as "//api/...".
    if (http.Request.Path.Value is { } path && path.StartsWith("//"))
        http.Request.Path = "/" + path.TrimStart('/');
    try
    {
        await next();
    }
    catch (ApiException e)
    {
        http.Response.StatusCode = e.Status;
        http.Response.ContentType = "application/json";
        await http.Response.WriteAsync(JsonConvert.SerializeObject(new { errorCode = (int)e.Code, message = e.Message }));
    }
    catch (BadHttpRequestException e)
    {
        http.Response.StatusCode = 400;
        await http.Response.WriteAsync(JsonConvert.SerializeObject(new { errorCode = (int)BackendErrorCode.BadRequestFormat, message = e.Message }));
    }
});
app.UseRouting();

UserEndpoints.Map(app, state);
TicketEndpoints.Map(app, state);
TravelEndpoints.Map(app, state);
PosRoi.Map(app, state);
Attestation.Map(app, state);
app.MapHub<PosRoiHub>(PosRoiHub.Path);
if (Environment.GetEnvironmentVariable("PELVARA_BACKEND_TEST_HOOKS") == "1")
    TestHooks.Map(app, state);
if (state.ChecksumSecret.Length == 0)
    Console.WriteLine("PELVARA_CHECKSUM_SECRET is empty: the header hash and the signed-request checksum are not checked.");

app.Run();
