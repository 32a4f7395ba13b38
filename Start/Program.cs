using System;
using System.Collections;
using System.Windows.Forms;
using Library;

namespace RMDStart
{
	/// <summary>
	/// The stand-alone calculator: Scratch mode, or New mode with the argument "New". It starts
	/// again while the form returns Retry (after an update).
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			BaseFormMode mode=BaseFormMode.Scratch;
			if(args.Length>0 && string.Compare(args[0],"New",true)==0) mode=BaseFormMode.New;
			string RPath=new AssemblyInfo().RPath;
			DialogResult result;
			do
			{
				using(Form parent=new Form())
				{
					parent.Tag="Splash";
					result=BaseFormLoad.Invoke(RPath,"RMDForm",parent,mode,new Packet(),new Packet(),new Packet(),new Packet(),new Packet(),new Canvas(),new ArrayList(),null,null,null,null);
				}
			}
			while(result==DialogResult.Retry);
		}
	}
}
