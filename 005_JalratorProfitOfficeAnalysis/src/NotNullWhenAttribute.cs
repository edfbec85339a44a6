namespace System.Diagnostics.CodeAnalysis
{
    /// <summary>
    /// The net48 framework has no public NotNullWhenAttribute; the compiler takes this one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class NotNullWhenAttribute : Attribute
    {
        public NotNullWhenAttribute(bool returnValue)
        {
            ReturnValue = returnValue;
        }

        public bool ReturnValue { get; }
    }
}
