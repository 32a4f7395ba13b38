// Stand-in for the maker's framework library (outside code that can't be had): MyStore, the case
// storage. Each case is a file of tagged packets in the storage folder of the settings folder.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Library
{
	public class MyStore
	{
		private const string Extension=".case";
		private const string DefaultName="Default.def";

		public string TheGate=string.Empty;
		public string TheBuild=string.Empty;
		public string FileDir=string.Empty;
		/// <summary>The Select dialog's columns, each "caption,Tag/key".</summary>
		public ArrayList Columns=new ArrayList();

		private string Folder
		{
			get { return WorkPath.FolderBuild(WorkPathType.Override,TheGate,TheBuild)+FileDir+Path.DirectorySeparatorChar; }
		}

		/// <summary>Creates the storage folder, where the default case is kept.</summary>
		public void MakeDef()
		{
			Directory.CreateDirectory(Folder);
		}

		public void Make()
		{
			Directory.CreateDirectory(Folder);
		}

		public ArrayList LoadDef()
		{
			return Read(Folder+DefaultName);
		}

		public void SaveDef(ArrayList list)
		{
			Write(Folder+DefaultName,list);
		}

		public void Save(ArrayList list,string name)
		{
			Write(Folder+name+Extension,list);
		}

		public ArrayList Load(string name)
		{
			return Read(Folder+name+Extension);
		}

		private static void Write(string fname,ArrayList list)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(fname));
			XmlWriterSettings s=new XmlWriterSettings();
			s.Indent=true;
			using(XmlWriter w=XmlWriter.Create(fname,s))
			{
				w.WriteStartElement("Store");
				foreach(Packet p in list)
				{
					w.WriteStartElement("Packet");
					if(p.Tag!=null) w.WriteAttributeString("Tag",p.Tag.ToString());
					p.WriteValues(w);
					w.WriteEndElement();
				}
				w.WriteEndElement();
			}
		}

		/// <summary>The packets of a case file, each with its Tag; none when there is no file.</summary>
		private static ArrayList Read(string fname)
		{
			ArrayList list=new ArrayList();
			if(!File.Exists(fname)) return list;
			XmlDocument doc=new XmlDocument();
			doc.Load(fname);
			foreach(XmlElement e in doc.DocumentElement.GetElementsByTagName("Packet"))
			{
				if(e.ParentNode!=doc.DocumentElement) continue;
				Packet p=new Packet();
				if(e.HasAttribute("Tag")) p.Tag=e.GetAttribute("Tag");
				p.ReadValues(e);
				list.Add(p);
			}
			return list;
		}

		/// <summary>A dialog listing the saved cases in the Columns; the chosen name, or "" on Cancel.</summary>
		public string Select(Form owner,InitFile init,float factor)
		{
			using(Form f=new Form())
			using(ListView view=new ListView())
			{
				f.Text="Open";
				f.Name="FormStoreSelect";
				f.Font=new Font(f.Font.FontFamily,f.Font.Size*factor);
				f.ClientSize=new Size((int)(480*factor),(int)(300*factor));
				f.StartPosition=FormStartPosition.CenterParent;
				f.ShowInTaskbar=false;
				view.View=View.Details;
				view.FullRowSelect=true;
				view.MultiSelect=false;
				view.HideSelection=false;
				view.Bounds=new Rectangle(4,4,f.ClientSize.Width-8,f.ClientSize.Height-40);
				view.Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
				foreach(string column in Columns) view.Columns.Add(column.Split(',')[0],(int)(150*factor));
				string[] files=Directory.Exists(Folder) ? Directory.GetFiles(Folder,"*"+Extension) : new string[0];
				Array.Sort(files);
				foreach(string file in files)
				{
					ArrayList data=Read(file);
					string[] cells=new string[Columns.Count];
					for(int c=0;c<Columns.Count;c++)
					{
						string[] where=((string)Columns[c]).Split(',')[1].Split('/');
						cells[c]=string.Empty;
						foreach(Packet p in data)
						{
							if(p.Tag!=null && string.Compare(p.Tag.ToString(),where[0],true)==0) cells[c]=p.GetString(where[1]);
						}
					}
					ListViewItem item=new ListViewItem(cells);
					item.Tag=Path.GetFileNameWithoutExtension(file);
					view.Items.Add(item);
				}
				if(view.Items.Count>0) view.Items[0].Selected=true;
				Button ok=AddButton(f,"OK",DialogResult.OK,f.ClientSize.Width/2-(int)(70*factor),factor);
				Button cancel=AddButton(f,"Cancel",DialogResult.Cancel,f.ClientSize.Width/2+(int)(6*factor),factor);
				f.AcceptButton=ok;
				f.CancelButton=cancel;
				f.Controls.Add(view);
				view.DoubleClick+=delegate { f.DialogResult=DialogResult.OK; };
				if(f.ShowDialog(owner)==DialogResult.OK && view.SelectedItems.Count>0) return (string)view.SelectedItems[0].Tag;
				return string.Empty;
			}
		}

		internal static Button AddButton(Form f,string text,DialogResult result,int x,float factor)
		{
			Button b=new Button();
			b.Text=text;
			b.DialogResult=result;
			b.Bounds=new Rectangle(x,f.ClientSize.Height-(int)(32*factor),(int)(64*factor),(int)(24*factor));
			b.Anchor=AnchorStyles.Bottom;
			f.Controls.Add(b);
			return b;
		}

		private static string PickFolder(Form owner,string description)
		{
			using(FolderBrowserDialog d=new FolderBrowserDialog())
			{
				d.Description=description;
				return d.ShowDialog(owner)==DialogResult.OK ? d.SelectedPath : string.Empty;
			}
		}

		private static void CopyAll(string from,string to)
		{
			Directory.CreateDirectory(to);
			foreach(string file in Directory.GetFiles(from)) File.Copy(file,Path.Combine(to,Path.GetFileName(file)),true);
		}

		/// <summary>Copies the whole storage into a folder the user picks.</summary>
		public void Backup(Form owner,InitFile init,float factor)
		{
			string to=PickFolder(owner,"Back up the saved cases to this folder");
			if(to.Length==0) return;
			Make();
			CopyAll(Folder,to);
			MessageBox.Show(owner,"The saved cases were backed up to "+to,"Backup",MessageBoxButtons.OK,MessageBoxIcon.Information);
		}

		/// <summary>Copies the cases of a backup folder the user picks back into the storage.</summary>
		public void Restore(Form owner,InitFile init,float factor)
		{
			string from=PickFolder(owner,"Restore the saved cases from this folder");
			if(from.Length==0) return;
			CopyAll(from,Folder);
			MessageBox.Show(owner,"The saved cases were restored from "+from,"Restore",MessageBoxButtons.OK,MessageBoxIcon.Information);
		}
	}
}
