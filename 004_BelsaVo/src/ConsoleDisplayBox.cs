/*
 * Implements IDisplayBox by writing to the console; the success call always prints a fixed OK and
 * ignores its lastMsg argument.
 */
using System;
using BelsaVo;
using System.Windows.Forms;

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
