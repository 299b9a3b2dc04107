/*
 * Computes current stock directly from the ProductStocks table, without a repository.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class DBInventoryService : IInventoryService
{
    private readonly AppDbContext _dbContext;

    public DBInventoryService(AppDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    /// <summary>
    /// Rows (P, K, 5), (P, K, 3) and (P, none, 2) give (P, K, 8) and (P, none, 2). Deleted rows are
    /// skipped, products with no rows are absent, and an empty list gives an empty result.
    /// </summary>
    public async Task<List<ProductStock>> GetCurrentStockForProductsAndPackagingsAsync(List<Guid> productIds)
    {
        return await _dbContext.ProductStocks
            .Where(stock => stock.DeletedAt == null && productIds.Contains(stock.ProductId))
            .GroupBy(stock => new { stock.ProductId, stock.ProductPackagingId })
            .Select(g => new ProductStock
            {
                ProductId = g.Key.ProductId,
                ProductPackagingId = g.Key.ProductPackagingId,
                Quantity = g.Sum(stock => stock.Quantity)
            })
            .ToListAsync();
    }
}
