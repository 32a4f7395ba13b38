// Stand-in for the maker's framework library (outside code that can't be had): the licence
// (registration) server and the update server can't be reached, so registration always refuses and
// an update says so. What they keep locally (the credential record, the last update time, the first
// run) lives in the settings folder.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Library
{
	public delegate object CallbackCredFormAction(string command);

	public enum CredRegErrFix { None, UnregSelf, UpdateBuild }

	public enum AppUpdateErrFix { None, UnregSelf }

	public enum UpdateAction { None, Update, Wait }

	/// <summary>The registration record: its fields and the licence facts.</summary>
	public class CredRecord
	{
		public Dictionary<string,string> data=new Dictionary<string,string>();
		public string code=string.Empty, date_on=string.Empty, date_off=string.Empty, guid=string.Empty;
		private string[] fields=new string[0];

		public bool HasData(string key) { return data.ContainsKey(key) && data[key].Length>0; }
		public string GetData(string key) { return HasData(key) ? data[key] : string.Empty; }

		public void Clear()
		{
			data.Clear();
			code=date_on=date_off=guid=string.Empty;
		}

		/// <summary>Takes the record's field names, separated by commas.</summary>
		public void Parse(string names)
		{
			fields=names.Split(new char[] {','},StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>Reads a record in Packet markup; false when there is none.</summary>
		public bool MarkupIn(string text)
		{
			Packet p=new Packet();
			p.MarkupIn(text,"Packet");
			if(p.Count==0) return false;
			code=p.GetString("code");
			date_on=p.GetString("date_on");
			date_off=p.GetString("date_off");
			guid=p.GetString("guid");
			foreach(string f in fields) if(p.TestValue(f)) data[f.Trim()]=p.GetString(f);
			return true;
		}

		public string MarkupOut()
		{
			Packet p=new Packet();
			p["code"]=code;
			p["date_on"]=date_on;
			p["date_off"]=date_off;
			p["guid"]=guid;
			foreach(KeyValuePair<string,string> kv in data) p[kv.Key]=kv.Value;
			return "<Packet>"+p.MarkupOut(false)+"</Packet>";
		}
	}

	public class Credential
	{
		private static string RecordFile(string gate,string build)
		{
			return WorkPath.FolderBuild(WorkPathType.Override,gate,build)+"Credential.xml";
		}

		/// <summary>The licence server can't be had: registration always refuses.</summary>
		public static DialogResult Register(string url,int timeout,string gate,string key,string build,string database,string table,bool validate,string rpath,string form_name,Form parent,CredRecord record,int trial,InitFile init,ProxySetup proxy,StateList states,CallbackCredFormAction action)
		{
			throw new Exception("The registration server cannot be reached, so this copy cannot be registered.");
		}

		public static void Unregister(string gate,string build)
		{
			File.Delete(RecordFile(gate,build));
		}

		public static void RegistryPut(string gate,string build,CredRecord record)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(RecordFile(gate,build)));
			File.WriteAllText(RecordFile(gate,build),record.MarkupOut());
		}
	}

	public class CredRegErr
	{
		private string head, body, code;

		public CredRegErr(string head,string body,string code)
		{
			this.head=head;
			this.body=body;
			this.code=code;
		}

		/// <summary>Shows the registration error; the stand-in offers no fix.</summary>
		public CredRegErrFix Message(Form parent,string text)
		{
			Show(parent,head,text,body,"Registration");
			return CredRegErrFix.None;
		}

		/// <summary>The error between the head and body texts of the error settings.</summary>
		internal static void Show(Form parent,string head,string text,string body,string caption)
		{
			MessageBox.Show(parent,(head.Length>0 ? head+"\r\n\r\n" : "")+text+(body.Length>0 ? "\r\n\r\n"+body : ""),caption,MessageBoxButtons.OK,MessageBoxIcon.Error);
		}
	}

	public class AppUpdate
	{
		private static string LastFile(string gate,string build)
		{
			return WorkPath.FolderBuild(WorkPathType.Override,gate,build)+"UpdateLast.txt";
		}

		public static long LastGet(string gate,string build)
		{
			string f=LastFile(gate,build);
			return File.Exists(f) ? long.Parse(File.ReadAllText(f).Trim()) : 0;
		}

		public static void LastSet(string gate,string build,long last)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(LastFile(gate,build)));
			File.WriteAllText(LastFile(gate,build),last.ToString());
		}

		/// <summary>
		/// None for -1 (beta or host-managed); Update when "DayCount=N" days have passed since a
		/// positive last time, or the lapse time has passed; else Wait, with next the date of the
		/// next check.
		/// </summary>
		public static UpdateAction UpdateTest(string delay,long last,ref string next,long lapse)
		{
			if(last==-1) return UpdateAction.None;
			InitFile d=new InitFile();
			d.FileText(delay.Replace(';','\n'));
			DateTime now=DateTime.Now;
			if(lapse>0 && now.Ticks>=lapse) return UpdateAction.Update;
			if(last>0)
			{
				DateTime due=new DateTime(last).AddDays(d.GetInt32("DayCount"));
				if(now>=due) return UpdateAction.Update;
				next=due.ToShortDateString();
			}
			return UpdateAction.Wait;
		}

		public static DialogResult UpdateAsk(Form parent,float factor,ProxySetup proxy,bool due)
		{
			string text=(due ? "An update check is due.\r\n" : "")+"Check the internet for an update now?";
			return MessageBox.Show(parent,text,"Internet Update",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
		}

		/// <summary>The update server can't be reached.</summary>
		public static string Invoke(Form parent,ProxySetup proxy,string url,int timeout,string gate,string key,string build,string rpath,string guid)
		{
			throw new Exception("The update service at "+url+" cannot be reached.");
		}
	}

	public class AppUpdateErr
	{
		private string head, body, code;

		public AppUpdateErr(string head,string body,string code)
		{
			this.head=head;
			this.body=body;
			this.code=code;
		}

		public AppUpdateErrFix Message(Form parent,string text)
		{
			CredRegErr.Show(parent,head,text,body,"Internet Update");
			return AppUpdateErrFix.None;
		}
	}

	public class StartUp
	{
		/// <summary>True once: on the first run with these settings.</summary>
		public static bool Run(Form parent,string rpath,Packet info,InitFile init)
		{
			if(init.Exists("StartUpDone")) return false;
			init.TokenSet("StartUpDone",true);
			return true;
		}
	}
}
