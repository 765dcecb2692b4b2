/*
 * Calls RemoveEventLog once on a static EventLogLicense, then waits for a line of console input
 * before exiting.
 */
using System;

namespace Pellefen.Complex.Licensing.EventLogUtil
{
    class Program
    {
        static EventLogLicense ell = new EventLogLicense();
        static void Main(string[] args)
        {
            ell.RemoveEventLog();

            Console.ReadLine();
        }
    }
}
