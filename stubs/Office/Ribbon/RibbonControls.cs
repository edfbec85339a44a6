// Stand-in for the Office host API: the VSTO runtime's ribbon components
// (Microsoft.Office.Tools.Ribbon), held in memory; a click comes from the host through PerformClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    /// <summary>
    /// Models ribbon tabs, groups and controls as plain objects whose properties hold whatever is
    /// set, with tabs, groups and controls starting visible and controls enabled. The host's click
    /// is imitated by PerformClick on buttons and split buttons, which VSTO's ribbon controls do
    /// not expose.
    /// </summary>
    public enum RibbonControlIdType
    {
        Custom = 0,
        Office = 1,
    }

    /// <summary>
    /// Names a built-in Office control (such as the Home tab) or a custom one.
    /// </summary>
    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }

        public string OfficeId { get; set; }
    }

    public class RibbonControlEventArgs : EventArgs
    {
        public RibbonControlEventArgs(RibbonControl control)
        {
            Control = control;
        }

        public RibbonControl Control { get; private set; }
    }

    public abstract class RibbonComponent : Component
    {
        public string Name { get; set; }

        public object Tag { get; set; }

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

    public class RibbonTab : RibbonComponent
    {
        private readonly List<RibbonGroup> _groups = new List<RibbonGroup>();

        public RibbonTab()
        {
            ControlId = new RibbonControlId();
            Visible = true;
        }

        public RibbonControlId ControlId { get; private set; }

        public bool Visible { get; set; }

        public IList<RibbonGroup> Groups
        {
            get { return _groups; }
        }

        public string Label { get; set; }
    }

    public class RibbonGroup : RibbonComponent
    {
        private readonly List<RibbonControl> _items = new List<RibbonControl>();

        public RibbonGroup()
        {
            Visible = true;
        }

        public IList<RibbonControl> Items
        {
            get { return _items; }
        }

        public string Label { get; set; }

        public bool Visible { get; set; }
    }

    public abstract class RibbonControl : RibbonComponent
    {
        protected RibbonControl()
        {
            Enabled = true;
            Visible = true;
        }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }
    }

    public class RibbonButton : RibbonControl
    {
        public event EventHandler<RibbonControlEventArgs> Click;

        public RibbonControlSize ControlSize { get; set; }

        public string Description { get; set; }

        public Image Image { get; set; }

        public string Label { get; set; }

        public string OfficeImageId { get; set; }

        public string ScreenTip { get; set; }

        public bool ShowImage { get; set; }

        public string SuperTip { get; set; }

        /// <summary>
        /// What the host does when the user clicks the button: nothing happens while it is
        /// disabled or hidden.
        /// </summary>
        public void PerformClick()
        {
            if (Enabled && Visible)
            {
                Click?.Invoke(this, new RibbonControlEventArgs(this));
            }
        }
    }

    public class RibbonSplitButton : RibbonControl
    {
        private readonly List<RibbonControl> _items = new List<RibbonControl>();

        public event EventHandler<RibbonControlEventArgs> Click;

        public RibbonControlSize ControlSize { get; set; }

        public Image Image { get; set; }

        public IList<RibbonControl> Items
        {
            get { return _items; }
        }

        public string Label { get; set; }

        public bool ShowImage { get; set; }

        /// <summary>
        /// A click on the button half of the split button.
        /// </summary>
        public void PerformClick()
        {
            if (Enabled && Visible)
            {
                Click?.Invoke(this, new RibbonControlEventArgs(this));
            }
        }
    }

    public class RibbonMenu : RibbonControl
    {
        private readonly List<RibbonControl> _items = new List<RibbonControl>();

        public RibbonControlSize ControlSize { get; set; }

        public bool Dynamic { get; set; }

        public Image Image { get; set; }

        public IList<RibbonControl> Items
        {
            get { return _items; }
        }

        public string Label { get; set; }

        public string OfficeImageId { get; set; }

        public bool ShowImage { get; set; }
    }
}
