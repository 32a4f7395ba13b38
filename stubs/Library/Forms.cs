// Stand-in for the maker's framework library (outside code that can't be had): its small dialogs
// (notes, about, output preview, graph, tutorial show).
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Library
{
	/// <summary>A dialog form whose layout is kept through Init; Escape closes it.</summary>
	public class LibForm : Form
	{
		public InitFile Init=new InitFile();

		public LibForm(string name,int width,int height,float factor)
		{
			Name=name;
			Font=new Font(Font.FontFamily,Font.Size*factor);
			ClientSize=new Size((int)(width*factor),(int)(height*factor));
			StartPosition=FormStartPosition.CenterParent;
			ShowInTaskbar=false;
			KeyPreview=true;
			KeyDown+=delegate(object sender,KeyEventArgs e) { if(e.KeyCode==Keys.Escape) Close(); };
			Load+=delegate { Init.FormLoad(this); };
			FormClosed+=delegate { Init.FormSave(this); };
		}
	}

	public class FormEditNotes : LibForm
	{
		public TextBox TextNotes=new TextBox();

		public FormEditNotes(float factor):
			base("FormEditNotes",400,300,factor)
		{
			Text="Client Notes";
			TextNotes.Multiline=true;
			TextNotes.AcceptsReturn=true;
			TextNotes.ScrollBars=ScrollBars.Vertical;
			TextNotes.Bounds=new Rectangle(4,4,ClientSize.Width-8,ClientSize.Height-(int)(40*factor));
			TextNotes.Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
			Controls.Add(TextNotes);
			MyStore.AddButton(this,"OK",DialogResult.OK,ClientSize.Width/2-(int)(70*factor),factor);
			CancelButton=MyStore.AddButton(this,"Cancel",DialogResult.Cancel,ClientSize.Width/2+(int)(6*factor),factor);
		}
	}

	/// <summary>Product, version, registration and links; the caller sets the caption "About product".</summary>
	public class FormAbout : LibForm
	{
		private FlowLayoutPanel panel=new FlowLayoutPanel();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FormAbout(string res_file,string code,string date_on,string date_off,string update_next,ArrayList links):
			base("FormAbout",360,300,1f)
		{
			panel.Dock=DockStyle.Fill;
			panel.FlowDirection=FlowDirection.TopDown;
			panel.AutoScroll=true;
			Controls.Add(panel);
			try
			{
				string image=Path.GetTempFileName();
				new ResLoad().Extract(res_file+"|About.BMP",image);
				using(Image i=Image.FromFile(image)) Add(new PictureBox() {Image=new Bitmap(i),SizeMode=PictureBoxSizeMode.AutoSize});
				File.Delete(image);
			}
			catch
			{
				// No picture
			}
			Label product=Line(string.Empty);
			TextChanged+=delegate { product.Text=Text.StartsWith("About ") ? Text.Substring(6) : Text; };
			Line("Version "+Assembly.GetCallingAssembly().GetName().Version);
			if(code.Length>0) Line("Registration: "+code);
			if(date_on.Length>0 || date_off.Length>0) Line("Registered from "+date_on+" to "+date_off);
			if(update_next.Length>0) Line("Next update check: "+update_next);
			foreach(string link in links)
			{
				string[] part=link.Split(new char[] {','},2);
				LinkLabel l=new LinkLabel();
				l.AutoSize=true;
				l.Text=part[0];
				string target=part.Length>1 ? part[1] : part[0];
				// The web browser stand-in beside the program opens the link, as Help|Contents does.
				l.LinkClicked+=delegate { Process.Start("IExplore.exe","\""+target+"\""); };
				Add(l);
			}
			AcceptButton=CancelButton=MyStore.AddButton(this,"OK",DialogResult.OK,(ClientSize.Width-64)/2,1f);
			panel.Height=ClientSize.Height-40;
			panel.Dock=DockStyle.Top;
		}

		private void Add(Control c)
		{
			panel.Controls.Add(c);
		}

		private Label Line(string text)
		{
			Label l=new Label();
			l.AutoSize=true;
			l.Text=text;
			Add(l);
			return l;
		}
	}

	/// <summary>Previews a canvas saved by Canvas.FileOut.</summary>
	public class FormOutput : LibForm
	{
		public FormOutput(string printer,string fname):
			base("FormOutput",640,600,1f)
		{
			CtrlPreview preview=new CtrlPreview();
			preview.Dock=DockStyle.Fill;
			Controls.Add(preview);
			List(preview,fname);
		}

		private static void List(CtrlPreview preview,string fname)
		{
			using(ZipArchive zip=ZipFile.OpenRead(fname))
			{
				int i=0;
				foreach(ZipArchiveEntry e in zip.Entries)
				{
					using(Stream s=e.Open())
					using(Image page=Image.FromStream(s))
					{
						preview[i++]=new Bitmap(page);
					}
				}
			}
		}
	}

	/// <summary>A chart kept as an image file.</summary>
	public class Graph
	{
		private byte[] data=new byte[0];

		public void FileIn(string fname) { data=File.ReadAllBytes(fname); }
		public void FileOut(string fname) { File.WriteAllBytes(fname,data); }
		public Image ToImage() { return Image.FromStream(new MemoryStream(data)); }
	}

	public class FormGraph : LibForm
	{
		public FormGraph(Graph graph):
			base("FormGraph",640,480,1f)
		{
			PictureBox p=new PictureBox();
			p.Dock=DockStyle.Fill;
			p.SizeMode=PictureBoxSizeMode.Zoom;
			p.Image=graph.ToImage();
			Controls.Add(p);
		}
	}

	/// <summary>The tutorial presentation: a text file shown page by page ("----" lines part the pages).</summary>
	public class Show
	{
		public string[] Pages=new string[0];

		public void FileIn(string fname)
		{
			Pages=File.ReadAllText(fname).Split(new string[] {"----"},StringSplitOptions.RemoveEmptyEntries);
		}
	}

	public class FormShow : LibForm
	{
		public string RPath=string.Empty;
		public Show TheShow=new Show();

		public FormShow():
			base("FormShow",480,320,1f)
		{
			Text="Tutorial";
		}

		public void DoShow()
		{
			foreach(string page in TheShow.Pages)
			{
				if(MessageBox.Show(page.Trim(),Text,MessageBoxButtons.OKCancel)==DialogResult.Cancel) break;
			}
		}
	}
}
