/*
 * Applies each argument in turn by reflection on the destination's type and stops at the first one
 * that fails, printing to the console a usage list built from the type's public properties.
 * Arguments applied before the failure stay set on the destination.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace Dalnelio.WebFillerLite.Utilities
{
    /// <summary>
    /// Fills an object's public properties from /name:value (or -name:value) arguments; /name sets a
    /// bool property. Names match in any case; the value starts after the first colon.
    /// </summary>
    public static class Parser
    {
        public static bool ParseArgumentsWithUsage(string[] args, object destination)
        {
            foreach (string arg in args)
            {
                if (!ParseArgument(arg, destination))
                {
                    WriteUsage(destination);
                    return false;
                }
            }
            return true;
        }

        private static bool ParseArgument(string arg, object destination)
        {
            // Rejects text shorter than a switch character plus one name character, and text that
            // starts with neither / nor -.
            if (arg.Length < 2 || (arg[0] != '/' && arg[0] != '-'))
            {
                return false;
            }
            int colon = arg.IndexOf(':');
            // For /Username:a:b the name is Username and, because only the first colon splits, the
            // value is a:b.
            string name = colon < 0 ? arg.Substring(1) : arg.Substring(1, colon - 1);
            PropertyInfo property = destination.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (property == null)
            {
                return false;
            }
            if (colon < 0)
            {
                // A bare switch sets only bool properties, so /Username alone fails.
                if (property.PropertyType != typeof(bool))
                {
                    return false;
                }
                property.SetValue(destination, true, null);
                return true;
            }
            try
            {
                // A value for a bool property must parse as true or false; any other text throws
                // FormatException and fails the argument.
                property.SetValue(destination, Convert.ChangeType(arg.Substring(colon + 1), property.PropertyType, CultureInfo.InvariantCulture), null);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        private static void WriteUsage(object destination)
        {
            Console.WriteLine("Usage:");
            foreach (PropertyInfo property in destination.GetType().GetProperties())
            {
                Console.WriteLine(property.PropertyType == typeof(bool) ? "  /{0}" : "  /{0}:<value>", property.Name);
            }
        }
    }
}
