/*
 * Id (null until saved), update stamp and soft-delete mark shared by all entities.
 */
namespace Shared.Data.Entities;

public abstract class BaseEntity
{
    public Guid? Id { get; set; }
    public DateTime? UpdatedAt { get; set; }
    public DateTime? DeletedAt { get; set; }
}
