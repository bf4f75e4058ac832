// Stands in for WPFLocalizeExtension.Extensions.LocExtension of the WPFLocalizeExtension library:
// only GetLocalizedValue, reading the named assembly's embedded resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using WPFLocalizeExtension.Engine;

namespace WPFLocalizeExtension.Extensions
{
    public class LocExtension
    {
        private static readonly Dictionary<string, ResourceManager> _managers = new Dictionary<string, ResourceManager>();

        /// <summary>
        /// Looks up "Assembly:Dictionary:Key" in the resources of the named assembly whose name ends
        /// with ".Dictionary" (such as "Resources.Translation.Translations"), and in its satellite
        /// assemblies, for LocalizeDictionary's culture. Returns default(T) when the assembly, the
        /// dictionary or the key is missing. Keys are matched ignoring case, as the library's resx
        /// provider does by default (the code asks for "Top" and "top", "ULS" and "Uls").
        /// </summary>
        public static T GetLocalizedValue<T>(string key)
        {
            var parts = key.Split(':');
            if (parts.Length != 3)
                return default(T);

            var manager = GetResourceManager(parts[0], parts[1]);
            if (manager == null)
                return default(T);

            object value;
            try
            {
                value = manager.GetObject(parts[2], LocalizeDictionary.Instance.Culture);
            }
            catch (MissingManifestResourceException)
            {
                return default(T);
            }
            return value is T ? (T)value : default(T);
        }

        private static ResourceManager GetResourceManager(string assemblyName, string dictionary)
        {
            var key = assemblyName + ":" + dictionary;
            lock (_managers)
            {
                ResourceManager manager;
                if (_managers.TryGetValue(key, out manager))
                    return manager;

                var assembly = FindAssembly(assemblyName);
                var resourceName = assembly?.GetManifestResourceNames()
                    .FirstOrDefault(n => n == dictionary + ".resources" || n.EndsWith("." + dictionary + ".resources"));
                if (resourceName != null)
                    manager = new ResourceManager(resourceName.Substring(0, resourceName.Length - ".resources".Length), assembly) { IgnoreCase = true };
                _managers[key] = manager;
                return manager;
            }
        }

        private static Assembly FindAssembly(string assemblyName)
        {
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);
            if (assembly != null)
                return assembly;
            try
            {
                return Assembly.Load(assemblyName);
            }
            catch (IOException)
            {
                return null;
            }
            catch (BadImageFormatException)
            {
                return null;
            }
        }
    }
}
