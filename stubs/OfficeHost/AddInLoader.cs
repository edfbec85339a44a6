// Stand-in for the Office host: how the VSTO runtime loads an add-in assembly and starts and stops
// its startup object (ThisAddIn).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace OfficeHost
{
    /// <summary>
    /// One started add-in: its startup object and the ribbon it handed to Office.
    /// </summary>
    public class LoadedAddIn
    {
        internal LoadedAddIn(string name, AddInBase addIn, IRibbonExtensibility ribbon)
        {
            Name = name;
            AddIn = addIn;
            Ribbon = ribbon;
        }

        public string Name { get; private set; }

        public AddInBase AddIn { get; private set; }

        /// <summary>
        /// What the add-in handed to Office as its ribbon; null when it has none.
        /// </summary>
        public IRibbonExtensibility Ribbon { get; private set; }

        /// <summary>
        /// The designer ribbons, when the add-in made its ribbon with the designer.
        /// </summary>
        public IRibbonExtension[] DesignerRibbons
        {
            get { return (Ribbon as RibbonManager)?.Ribbons ?? new IRibbonExtension[0]; }
        }

        /// <summary>
        /// What the runtime does when Office quits: the add-in's Shutdown runs, then it is disposed.
        /// </summary>
        public void Shutdown()
        {
            try
            {
                ((IEntryPoint)AddIn).OnShutdown();
            }
            finally
            {
                AddIn.Dispose();
            }
        }
    }

    public static class AddInLoader
    {
        private static readonly List<string> _addInFolders = new List<string>();

        /// <summary>
        /// Loads the add-in assembly and starts its startup object as the VSTO runtime does: the
        /// object is made with the host's factory, Initialize takes the host items (the
        /// application), the ribbon is asked for, and FinishInitialization raises Startup.
        /// </summary>
        public static LoadedAddIn Start(string assemblyPath, object application)
        {
            if (_addInFolders.Count == 0)
            {
                AppDomain.CurrentDomain.AssemblyResolve += ResolveFromAddInFolders;
            }

            _addInFolders.Add(Path.GetDirectoryName(Path.GetFullPath(assemblyPath)));
            Assembly assembly = Assembly.LoadFrom(assemblyPath);
            Type startupType = LoadableTypes(assembly)
                .FirstOrDefault(t => t.GetCustomAttributes(typeof(StartupObjectAttribute), false).Any() && typeof(AddInBase).IsAssignableFrom(t));
            if (startupType == null)
            {
                throw new InvalidOperationException(assemblyPath + " holds no add-in startup object.");
            }

            ConstructorInfo constructor = startupType.GetConstructors().Single();
            Type factoryType = constructor.GetParameters()[0].ParameterType;
            object factory = Activator.CreateInstance(FindImplementation(factoryType));
            var services = new HostServices(application);
            var addIn = (AddInBase)constructor.Invoke(new object[] { factory, services });

            var entryPoint = (IEntryPoint)addIn;
            entryPoint.Initialize(services);
            entryPoint.InitializeDataBindings();
            var ribbon = (IRibbonExtensibility)((IAddInExtension)addIn).RequestService(typeof(IRibbonExtensibility).GUID);
            entryPoint.FinishInitialization();

            return new LoadedAddIn(assembly.GetName().Name, addIn, ribbon);
        }

        /// <summary>
        /// The assembly's types that load here: types built on a framework the host lacks (WPF under
        /// Mono) are left out.
        /// </summary>
        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// The runtime gives an add-in its own folder as the application base, with the binding
        /// redirects of its configuration: an assembly the add-in asks for (in whatever version) is
        /// taken from the add-in's folder.
        /// </summary>
        private static Assembly ResolveFromAddInFolders(object sender, ResolveEventArgs args)
        {
            string fileName = new AssemblyName(args.Name).Name + ".dll";
            string path = _addInFolders.Select(folder => Path.Combine(folder, fileName)).FirstOrDefault(File.Exists);
            return path == null ? null : Assembly.LoadFrom(path);
        }

        /// <summary>
        /// The runtime's factory for the host the add-in was made for, taken from the type its
        /// startup object asks for.
        /// </summary>
        private static Type FindImplementation(Type factoryType)
        {
            return factoryType.Assembly.GetTypes()
                .Single(t => factoryType.IsAssignableFrom(t) && t.IsClass && !t.IsAbstract);
        }

        private class HostServices : IServiceProvider, IHostItemProvider
        {
            private readonly object _application;

            public HostServices(object application)
            {
                _application = application;
            }

            public object GetService(Type serviceType)
            {
                return serviceType == typeof(IHostItemProvider) ? this : null;
            }

            public object GetHostObject(Type primaryType, string primaryCookie)
            {
                if (primaryCookie == "Application" && primaryType.IsInstanceOfType(_application))
                {
                    return _application;
                }

                throw new ArgumentException("No host item " + primaryCookie + " of type " + primaryType);
            }
        }
    }
}
