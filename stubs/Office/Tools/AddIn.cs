// Stand-in for the Office host API: the VSTO runtime's add-in base (Microsoft.Office.Tools.AddInBase,
// Microsoft.Office.Tools.Factory) and the entry point through which the runtime starts and stops an
// add-in (Microsoft.VisualStudio.Tools.Applications.Runtime). The host hands the add-in a factory
// and a service provider that holds the host items (such as "Application"); the runtime then calls
// Initialize, InitializeDataBindings, asks for the ribbon, FinishInitialization (which raises
// Startup) and, when the host quits, OnShutdown (which raises Shutdown).
using System;
using System.ComponentModel;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    /// <summary>
    /// Marks the class the runtime starts in an add-in assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }

    /// <summary>
    /// The calls the runtime makes on the startup object, in this order. FinishInitialization of a
    /// designer-made startup object hooks its handlers and calls OnStartup.
    /// </summary>
    public interface IEntryPoint
    {
        void Initialize(IServiceProvider hostContext);

        void InitializeDataBindings();

        void FinishInitialization();

        void OnShutdown();
    }

    /// <summary>
    /// The services an add-in hands to its host, such as its ribbon (asked for by the Guid of
    /// Microsoft.Office.Core.IRibbonExtensibility).
    /// </summary>
    public interface IAddInExtension
    {
        object RequestService(Guid serviceGuid);
    }

    /// <summary>
    /// Looks up a host item (the Application object) by its cookie.
    /// </summary>
    public interface IHostItemProvider
    {
        object GetHostObject(Type primaryType, string primaryCookie);
    }
}

namespace Microsoft.Office.Tools
{
    /// <summary>
    /// What the runtime hands an add-in to create its host-specific objects.
    /// </summary>
    public interface Factory
    {
        RibbonFactory GetRibbonFactory();
    }

    /// <summary>
    /// The runtime's factory: one ribbon factory per add-in.
    /// </summary>
    public class FactoryBase : Factory
    {
        private readonly RibbonFactory _ribbonFactory = new RibbonFactory();

        public RibbonFactory GetRibbonFactory()
        {
            return _ribbonFactory;
        }
    }

    /// <summary>
    /// Base of an add-in's startup object (ThisAddIn).
    /// </summary>
    public class AddInBase : Component, IEntryPoint, IAddInExtension
    {
        private readonly Factory _factory;
        private IServiceProvider _serviceProvider;

        public AddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            _factory = factory;
            _serviceProvider = serviceProvider;
            PrimaryCookie = primaryCookie;
            Identifier = identifier;
        }

        public event EventHandler Startup;

        public event EventHandler Shutdown;

        public string Identifier { get; private set; }

        public string PrimaryCookie { get; private set; }

        protected virtual void Initialize()
        {
        }

        protected virtual void InitializeDataBindings()
        {
        }

        protected virtual void FinishInitialization()
        {
        }

        protected virtual void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShutdown()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The designer ribbons of the add-in. Without an override there are none.
        /// </summary>
        protected virtual IRibbonExtension[] CreateRibbonObjects()
        {
            return new IRibbonExtension[0];
        }

        /// <summary>
        /// The ribbon handed to Office: by default the designer ribbons from CreateRibbonObjects,
        /// registered with the add-in's ribbon factory so that RibbonCollectionBase finds them.
        /// </summary>
        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new RibbonManager(_factory.GetRibbonFactory(), CreateRibbonObjects());
        }

        protected virtual object RequestService(Guid serviceGuid)
        {
            if (serviceGuid == typeof(IRibbonExtensibility).GUID)
            {
                return CreateRibbonExtensibilityObject();
            }

            return null;
        }

        protected T GetHostItem<T>(Type primaryType, string primaryCookie)
        {
            var provider = (IHostItemProvider)_serviceProvider.GetService(typeof(IHostItemProvider));
            return (T)provider.GetHostObject(primaryType, primaryCookie);
        }

        void IEntryPoint.Initialize(IServiceProvider hostContext)
        {
            _serviceProvider = hostContext;
            Initialize();
        }

        void IEntryPoint.InitializeDataBindings()
        {
            InitializeDataBindings();
        }

        void IEntryPoint.FinishInitialization()
        {
            FinishInitialization();
        }

        void IEntryPoint.OnShutdown()
        {
            OnShutdown();
        }

        object IAddInExtension.RequestService(Guid serviceGuid)
        {
            return RequestService(serviceGuid);
        }
    }
}
