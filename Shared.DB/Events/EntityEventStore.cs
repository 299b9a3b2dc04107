/*
 * In-memory publish/subscribe for entity events. Raise calls matching handlers synchronously, in
 * registration order. A handler matches when the event is an instance of its type, so a handler
 * for EntityChangedEvent<Lot> also receives EntityCreatedEvent<Lot>.
 */
using Shared.Events.Interfaces;

namespace Shared.Events;

public class EntityEventStore : IEntityEventStore
{
    private readonly List<(Type EventType, Action<object> Handler)> _handlers = new();

    public void RegisterHandler<TEvent>(Action<TEvent> handler)
    {
        _handlers.Add((typeof(TEvent), entityEvent => handler((TEvent)entityEvent)));
    }

    public Task Raise<TEvent>(TEvent entityEvent)
    {
        // The loop runs over a copy, so a handler can register another handler without breaking
        // the iteration.
        foreach (var (eventType, handler) in _handlers.ToList())
        {
            if (eventType.IsInstanceOfType(entityEvent))
                handler(entityEvent!);
        }
        return Task.CompletedTask;
    }
}
