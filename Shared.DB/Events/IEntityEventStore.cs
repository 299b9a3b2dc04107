/*
 * Contract for registering entity event handlers and raising events; EntityEventStore implements
 * it.
 */
namespace Shared.Events.Interfaces;

public interface IEntityEventStore
{
    void RegisterHandler<TEvent>(Action<TEvent> handler);
    Task Raise<TEvent>(TEvent entityEvent);
}
