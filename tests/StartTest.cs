using System;
using System.Windows.Forms;
using Library;
using Xunit;

namespace RMD.Tests
{
	public class StartTest
	{
		[Fact]
		public void ScratchOpensTheCalculatorWindow()
		{
			Ui.Fresh();
			string caption=null, tabs=null, state=null;
			int years=0;
			using(Ui.Steps("Edition",(Action<Form>)delegate(Form f)
			{
				caption=f.Text;
				foreach(TabPage p in Ui.Get<TabControl>(f,"TabMain").TabPages) tabs+=p.Text+" ";
				state=Ui.Get<ComboBox>(f,"DropClientState").Text;
				years=Ui.Get<ComboBox>(f,"DropCalcYear").Items.Count;
				Ui.Click(f,"MainFileExit");
			}))
				Assert.Equal(DialogResult.Cancel,Ui.Open(BaseFormMode.Scratch));
			Assert.Equal("Required Minimum Distribution Calculator - TelnoVio, Inc. Edition",caption);
			Assert.Equal("Advisor Client RMD Preview ",tabs);
			Assert.Equal("CA",state);
			Assert.Equal(DateTime.Today.Year-2001+1,years);
		}
	}
}
