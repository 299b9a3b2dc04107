/*
 * Egg production system, referenced by lots, identified by Id and named by Name.
 */
namespace Shared.Data.Entities;

public class EggProductionSystem : BaseEntity
{
    public string? Name { get; set; }
}
