/*
 * Event data reporting whether managed mode is now on or off, fixed at construction.
 */
using System;

namespace Jalrator.Profit.Office.Analysis {
    internal class ManagedModeChangedEventArgs : EventArgs {
        public ManagedModeChangedEventArgs(bool isManaged) {
            IsManaged = isManaged;
        }

        public bool IsManaged { get; private set; }
    }
}
