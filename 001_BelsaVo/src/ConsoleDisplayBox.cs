/*
 * Writes IDisplayBox messages to the console; DisplayOK ignores lastMsg and prints OK, and errors
 * get an (Error) prefix with no space.
 */
using System;

namespace BelsaVo
{
    public class ConsoleDisplayBox : IDisplayBox
    {
        void IDisplayBox.Display(string msg)
        {
            Console.WriteLine(msg);
        }

        void IDisplayBox.DisplayOK(string lastMsg)
        {
            Console.WriteLine("OK");
        }

        void IDisplayBox.DisplayError(string msg)
        {
            Console.WriteLine("(Error)" + msg);
        }
    }
}
