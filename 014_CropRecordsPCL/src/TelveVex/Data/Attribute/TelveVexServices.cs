/*
 * Defines two marker attributes: one tags a class with a dependency-injection ServiceLifetime,
 * read back through Lifetime, and the other tags an interface. Neither is inherited or repeatable.
 */
using ScrutorLifetimes = Microsoft.Extensions.DependencyInjection.ServiceLifetime;

namespace CropRecordsPCL.TelveVex.Data.Attribute;

[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
public class TelveVexService : System.Attribute
{
    public ScrutorLifetimes Lifetime { get; }

    public TelveVexService(ScrutorLifetimes lifetime)
    {
        Lifetime = lifetime;
    }
}

[AttributeUsage(AttributeTargets.Interface, Inherited = false, AllowMultiple = false)]
public class TelveVexServiceInterface : System.Attribute
{
}
