/*
 * Product with a product type and an optional egg production system Id; the system has no
 * navigation here.
 */
namespace Shared.Data.Entities;

public class Product : BaseEntity
{
    public string? Name { get; set; }
    public Guid? ProductTypeId { get; set; }
    public ProductType? ProductType { get; set; }
    public Guid? EggProductionSystemId { get; set; }
}
