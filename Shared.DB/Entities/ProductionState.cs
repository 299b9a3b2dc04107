/*
 * Production state named by Name, saved and read through IProductionStateService.
 */
namespace Shared.Data.Entities;

public class ProductionState : BaseEntity
{
    public string? Name { get; set; }
}
