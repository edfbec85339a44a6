using System;
using System.Linq.Expressions;
using System.Windows;

namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Registers a dependency property named after the CLR property the expression points at.
    /// </summary>
    internal static class DependencyPropertyHelper<TOwner>
    {
        public static DependencyProperty CreateProperty<T>(Expression<Func<TOwner, T>> property, T defaultValue = default(T))
        {
            var member = (MemberExpression)property.Body;
            return DependencyProperty.Register(member.Member.Name, typeof(T), typeof(TOwner), new PropertyMetadata(defaultValue));
        }
    }
}
