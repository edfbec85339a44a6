// Stand-in for the Office host API: the VSTO runtime's ribbon (Microsoft.Office.Tools.Ribbon),
// a plain in-memory model of a ribbon with its tabs, groups and controls.
using System.Collections.Generic;
using System.ComponentModel;

namespace Microsoft.Office.Tools.Ribbon
{
    /// <summary>
    /// Base of a designer-made ribbon. Disposing it raises Disposed.
    /// </summary>
    public class RibbonBase : Component, IRibbonExtension
    {
        private readonly List<RibbonTab> _tabs = new List<RibbonTab>();

        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
        }

        public RibbonFactory Factory { get; private set; }

        public string Name { get; set; }

        public string RibbonType { get; set; }

        public IList<RibbonTab> Tabs
        {
            get { return _tabs; }
        }

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }
    }

    /// <summary>
    /// Creates the ribbon's components, as the VSTO runtime hands a factory to each ribbon.
    /// </summary>
    public class RibbonFactory
    {
        public RibbonTab CreateRibbonTab()
        {
            return new RibbonTab();
        }

        public RibbonGroup CreateRibbonGroup()
        {
            return new RibbonGroup();
        }

        public RibbonButton CreateRibbonButton()
        {
            return new RibbonButton();
        }

        public RibbonMenu CreateRibbonMenu()
        {
            return new RibbonMenu();
        }
    }
}
