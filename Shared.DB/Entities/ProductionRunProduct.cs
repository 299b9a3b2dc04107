/*
 * Product of a production run, tied to its production order document.
 */
namespace Shared.Data.Entities;

public class ProductionRunProduct : BaseEntity
{
    public Guid? ProductionOrderDocumentId { get; set; }
    public Document? ProductionOrderDocument { get; set; }
    public Product? Product { get; set; }
}
