/*
 * Base event carrying a changed entity; a handler registered for it receives both created and
 * updated events.
 */
namespace Shared.Events;

public abstract record EntityChangedEvent<T>(T Entity);
