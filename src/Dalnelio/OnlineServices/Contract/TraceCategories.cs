/*
 * Holds the string labels used to tag trace output as errors, warnings, method entry or exit, or
 * plain trace lines.
 */
namespace Dalnelio.OnlineServices.Contract
{
    public static class TraceCategories
    {
        public static string Error = "ERROR";
        public static string Warning = "WARNING";
        public static string MethodEntry = "ENTER";
        public static string MethodExit = "EXIT";
        public static string Trace = "TRACE";
    }
}
