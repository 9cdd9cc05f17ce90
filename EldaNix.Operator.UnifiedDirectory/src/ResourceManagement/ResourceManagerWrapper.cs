/*
 * Adapts a WinForms ComponentResourceManager to IResourceManager by forwarding each of the four
 * calls unchanged to the wrapped instance, so code written against the interface can read those
 * resources.
 */
using System.ComponentModel;
using System.Globalization;

namespace EldaNix.Operator.UnifiedDirectory.ResourceManagement
{
    public class ResourceManagerWrapper : IResourceManager
    {
        private readonly ComponentResourceManager _resourceManager;

        /// <summary>
        /// The instance is stored as passed with no null check, so a null argument only fails on
        /// the first lookup.
        /// </summary>
        public ResourceManagerWrapper(ComponentResourceManager resourceManager)
        {
            _resourceManager = resourceManager;
        }

        public string GetString(string name)
        {
            return _resourceManager.GetString(name);
        }

        public string GetString(string name, CultureInfo culture)
        {
            return _resourceManager.GetString(name, culture);
        }

        public object GetObject(string name)
        {
            return _resourceManager.GetObject(name);
        }

        public object GetObject(string name, CultureInfo culture)
        {
            return _resourceManager.GetObject(name, culture);
        }
    }
}
