// Stand-in for the web browser (a host program that can't be had): opens the page it is given with
// the desktop's opener where there is one, else says what it was asked to open.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace IExplore
{
	public class Program
	{
		public static void Main(string[] args)
		{
			string page=string.Join(" ",args).Replace('\\',Path.DirectorySeparatorChar);
			try
			{
				ProcessStartInfo opener=new ProcessStartInfo("xdg-open","\""+page+"\"");
				opener.UseShellExecute=false;
				Process.Start(opener);
			}
			catch(Win32Exception)
			{
				Console.WriteLine("Browser stand-in: asked to open "+page);
			}
		}
	}
}
