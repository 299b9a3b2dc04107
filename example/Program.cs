/*
 * Builds a fresh database, seeds a production system, an order document type, a product with 40
 * units in stock and one lot, and lists that system's lots. It then prints the production plan map
 * for the system before and after saving an order document for 100 units.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Client.ViewModels;
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DI.Infrastructure;
using Shared.Interfaces;

// Deleting the old file lets EnsureCreated build the schema again, so each run starts from an
// empty database.
File.Delete("example.db");
ServiceLocator.Initialize(new ServiceCollection().AddSharedDB("Data Source=example.db").BuildServiceProvider());
var dbContext = ServiceLocator.GetRequiredService<AppDbContext>();
dbContext.Database.EnsureCreated();

var system = await ServiceLocator.GetRequiredService<IEggProductionSystemService>().SaveAsync(new() { Name = "Solo" });
var ec = await ServiceLocator.GetRequiredService<IDocumentTypeService>().SaveAsync(new() { Code = "EC" });
var product = new Product { Id = Guid.NewGuid(), Name = "Ovos M", EggProductionSystemId = system.Id, ProductType = new() { Code = "packagedegg" } };
dbContext.AddRange(product, new ProductStock { ProductId = product.Id.Value, Quantity = 40 });
dbContext.SaveChanges();
// Clearing tracked entities makes later queries on this context load from the database instead of
// returning the seeded instances.
dbContext.ChangeTracker.Clear();

var lotService = ServiceLocator.GetRequiredService<ILotService>();
await lotService.SaveAsync(new Lot { Code = "2PT1234-001", EggProductionSystem = system, Product = product });
foreach (var lot in await lotService.GetAllAsync(new LotFilter { EggProductionSystemId = system.Id }))
    Console.WriteLine($"Lote {lot.Code}");

var map = new ProductionPlanMapViewModel(system);
PrintMap("antes da encomenda");
// The ordered 100 units exceed the 40 in stock.
await ServiceLocator.GetRequiredService<IDocumentService>().SaveAsync(new Document
{
    DocumentTypeId = ec.Id,
    DocumentLines = [new DocumentLine { ProductId = product.Id, Quantity = 100 }]
});
PrintMap("depois da encomenda");

// The local function captures map, so each call prints whatever map.Items holds at that moment.
void PrintMap(string when)
{
    Console.WriteLine($"Mapa de produção {when}:");
    foreach (var item in map.Items)
        Console.WriteLine($"  {item.Product.Name}: encomendado {item.OrderedQuantity}, em stock {item.QuantityInStock}, a produzir {item.QuantityToProduce}");
}
