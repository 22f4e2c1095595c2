using System;

namespace Dorrinex2.Logging
{
    /// <summary>
    /// Protokoll eines Laufs auf der Konsole, mit Uhrzeit.
    /// </summary>
    public static class Log
    {
        public static void Info(string message)
        {
            Console.WriteLine("{0:HH:mm:ss} {1}", DateTime.Now, message);
        }
    }
}
