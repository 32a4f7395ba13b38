using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Library;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

namespace RMD.Tests
{
	/// <summary>Drives the windows from timers while their modal loops run, so no dialog stays open.</summary>
	public static class Ui
	{
		public static readonly string RPath=new AssemblyInfo().RPath;

		/// <summary>Starts a test with settings and saved cases of its own: a new settings folder.</summary>
		public static void Fresh()
		{
			string home=Path.Combine(Path.GetTempPath(),"rmd-tests-"+Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME",home);
		}

		/// <summary>
		/// Each step waits until the window ready for it holds its text in its caption: the innermost
		/// open dialog, whose modal loop runs, so a window under a dialog that is still closing is not
		/// taken. A step that throws gives up at once. Dispose it when the windows have returned: that
		/// stops it, so nothing of it acts on the next test, and throws what a step threw.
		/// </summary>
		public static Script Steps(params object[] steps)
		{
			return new Script(steps);
		}

		public sealed class Script : IDisposable
		{
			private Queue<object> queue;
			private Timer timer=new Timer();
			private DateTime limit=DateTime.Now.AddSeconds(60);
			private bool dispatched;
			private Exception error;

			public Script(object[] steps)
			{
				queue=new Queue<object>(steps);
				timer.Interval=150;
				timer.Tick+=Tick;
				timer.Start();
			}

			private void Tick(object sender,EventArgs e)
			{
				if(DateTime.Now>=limit) { GiveUp(); return; }
				if(queue.Count==0 || dispatched) return;
				Form form=Ready();
				if(form==null || !form.Text.Contains((string)queue.Peek())) return;
				queue.Dequeue();
				Action<Form> act=(Action<Form>)queue.Dequeue();
				Dispatch(form,delegate
				{
					try { act(form); }
					catch(Exception x) { error=x; limit=DateTime.MinValue; }
				});
			}

			/// <summary>
			/// Acts on the window after this tick, once: the act may open a dialog of its own, and
			/// the timer goes on ticking inside that dialog's modal loop for the next steps.
			/// </summary>
			private void Dispatch(Form form,MethodInvoker act)
			{
				dispatched=true;
				form.BeginInvoke((MethodInvoker)delegate { dispatched=false; act(); });
			}

			/// <summary>
			/// The last visible dialog, when the innermost modal loop running is its own: a dialog
			/// that has closed is gone from the open forms, but its loop (Mono's Application.RunLoop,
			/// one a dialog) may still run for a while, and a step must not act on the window under it.
			/// </summary>
			private static Form Ready()
			{
				Form form=null;
				int open=0, loops=0;
				foreach(Form f in Application.OpenForms) if(f.Visible && f.Modal) { form=f; open++; }
				foreach(StackFrame frame in new StackTrace().GetFrames()) if(frame.GetMethod().Name=="RunLoop") loops++;
				return open==loops ? form : null;
			}

			/// <summary>
			/// Answers No on the dialog ready for it, or closes it, one a tick, until none is left, so the
			/// test ends and fails. It acts after the tick, as a step does: closing may ask a question.
			/// </summary>
			private void GiveUp()
			{
				Form form=Ready();
				if(form==null || dispatched) return;
				Dispatch(form,delegate
				{
					try { Press(form,"No"); } catch { form.DialogResult=DialogResult.Abort; }
				});
			}

			public void Dispose()
			{
				timer.Dispose();
				if(error!=null) throw new Exception("A step failed",error);
			}
		}

		public static T Get<T>(object o,string name)
		{
			FieldInfo f=o.GetType().GetField(name,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
			return (T)f.GetValue(o);
		}

		public static object Call(object o,string name,params object[] args)
		{
			return o.GetType().GetMethod(name,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic).Invoke(o,args);
		}

		/// <summary>Clicks a menu item, or a button after turning to its tab, that the form holds in a field.</summary>
		public static void Click(object form,string name)
		{
			object c=Get<object>(form,name);
			if(c is MenuItem) { ((MenuItem)c).PerformClick(); return; }
			for(Control p=(Control)c;p!=null;p=p.Parent) if(p is TabPage) ((TabControl)p.Parent).SelectedTab=(TabPage)p;
			((Button)c).PerformClick();
		}

		/// <summary>Presses the button of a dialog (a message box too) that shows this text.</summary>
		public static void Press(Form dialog,string text)
		{
			foreach(Button b in Buttons(dialog))
			{
				if(b.Text.Replace("&","")==text) { b.PerformClick(); return; }
			}
			throw new Exception("No button \""+text+"\" on \""+dialog.Text+"\"");
		}

		private static IEnumerable<Button> Buttons(Control c)
		{
			foreach(Control child in c.Controls)
			{
				if(child is Button) yield return (Button)child;
				foreach(Button b in Buttons(child)) yield return b;
			}
		}

		public static DialogResult Open(BaseFormMode mode,Packet person,Packet data_in,Packet data_out,Packet opt)
		{
			using(Form parent=new Form())
			{
				parent.Tag="Splash";
				return BaseFormLoad.Invoke(RPath,"RMDForm",parent,mode,new Packet(),person,data_in,data_out,opt,new Canvas(),new ArrayList(),null,null,null,null);
			}
		}

		public static DialogResult Open(BaseFormMode mode)
		{
			return Open(mode,new Packet(),new Packet(),new Packet(),new Packet());
		}

		/// <summary>Fills the Advisor, Client and RMD tabs of an open calculator window.</summary>
		public static void Fill(Form f,string first,DateTime dob,int year,string value)
		{
			Get<TextBox>(f,"TextAgentNameFirst").Text="Ann";
			Get<TextBox>(f,"TextAgentNameLast").Text="Adviser";
			Get<TextBox>(f,"TextAgentAgency").Text="Example Advisors";
			Get<TextBox>(f,"TextClientNameFirst").Text=first;
			Get<TextBox>(f,"TextClientNameLast").Text="Smith";
			Get<CheckBox>(f,"CheckClientDOB").Checked=true;
			Get<CtrlDate>(f,"DateClientDOB").Value=dob;
			Call(f,"DateClientDOB_Leave",null,EventArgs.Empty);
			Get<ComboBox>(f,"DropCalcYear").SelectedItem=year;
			Get<TextBox>(f,"TextAccountValue").Text=value;
		}
	}
}
