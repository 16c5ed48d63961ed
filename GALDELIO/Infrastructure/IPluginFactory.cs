/*
 * Contract for building an object of class type X from a file and a type name.
 */
namespace Infrastructure
{
    public interface IPluginFactory<X> where X : class
    {
        X CreateObject(string file, string Typename);
    }
}
