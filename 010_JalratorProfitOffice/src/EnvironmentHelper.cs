/*
 * Reads an environment variable from user scope and falls back to machine scope; the process scope
 * is not consulted.
 */
using System;

namespace Jalrator.Profit.Office
{
    public static class EnvironmentHelper
    {
        public static string GetSystemEnvironmentVariable(string name)
        {
            // Probe "HKCU" first.
            string value = Environment.GetEnvironmentVariable(name, EnvironmentVariableTarget.User);

            // An empty string at user scope is returned as is and hides any machine value.
            if (value != null)
            {
                return value;
            }

            // Continue with "HKLM".
            return Environment.GetEnvironmentVariable(name, EnvironmentVariableTarget.Machine);
        }
    }
}
