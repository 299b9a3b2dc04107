/*
 * Raised by DBBaseEntityService after an entity without an Id is first saved.
 */
namespace Shared.Events;

public record EntityCreatedEvent<T>(T Entity) : EntityChangedEvent<T>(Entity);
