/*
 * Client model holding a production run product's Product; the parameterless constructor leaves
 * Product null.
 */
using Shared.Data.Entities;

namespace Shared.Common.Models;

public class ProductionRunProductModel
{
    public ProductionRunProductModel()
    {
    }

    public ProductionRunProductModel(ProductionRunProduct productionRunProduct)
    {
        Product = productionRunProduct.Product;
    }

    public Product? Product { get; }
}
