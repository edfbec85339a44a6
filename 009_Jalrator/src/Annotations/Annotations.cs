/*
 * Declares flag and condition enums plus a method-only marker attribute; none of them carries
 * behaviour, and the attribute marks Downloader.OnPropertyChanged.
 */
using System;
namespace Jalrator.Annotations
{
    public enum AssertionConditionType
    {
        IS_TRUE = 0,
        IS_FALSE = 1,
        IS_NULL = 2,
        IS_NOT_NULL = 3
    }

    [Flags]
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        /// <summary>
        /// Includes the ModifyExistingContent bit, so its value is 2 | 4 = 6.
        /// </summary>
        UpdatedContent = ModifyExistingContent | 4
    }

    [Flags]
    public enum ImplicitUseKindFlags
    {
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
        /// <summary>
        /// Equals 1 | 2 | 4 = 7 and leaves out InstantiatedNoFixedConstructorSignature.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Itself = 1,
        Members = 2,
        WithMembers = Itself | Members,
        Default = Itself
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
