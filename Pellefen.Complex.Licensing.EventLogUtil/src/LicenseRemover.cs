/*
 * Console entry point that deletes the license event log through EventLogLicense, then waits for
 * Enter before it exits.
 */
using System;
using System.Runtime.CompilerServices;
internal sealed class LicenseRemover
{
    public LicenseRemover() { }
    private static void Main(string[] args) { license.RemoveEventLog(); System.Console.ReadLine(); }
    private static Pellefen.Complex.Licensing.EventLogUtil.EventLogLicense license = new Pellefen.Complex.Licensing.EventLogUtil.EventLogLicense();
}
