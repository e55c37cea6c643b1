/*
 * Declares a single check of whether an instance is compatible with another value.
 */
namespace JalmeDor.Core.GIS.Contracts;

public interface ICompatible<T>
{
    bool IsCompatibleWith(T other);
}
