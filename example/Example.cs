// Example: opens COM<args[0]> and prints the reply to each further argument.
using System;
using LF_sflash;

class Example
{
    static void Main(string[] args)
    {
        Comms comms = new Comms();

        // Throws if no argument is given or args[0] is not a number; nothing is sent when open
        // fails.
        if (comms.open(int.Parse(args[0])))
        {
            for (int i = 1; i < args.Length; i++)
            {
                Console.WriteLine(comms.txrx(args[i]));
            }

            comms.close();
        }
    }
}
