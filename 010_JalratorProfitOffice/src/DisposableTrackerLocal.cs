namespace Jalrator.Profit.Office
{
    /// <summary>
    /// This class serves as a dummy implementaton of IDisposable which
    /// allows usage of "using" blocks to prevent future modifications
    /// from causing incompatibility with the original code.
    /// </summary>
    public class DisposableTrackerLocal : DisposableTracker
    {
        /// <summary>
        /// Adds nothing to DisposableTracker. Disposing an instance has no effect.
        /// </summary>
        public DisposableTrackerLocal()
        {
        }
    }
}
