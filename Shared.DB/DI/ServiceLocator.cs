/*
 * Static holder for the application's service provider. Initialize must run first: calling
 * GetRequiredService before it dereferences null and throws.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Shared.DI.Infrastructure;

public static class ServiceLocator
{
    private static IServiceProvider? _serviceProvider;

    public static void Initialize(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public static T GetRequiredService<T>() where T : notnull
    {
        return _serviceProvider!.GetRequiredService<T>();
    }
}
