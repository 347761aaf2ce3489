// The start program: options, then commands from standard input, one a line (see README).
using System;

namespace Host
{
    static class Program
    {
        /// <summary>
        /// Returns 2 with the message and the usage line on standard error when HostOptions.Parse
        /// throws; for example, a trailing --gate gives "missing value for --gate". Otherwise
        /// returns 0 once the runner has read all commands.
        /// </summary>
        static int Main(string[] args)
        {
            HostOptions options;
            try
            {
                options = HostOptions.Parse(args);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine("usage: Host [--data DIR] [--platform NAME] [--scene Logo|Menu|LoveMachine|ArmCreateTest] [--gate N] [--seed N] < commands");
                return 2;
            }
            CommandRunner runner = new CommandRunner(options, Console.Out);
            runner.RunAll(Console.In);
            return 0;
        }
    }
}
