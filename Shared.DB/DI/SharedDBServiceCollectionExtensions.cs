/*
 * Registers the SQLite-backed data layer: the EF Core context, one event store, a generic
 * repository for any BaseEntity type, the specialised repositories and the DB services. Everything
 * except the event store is scoped. Within one scope, services and repositories therefore share
 * one AppDbContext, while event handlers stay registered for the provider's lifetime.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.DbContexts;
using Shared.DB.Interfaces;
using Shared.DB.Repositories;
using Shared.DB.Services;
using Shared.Events;
using Shared.Events.Interfaces;
using Shared.Interfaces;

namespace Shared.DI.Infrastructure;

public static class SharedDBServiceCollectionExtensions
{
    public static IServiceCollection AddSharedDB(this IServiceCollection services, string connectionString)
    {
        // The open generic registration supplies IBaseEntityRepository<T> for every entity type.
        // The services without a specialised repository are built with it, for example
        // DBDocumentService with IBaseEntityRepository<Document>.
        return services
            .AddDbContext<AppDbContext>(options => options.UseSqlite(connectionString))
            .AddSingleton<IEntityEventStore, EntityEventStore>()
            .AddScoped(typeof(IBaseEntityRepository<>), typeof(BaseEntityRepository<>))
            .AddScoped<ILotRepository, LotRepository>()
            .AddScoped<IProductHandlingUnitTypeMappingRepository, ProductHandlingUnitTypeMappingRepository>()
            .AddScoped<IProductionStateRepository, ProductionStateRepository>()
            .AddScoped<IDocumentService, DBDocumentService>()
            .AddScoped<IDocumentTypeService, DBDocumentTypeService>()
            .AddScoped<IEggProductionSystemService, DBEggProductionSystemService>()
            .AddScoped<IInventoryService, DBInventoryService>()
            .AddScoped<ILotService, DBLotService>()
            .AddScoped<ILotTypeService, DBLotTypeService>()
            .AddScoped<IProductHandlingUnitTypeMappingService, DBProductHandlingUnitTypeMappingService>()
            .AddScoped<IProductionStateService, DBProductionStateService>();
    }
}
