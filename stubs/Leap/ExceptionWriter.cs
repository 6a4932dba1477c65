// Stand-in for the outside error writer, which this machine cannot have: appends the time and the
// exception to Exceptions.log beside the program.
using System;
using System.IO;

namespace Leap.Diagnostics
{
    public static class ExceptionWriter
    {
        public static void Record(Exception exception)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Exceptions.log");
            string text = exception == null ? "(no exception object)" : exception.ToString();
            File.AppendAllText(path, string.Format("{0:u}{1}{2}{1}{1}", DateTime.Now, Environment.NewLine, text));
        }
    }
}
