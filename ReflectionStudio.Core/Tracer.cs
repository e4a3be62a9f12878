/*
 * Writes an error message to standard error, followed on the next line by the exception's text.
 */
using System;

namespace ReflectionStudio.Core
{
    public static class Tracer
    {
        public static void Error(string strMessage, Exception ex)
        {
            Console.Error.WriteLine(strMessage + Environment.NewLine + ex);
        }
    }
}
