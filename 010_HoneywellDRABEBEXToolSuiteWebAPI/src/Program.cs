/*
 * Starts the tool-suite web API in two phases. Before the host is built, the container gets its
 * data-store, service and auth registrations and is shared with ASP.NET. After Build, the host's
 * configuration, HTTP client factory, logger and string localizer are handed to the container
 * through Use. Controllers receive IToolAggregator from the container, and Swagger documents the
 * versioned routes.
 */
using DryIoc;
using Honeywell.DRABEBEX.ToolSuite.Core.Localization;
using Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces;
using Honeywell.DRABEBEX.ToolSuite.WebAPI.Server;
using Honeywell.DRABEBEX.ToolSuite.WebAPI.Server.Extensions;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.OpenApi.Models;

// Tool-suite API: the services live in the DryIoc container; ASP.NET hands in what the host
// supplies and takes the controllers' services from the container.
var builder = WebApplication.CreateBuilder(args);

var container = new Container();
container.RegisterDataStore();
container.RegisterServices();
container.RegisterAuthServices();

builder.Services.AddSingleton<IContainer>(container);
builder.Services.AddHttpClient();
builder.Services.AddLocalization();
// Transient, so each resolution calls container.Resolve; the container's own reuse setting for
// IToolAggregator decides whether instances are shared.
builder.Services.AddTransient(_ => container.Resolve<IToolAggregator>());
builder.Services.AddControllers().AddNewtonsoftJson();
builder.Services.AddApiVersioning(options =>
{
    options.DefaultApiVersion = new Microsoft.AspNetCore.Mvc.ApiVersion(1, 0);
    // A request that names no API version is treated as version 1.0.
    options.AssumeDefaultVersionWhenUnspecified = true;
});
builder.Services.AddSwaggerGen(options =>
{
    options.SwaggerDoc("v1", new OpenApiInfo { Title = "DRABEBEX Tool Suite API", Version = "v1" });
    options.OperationFilter<RemoveVersionFromParameter>();
    options.DocumentFilter<ReplaceVersionWithExactValueInPath>();
});

var app = builder.Build();

// These calls must follow Build, because the instances come from app.Services. They must also
// precede app.Run, so they are in place before any request resolves a service that needs them.
container.Use<IConfiguration>(app.Configuration);
container.Use(app.Services.GetRequiredService<IHttpClientFactory>());
// One Logger instance is made here, so every container service shares the single "ToolSuite"
// category logger.
container.Use<Honeywell.DRABEBEX.ToolSuite.Logging.ILogger>(
    new Honeywell.DRABEBEX.ToolSuite.Logging.Logger(app.Services.GetRequiredService<ILoggerFactory>()));
container.Use(app.Services.GetRequiredService<IStringLocalizer<ProjectResource>>());

app.UseSwagger();
app.UseSwaggerUI();
app.MapControllers();
app.Run();
