using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Jalrator.Profit.Office.Client
{
    public static class AssemblyVersioning
    {
        /// <summary>
        /// The versions of the named assemblies: a loaded one is taken as it is, another is loaded
        /// by name; a name that cannot be loaded is left out.
        /// </summary>
        public static AssemblyVersion[] GetAssemblyVersions(IEnumerable<string> assemblyNames)
        {
            var result = new List<AssemblyVersion>();
            Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
            foreach (string assemblyName in assemblyNames)
            {
                Assembly assembly = loaded.FirstOrDefault(a => string.Equals(a.GetName().Name, assemblyName, StringComparison.OrdinalIgnoreCase));
                if (assembly == null)
                {
                    try
                    {
                        assembly = Assembly.Load(assemblyName);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }

                result.Add(new AssemblyVersion { AssemblyName = assemblyName, Version = assembly.GetName().Version.ToString() });
            }

            return result.ToArray();
        }

        public class AssemblyVersion
        {
            public string AssemblyName { get; set; }

            public string Version { get; set; }
        }
    }
}
