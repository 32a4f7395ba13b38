// Stand-in for the client-records host program's module API (a host program that can't be had).
// A module declares its records and jobs; the program that loads it answers the record calls
// through a ModuleHost.
using System;
using System.Collections;
using System.Drawing;
using Library;

namespace DataNetModule
{
	/// <summary>What the loading program answers for its modules.</summary>
	public interface ModuleHost
	{
		string GetID();
		ModuleData GetData(string id);
		void SetData(ModuleData data);
		string WhoIsParent(string id);
		string[] WhoIsChild(string id,string type);
		object ModuleAction(string id,string command);
		object SystemAction(string command);
	}

	public class Module
	{
		public ModuleHost Host;

		public string RPath=string.Empty;
		public Packet Info=new Packet();
		public string VNum=string.Empty;
		public string Comment=string.Empty;
		public string Company=string.Empty;
		public int Code;
		public string Table=string.Empty;
		public string Extension=string.Empty;
		public ArrayList ListParent=new ArrayList();
		public ArrayList ListData=new ArrayList();
		public ArrayList ListMenu=new ArrayList();
		public string[] SortBy=new string[0];
		public string TreeNode=string.Empty;

		/// <summary>The record type, as the child types are named: "Table.Extension".</summary>
		public string Type { get { return Table+"."+Extension; } }

		public string GetID() { return Host.GetID(); }
		public ModuleData GetData(string id) { return Host.GetData(id); }
		public void SetData(ModuleData data) { Host.SetData(data); }
		public string WhoIsParent(string id) { return Host.WhoIsParent(id); }
		public string[] WhoIsChild(string id,string type) { return Host.WhoIsChild(id,type); }
		public object ModuleAction(string id,string command) { return Host.ModuleAction(id,command); }
		public object SystemAction(string command) { return Host.SystemAction(command); }

		public virtual void DoAdd(Packet data_new) { }
		public virtual object DoAction(string command) { return null; }
		public virtual bool CanCut() { return true; }
		public virtual bool CanPaste() { return true; }
		public virtual string MakeTheTag(ModuleData data) { return string.Empty; }
		public virtual void MakeTheDraw(ModuleData data,ModuleDraw draw) { }
		public virtual bool OpenTheData(ModuleData data) { return false; }
	}

	/// <summary>One record: its ID and its fields by name.</summary>
	public class ModuleData
	{
		private Hashtable fields=new Hashtable();

		public string ID;

		public ModuleData(string id)
		{
			ID=id;
		}

		public object GetField(string name) { return fields[name]; }
		public void SetField(string name,object value) { fields[name]=value; }
	}

	public enum DrawTextXAlign { Default, Left, Center, Right }

	public enum DrawTextYAlign { Default, Top, Middle, Bottom }

	/// <summary>Draws a record's tree box on an image; sizes are in pixels.</summary>
	public class ModuleDraw
	{
		public string FontHead="Arial";
		public string FontText="Arial";
		public Bitmap Image;

		private static Font MakeFont(string name,int size,FontStyle style)
		{
			return new Font(name,size,style,GraphicsUnit.Pixel);
		}

		public Size GetSize(string text,string font,int size,FontStyle style)
		{
			using(Font f=MakeFont(font,size,style)) return System.Windows.Forms.TextRenderer.MeasureText(text,f);
		}

		public void Reset(Size size)
		{
			Image=new Bitmap(size.Width,size.Height);
			using(Graphics g=Graphics.FromImage(Image))
			{
				g.Clear(Color.White);
				g.DrawRectangle(Pens.Black,0,0,size.Width-1,size.Height-1);
			}
		}

		public void PutHead(string text,Point at,DrawTextXAlign x,DrawTextYAlign y,int size,FontStyle style)
		{
			Put(text,FontHead,at,size,style);
		}

		public void PutText(string text,Point at,DrawTextXAlign x,DrawTextYAlign y,int size,FontStyle style)
		{
			Put(text,FontText,at,size,style);
		}

		private void Put(string text,string font,Point at,int size,FontStyle style)
		{
			using(Graphics g=Graphics.FromImage(Image))
			using(Font f=MakeFont(font,size,style))
			{
				System.Windows.Forms.TextRenderer.DrawText(g,text,f,at,Color.Black);
			}
		}
	}

	/// <summary>A record type this module attaches under, with its Add menu path.</summary>
	public class MyParent
	{
		public string Type;
		public MyAdd Add;

		public MyParent(string type,MyAdd add)
		{
			Type=type;
			Add=add;
		}
	}

	public class MyAdd
	{
		public string MenuPath;

		public MyAdd(string menu_path)
		{
			MenuPath=menu_path;
		}
	}

	public class MyMenu
	{
		public string Caption;
		public string Command;

		public MyMenu(string caption,string command)
		{
			Caption=caption;
			Command=command;
		}
	}

	public class DataString
	{
		public string Name;
		public int Size;

		public DataString(string name,int size)
		{
			Name=name;
			Size=size;
		}
	}

	public class DataText
	{
		public string Name;

		public DataText(string name)
		{
			Name=name;
		}
	}
}
