/*
 * The composition root. It builds the web host, registers every dependency with a lifetime, maps
 * the controllers and runs until shutdown. Singletons such as the logger, data readers, database
 * handle, views and converters live for the whole process and are shared by all requests, so they
 * must tolerate concurrent use. Repositories, crud operations, strategies and services are scoped,
 * with one instance per request. A scoped type may depend on singletons, but a singleton must not
 * take a scoped one, and scope validation in Development rejects that. For the same interface, the
 * last registration wins.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ImportHotFireProjects;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.CalculationServices;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Common;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.DBModifications;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.DowngradeDBService;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Converter;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Views;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.ExcelDataExtraction;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using ILogger = Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging.ILogger;
using Logger = Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging.Logger;

// Design-tools web API host: settings from appsettings.json (Kestrel on http://localhost:41402
// unless --urls is given), data shipped under JsonDataFiles/ beside the executable.
var builder = WebApplication.CreateBuilder(args);
// Every registration must go through this collection before Build is called.
var services = builder.Services;

// Newtonsoft.Json replaces System.Text.Json for controller input and output, and the XML
// formatters add XML beside JSON. The format is chosen by the request's content type and Accept
// header.
services.AddControllers().AddNewtonsoftJson().AddXmlSerializerFormatters();
services.AddApiVersioning(options =>
{
    options.DefaultApiVersion = new ApiVersion(1, 0);
    // Requests that carry no version are treated as 1.0, so clients that send none still reach
    // version 1 controllers.
    options.AssumeDefaultVersionWhenUnspecified = true;
});
// Registers the localization services so that string localizers can be injected.
services.AddLocalization();

// Logger, shipped-data readers and the embedded database are shared by the whole process.
services.AddSingleton<ILogger, Logger>();
services.AddSingleton<IJsonOperations, JsonOperations>();
services.AddSingleton<IPanelAndDeviceRepository, PanelAndDeviceJsonRepository>();
// The container hands out the existing static DbManager.SharedInstance through this factory; it
// never constructs the manager itself.
services.AddSingleton(_ => DbManager.SharedInstance);
services.AddSingleton<IDbContext, DbContext>();
services.AddSingleton<IIdView, IdView>();
services.AddSingleton<IIdByTypeView, IdByTypeView>();
services.AddSingleton<IToolView, ToolView>();
services.AddSingleton<IProjectView, ProjectView>();
services.AddSingleton<IDictionaryRepository, DictionaryRepository>();
// Open generic registration: IConverter<T> resolves to PersistentObjectConverter<T> for any T,
// with one singleton per closed type.
services.AddSingleton(typeof(IConverter<>), typeof(PersistentObjectConverter<>));
services.AddSingleton(typeof(IDesignToolConverter<>), typeof(DesignToolConfigConverter<>));
// A scoped open generic, so each request gets its own repository per entity type, while the
// converters it may use remain singletons.
services.AddScoped(typeof(IDesignToolConfigRepository<>), typeof(DesignToolConfigRepository<>));

// File repositories under LocalApplicationData/DesignTools.
services.AddScoped<IBrandRepository, BrandRepository>();
services.AddScoped<IDataSheetRepository, DataSheetRepository>();
services.AddScoped<IDeviceSettingRepository, DeviceSettingRepository>();
services.AddScoped<IBrandUpdateInfoRepository, BrandUpdateInfoRepository>();
// The interface IToolUsability maps to ToolUsabilityRepository; the two names differ.
services.AddScoped<IToolUsability, ToolUsabilityRepository>();
services.AddScoped<IDataExtractionFactory, DataExtractionFactory>();
services.AddScoped<IRestApiClientWrapper, RestApiClientWrapper>();

// Crud operations.
services.AddScoped<ICommonCrudOperations, CommonCrudOperations>();
services.AddScoped<IAdminCrudOperations, AdminCrudOperations>();
services.AddScoped<IBatteryCalcCrudOperations, BatteryCalcCrudOperations>();
services.AddScoped<ICloudOperations, CloudOperations>();
services.AddScoped<IConfiguratorCalcCrudOperations, ConfiguratorCalcCrudOperations>();
services.AddScoped<IDBLossCalcCrudOperations, DBLossCalcCrudOperations>();
services.AddScoped<IEstimationCrudOperations, EstimationCrudOperations>();
services.AddScoped<ISbusCrudOperations, SbusCrudOperations>();
services.AddScoped<IVADSelectionCrudOperations, VADSelectionCrudOperations>();
services.AddScoped<IVoltageDropCrudOperations, VoltageDropCrudOperations>();
services.AddScoped<IHotFireImportFactory, HotFireImportFactory>();

// Strategies the services take by constructor; the others are made by their services.
services.AddScoped<ISbusCalculationStrategy, SbusCalculationStrategy>();
// IVADCalculationStrategy maps to VADSelectionCalculationStrategy.
services.AddScoped<IVADCalculationStrategy, VADSelectionCalculationStrategy>();

// Services reached by the controllers.
services.AddScoped<ICommonService, CommonService>();
services.AddScoped<IAdminService, AdminService>();
services.AddScoped<IDBModifications, DBModificationService>();
services.AddScoped<IDowngradeDBService, DowngradeDBService>();
services.AddScoped<IBatteryCalculatorService, BatteryCalculatorService>();
services.AddScoped<IConfigCalculatorService, ConfiguratorCalcService>();
services.AddScoped<IDBLossCalculatorService, DBLossCalculatorService>();
services.AddScoped<IEstimationCalculatorService, EstimationCalculatorService>();
services.AddScoped<ISBUSCalculatorService, SbusCalculatorService>();
// Registered like the controller-facing services, so each is created once per request.
services.AddScoped<ISoundPressureCalculationService, SoundPressureCalculationService>();
services.AddScoped<IStrobeCalculationService, StrobeCalculationService>();
services.AddScoped<IVADSelectionCalculatorService, VADSelectionCalculatorService>();
services.AddScoped<IVoltageDropCalculatorService, VoltageDropCalculatorService>();

// Build freezes the service collection, so later registrations are not possible.
var app = builder.Build();
// Routes requests to attribute-routed controller actions; minimal hosting adds the routing
// middleware itself.
app.MapControllers();
// Blocks the calling thread until the host shuts down.
app.Run();
