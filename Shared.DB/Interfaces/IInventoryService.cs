/*
 * Reads the current stock per product and packaging for the given products.
 */
using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface IInventoryService
{
    Task<List<ProductStock>> GetCurrentStockForProductsAndPackagingsAsync(List<Guid> productIds);
}
