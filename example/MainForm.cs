// Example host: the main window of the stand-in for the client-records host program. It loads the
// RMD module and offers its jobs on the selected person and record.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DataNetModule;
using Library;
using RMD;

namespace ExampleHost
{
	/// <summary>
	/// The main window ties one module instance to the example record store. It lists the store's
	/// persons, lists the selected person's records of the module's type, and draws the selected
	/// record's tree box.
	/// </summary>
	public class MainForm : Form
	{
		public Records Host=new Records();
		public ModRMD Module=new ModRMD();
		public ComboBox DropPerson=new ComboBox();
		public ListBox ListRecords=new ListBox();
		public TextBox TextCommand=new TextBox();
		public PictureBox PictureTree=new PictureBox();
		public Label LabelTag=new Label();
		private FlowLayoutPanel buttons=new FlowLayoutPanel();

		public MainForm()
		{
			// The module makes its record calls through Host, so Host is set before any button can
			// start a job.
			Module.Host=Host;
			Text="Example host - "+Module.Comment;
			ClientSize=new Size(640,420);
			DropPerson.DropDownStyle=ComboBoxStyle.DropDownList;
			DropPerson.Bounds=new Rectangle(8,8,300,24);
			// Items are added in Persons() order, so PersonID can map a drop-down index back to a
			// person ID.
			foreach(string id in Host.Persons()) DropPerson.Items.Add(id+" "+Host.Data[id].GetField("NameFirst")+" "+Host.Data[id].GetField("NameLast"));
			DropPerson.SelectedIndexChanged+=delegate { ShowRecords(); };
			ListRecords.Bounds=new Rectangle(8,40,300,200);
			ListRecords.SelectedIndexChanged+=delegate { ShowTree(); };
			buttons.Bounds=new Rectangle(316,8,316,100);
			// Host.New creates a record that is not yet stored and makes it Current before DoAdd
			// runs. Because Children lists only stored records, the new record appears after
			// ShowRecords only if the module has stored it through SetData.
			Button("Add",delegate { Host.New(PersonID,Module); Module.DoAdd(new Packet()); ShowRecords(); });
			// The current record is stored back only when OpenTheData returns true. ShowRecords
			// runs either way, because the if guards only the SetData call.
			Button("Open",delegate { if(Pick() && Module.OpenTheData(Host.GetData(Host.Current))) Host.SetData(Host.GetData(Host.Current)); ShowRecords(); });
			Button("Preview",delegate { if(Pick()) Module.DoAction("Preview"); });
			TextCommand.Text="ViewGraph 0";
			buttons.Controls.Add(TextCommand);
			// The job is read from the text box, for example "ViewGraph 0", and goes through Run
			// so that an exception raised by the module is shown rather than ending the program.
			Button("Action",delegate { if(Pick()) Run(TextCommand.Text); });
			Button("Cut",delegate { Module.CanCut(); });
			Button("Paste",delegate { Module.CanPaste(); });
			LabelTag.Bounds=new Rectangle(316,116,316,20);
			PictureTree.Bounds=new Rectangle(316,140,316,260);
			PictureTree.SizeMode=PictureBoxSizeMode.AutoSize;
			Controls.AddRange(new Control[] {DropPerson,ListRecords,buttons,LabelTag,PictureTree});
			// The store's constructor always adds three persons, so index 0 exists. Setting it
			// raises the handler above, which fills the record list.
			DropPerson.SelectedIndex=0;
		}

		private void Button(string text,EventHandler click)
		{
			Button b=new Button();
			b.Text=text;
			b.Name="Push"+text;
			b.Click+=click;
			buttons.Controls.Add(b);
		}

		/// <summary>
		/// Every call reads Persons() afresh. The index is correct only while that order matches
		/// the order used when the drop-down was filled.
		/// </summary>
		public string PersonID
		{
			get { return Host.Persons()[DropPerson.SelectedIndex]; }
		}

		/// <summary>
		/// List items read "ID tag", so the first word of the item is the record ID, such as "R9".
		/// With nothing selected, Current keeps its old value and the method returns false.
		/// </summary>
		private bool Pick()
		{
			if(ListRecords.SelectedItem==null) return false;
			Host.Current=ListRecords.SelectedItem.ToString().Split()[0];
			return true;
		}

		private void Run(string command)
		{
			try
			{
				Module.DoAction(command);
			}
			catch(Exception e)
			{
				MessageBox.Show(this,e.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Selecting the last item raises SelectedIndexChanged, which draws that record's tree.
		/// With no records there is no selection change, so ShowTree is called directly to clear
		/// the box.
		/// </summary>
		private void ShowRecords()
		{
			ListRecords.Items.Clear();
			foreach(string id in Host.Children(PersonID,Module.Type)) ListRecords.Items.Add(id+" "+Module.MakeTheTag(Host.Data[id]));
			if(ListRecords.Items.Count>0) ListRecords.SelectedIndex=ListRecords.Items.Count-1;
			else ShowTree();
		}

		/// <summary>The tree box of the selected record, captioned with its tag.</summary>
		private void ShowTree()
		{
			// The box and caption are cleared first, so nothing from an earlier record is left
			// when no record is picked.
			PictureTree.Image=null;
			LabelTag.Text=string.Empty;
			if(!Pick()) return;
			ModuleData d=Host.GetData(Host.Current);
			ModuleDraw draw=new ModuleDraw();
			Module.MakeTheDraw(d,draw);
			PictureTree.Image=draw.Image;
			LabelTag.Text=Module.MakeTheTag(d);
		}

		/// <summary>
		/// These are Xlib calls used only by OnShown on Unix platforms.
		/// </summary>
		[DllImport("libX11")] private static extern IntPtr XOpenDisplay(IntPtr name);
		[DllImport("libX11")] private static extern IntPtr XDefaultRootWindow(IntPtr display);
		[DllImport("libX11")] private static extern IntPtr XInternAtom(IntPtr display,string name,bool only_if_exists);
		[DllImport("libX11")] private static extern int XChangeProperty(IntPtr display,IntPtr window,IntPtr property,IntPtr type,int format,int mode,ref IntPtr data,int count);
		[DllImport("libX11")] private static extern int XCloseDisplay(IntPtr display);

		/// <summary>
		/// The module opens its forms over Form.ActiveForm. On X11 that is the root window's
		/// _NET_ACTIVE_WINDOW, which a window manager keeps; Xvfb runs none, so the host marks its
		/// main window active itself (as the host program's window is on its desktop).
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if(Environment.OSVersion.Platform!=PlatformID.Unix) return;
			// A null display name makes Xlib open the display named by the DISPLAY environment
			// variable.
			IntPtr display=XOpenDisplay(IntPtr.Zero);
			IntPtr window=Handle;
			// One 32-bit value is written, the form's window handle. Mode 0 is PropModeReplace, so
			// any earlier active-window value is overwritten.
			XChangeProperty(display,XDefaultRootWindow(display),XInternAtom(display,"_NET_ACTIVE_WINDOW",false),XInternAtom(display,"WINDOW",false),32,0,ref window,1);
			XCloseDisplay(display);
		}

		[STAThread]
		public static void Main()
		{
			Application.Run(new MainForm());
		}
	}
}
