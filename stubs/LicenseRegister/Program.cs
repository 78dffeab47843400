/*
 * Stand-in for the licence registration tool, <exe dir>\LicenseRegister.exe, which this machine
 * lacks. The program starts it with its product name (TSB_LicenseRegister_Click) and checks the
 * licence again when it exits. This stand-in registers nothing: it always refuses, so the licence
 * stays absent.
 */
using System;

static class Program
{
    static int Main(string[] args)
    {
        Console.Error.WriteLine("Licence registration refused" + (args.Length > 0 ? " for " + args[0] : "") + ": no licence can be registered here.");
        return 1;
    }
}
