/*
 * Resource lookup contract with string and object getters, each also offered with an overload that
 * takes an explicit culture.
 */
using System.Globalization;

namespace EldaNix.Operator.UnifiedDirectory.ResourceManagement
{
    public interface IResourceManager
    {
        string GetString(string name);
        
        string GetString(string name, CultureInfo culture);
        
        object GetObject(string name);
        
        object GetObject(string name, CultureInfo culture);
    }
}
