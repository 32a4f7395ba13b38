/*
 * Opens the calculator in Scratch mode and lets Ui.Steps act on each window whose caption holds
 * the given text, checking the caption, tabs and defaults and that Enter in a text box leaves the
 * window open. Each test first calls Ui.Fresh for a new settings folder, and each script ends with
 * Exit so Ui.Open returns.
 */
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
			// One entry for each year from 2001 through the current year.
			Assert.Equal(DateTime.Today.Year-2001+1,years);
		}

		[Fact]
		public void EnterInATextBoxLeavesTheWindowOpen()
		{
			Ui.Fresh();
			bool open=false;
			using(Ui.Steps(
				"Edition",(Action<Form>)delegate(Form f)
				{
					TextBox name=Ui.Get<TextBox>(f,"TextAgentNameFirst");
					// The key-down message for Enter goes through PreProcessMessage; the next step
					// runs on a later tick and records whether the window is still visible.
					Message enter=Message.Create(name.Handle,0x100,(IntPtr)Keys.Enter,IntPtr.Zero);
					name.PreProcessMessage(ref enter);
				},
				"Edition",(Action<Form>)delegate(Form f)
				{
					open=f.Visible;
					Ui.Click(f,"MainFileExit");
				}))
				Ui.Open(BaseFormMode.Scratch);
			Assert.True(open);
		}
	}
}
