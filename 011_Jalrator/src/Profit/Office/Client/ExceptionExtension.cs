/*
 * Walks the InnerException chain from ex and returns the first exception whose runtime type is
 * exactly T, or null when the chain ends; a null ex throws at the first GetType call.
 */
using System;

namespace Jalrator.Profit.Office.Client
{
    public static class ExceptionExtension
    {
        public static T FindInnerException<T>(this Exception ex) where T : Exception
        {
            var currentException = ex;
            while (true)
            {
                // An exact type comparison, so a subclass of T is never matched.
                if (currentException.GetType() == typeof(T))
                {
                    return (T)currentException;
                }

                var innerException = currentException.InnerException;
                if (innerException == null)
                {
                    return null;
                }

                if (innerException.GetType() == typeof(T))
                {
                    return (T)innerException;
                }

                currentException = innerException;
            }
        }
    }
}
