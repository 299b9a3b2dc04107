/*
 * EF Core context with one set per listed entity type. Types reached only through navigations,
 * such as Series from Lot, join the model by EF Core convention.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Data.Entities;

namespace Shared.Data.DbContexts;

public class AppDbContext : DbContext
{
    /// <summary>
    /// The options, including the SQLite connection, come from AddDbContext in AddSharedDB.
    /// </summary>
    public AppDbContext(DbContextOptions<AppDbContext> options) : base(options)
    {
    }

    public DbSet<Document> Documents => Set<Document>();
    public DbSet<DocumentType> DocumentTypes => Set<DocumentType>();
    public DbSet<EggProductionSystem> EggProductionSystems => Set<EggProductionSystem>();
    public DbSet<Lot> Lots => Set<Lot>();
    public DbSet<LotType> LotTypes => Set<LotType>();
    public DbSet<ProductHandlingUnitTypeMapping> ProductHandlingUnitTypeMappings => Set<ProductHandlingUnitTypeMapping>();
    public DbSet<ProductionState> ProductionStates => Set<ProductionState>();
    public DbSet<ProductStock> ProductStocks => Set<ProductStock>();
}
