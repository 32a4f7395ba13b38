/*
 * Saves a filled-in case through the File menu, empties the form with New, and reopens the case
 * from the Open dialog, checking its list row, restored fields and notes. The second test opens
 * New mode twice in one settings folder, so values typed before Exit must come back on the next
 * opening.
 */
using System;
using System.Windows.Forms;
using Library;
using Xunit;

namespace RMD.Tests
{
	/// <summary>Cases kept through the File menu and the New mode default.</summary>
	public class StoreTest
	{
		[Fact]
		public void SavedCaseOpensWithItsValuesAndNotes()
		{
			Ui.Fresh();
			string emptied=null, listed=null, first=null, value=null, notes=null;
			DateTime dob=DateTime.MinValue;
			using(Ui.Steps(
				"Edition",(Action<Form>)delegate(Form f)
				{
					Ui.Fill(f,"John",new DateTime(1935,3,15),2010,"100000");
					Ui.Click(f,"PushNotes");
				},
				"Client Notes",(Action<Form>)delegate(Form f)
				{
					Ui.Get<TextBox>(f,"TextNotes").Text="Prefers December withdrawals";
					Ui.Press(f,"OK");
				},
				"Edition",(Action<Form>)delegate(Form f)
				{
					Ui.Click(f,"MainFileSave");
					Ui.Click(f,"MainFileNew");
					emptied=Ui.Get<TextBox>(f,"TextClientNameFirst").Text;
					Ui.Click(f,"MainFileOpen");
				},
				"Open",(Action<Form>)delegate(Form f)
				{
					// The case list is taken as the dialog's last control, by position.
					ListView view=(ListView)f.Controls[f.Controls.Count-1];
					foreach(ListViewItem item in view.Items) foreach(ListViewItem.ListViewSubItem sub in item.SubItems) listed+=sub.Text+"|";
					Ui.Press(f,"OK");
				},
				"Edition",(Action<Form>)delegate(Form f)
				{
					first=Ui.Get<TextBox>(f,"TextClientNameFirst").Text;
					dob=Ui.Get<CtrlDate>(f,"DateClientDOB").Value;
					value=Ui.Get<TextBox>(f,"TextAccountValue").Text;
					// The notes are held in a form field, not a control, so they are read by
					// reflection.
					notes=Ui.Get<string>(f,"client_notes");
					Ui.Click(f,"MainFileExit");
				}))
				Ui.Open(BaseFormMode.Scratch);
			Assert.Equal(string.Empty,emptied);
			// One row per saved case, subitems joined by "|": client name, role and calculation
			// year.
			Assert.Equal("Smith, John|Original Planholder|2010|",listed);
			Assert.Equal("John",first);
			Assert.Equal(new DateTime(1935,3,15),dob);
			// The value typed as 100000 comes back formatted as currency.
			Assert.Equal("$100,000",value);
			Assert.Equal("Prefers December withdrawals",notes);
		}

		[Fact]
		public void NewModeKeepsTheInputsOnClosing()
		{
			Ui.Fresh();
			using(Ui.Steps("Edition",(Action<Form>)delegate(Form f)
			{
				Ui.Fill(f,"Jane",new DateTime(1940,7,1),2012,"250000");
				Ui.Click(f,"MainFileExit");
			}))
				Ui.Open(BaseFormMode.New);
			// Fresh ran once, so this second opening reads the same settings folder as the first.
			string first=null, value=null;
			using(Ui.Steps("Edition",(Action<Form>)delegate(Form f)
			{
				first=Ui.Get<TextBox>(f,"TextClientNameFirst").Text;
				value=Ui.Get<TextBox>(f,"TextAccountValue").Text;
				Ui.Click(f,"MainFileExit");
			}))
				Ui.Open(BaseFormMode.New);
			Assert.Equal("Jane",first);
			Assert.Equal("$250,000",value);
		}
	}
}
