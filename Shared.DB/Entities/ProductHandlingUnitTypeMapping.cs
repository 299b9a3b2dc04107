/*
 * Links a product to a handling unit type code; the repository filters these mappings by product.
 */
namespace Shared.Data.Entities;

public class ProductHandlingUnitTypeMapping : BaseEntity
{
    public Guid? ProductId { get; set; }
    public Product? Product { get; set; }
    public string? HandlingUnitTypeCode { get; set; }
}
