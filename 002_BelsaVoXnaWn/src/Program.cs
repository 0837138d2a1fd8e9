/*
 * Entry point: it returns at once if the already-running check fails; otherwise it stores the
 * arguments and domain, shows the starting form, hooks unhandled exceptions and runs GameForm.
 */
using System;
using System.Windows.Forms;

namespace BelsaVo.Xna.Wn
{
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			if (!ProgramStarter.Check程序是否已经运行())
			{
				return;
			}

			ProgramStarter.SetProgramArgs(args);
			ProgramStarter.MainDomain = AppDomain.CurrentDomain;
			StartingForm.ShowForm();
			ProgramStarter.MainDomain.UnhandledException += ProgramStarter.CurrentDomain_UnhandledException;
			Application.Run(new GameForm());
		}
	}
}
