// Stand-in for the maker's application framework (Quasalia.Framework): finds the classes carrying
// an attribute in the loaded assemblies whose names contain none of the excludes (only those that
// can use the attribute: its own assembly and the ones referencing it).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Quasalia.Framework.Core.Bootstrap
{
    public interface IAttributedTypeDiscoveryService
    {
        IEnumerable<Type> DiscoverAttributedTypes<TAttribute>() where TAttribute : Attribute;
    }

    public class AttributedTypeDiscoveryService : IAttributedTypeDiscoveryService
    {
        private readonly AssemblyDiscovery _assemblyDiscovery;

        public AttributedTypeDiscoveryService(AssemblyDiscovery assemblyDiscovery)
        {
            _assemblyDiscovery = assemblyDiscovery;
        }

        public IEnumerable<Type> DiscoverAttributedTypes<TAttribute>() where TAttribute : Attribute
        {
            var attributeAssembly = typeof(TAttribute).Assembly;
            var attributeAssemblyName = attributeAssembly.GetName().Name;
            return _assemblyDiscovery.GetAssemblies()
                .Where(a => a == attributeAssembly || a.GetReferencedAssemblies().Any(r => r.Name == attributeAssemblyName))
                .SelectMany(GetTypes)
                .Where(t => t.IsClass && t.IsDefined(typeof(TAttribute), false));
        }

        private static IEnumerable<Type> GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Types whose base types cannot be loaded here are skipped.
                return e.Types.Where(t => t != null);
            }
        }
    }

    public class AssemblyDiscovery
    {
        private readonly string[] _excludes;

        public AssemblyDiscovery(string[] excludes)
        {
            _excludes = excludes ?? new string[0];
        }

        public IEnumerable<Assembly> GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && !_excludes.Any(x => a.FullName.Contains(x)));
        }
    }
}
