// Stand-in for the Office host API: the VSTO runtime's ribbon plumbing (Microsoft.Office.Tools.Ribbon
// IRibbonExtension, RibbonCollectionBase and the runtime's ribbon manager). The designer ribbons an
// add-in creates are kept per ribbon factory, so that the add-in's Globals.Ribbons finds them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    /// <summary>
    /// A ribbon made with the ribbon designer.
    /// </summary>
    public interface IRibbonExtension : IDisposable
    {
    }

    /// <summary>
    /// Base of the designer-generated ThisRibbonCollection: the add-in's ribbons by type.
    /// </summary>
    public class RibbonCollectionBase
    {
        private readonly RibbonFactory _factory;

        public RibbonCollectionBase(RibbonFactory factory)
        {
            _factory = factory;
        }

        protected T GetRibbon<T>() where T : IRibbonExtension
        {
            return RibbonManager.GetRibbons(_factory).OfType<T>().FirstOrDefault();
        }
    }

    /// <summary>
    /// What the runtime hands to Office for an add-in's designer ribbons. The host reads the ribbons
    /// themselves through Ribbons.
    /// </summary>
    public class RibbonManager : IRibbonExtensibility
    {
        private static readonly ConditionalWeakTable<RibbonFactory, List<IRibbonExtension>> _ribbons =
            new ConditionalWeakTable<RibbonFactory, List<IRibbonExtension>>();

        public RibbonManager(RibbonFactory factory, IRibbonExtension[] ribbons)
        {
            Ribbons = ribbons;
            GetRibbons(factory).AddRange(ribbons);
        }

        public IRibbonExtension[] Ribbons { get; private set; }

        public string GetCustomUI(string RibbonID)
        {
            return null;
        }

        internal static List<IRibbonExtension> GetRibbons(RibbonFactory factory)
        {
            return _ribbons.GetOrCreateValue(factory);
        }
    }
}
