// Stand-in for the maker's framework library (outside code that can't be had): InitFile, key=value
// settings with a Parent fallback, kept in text files.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Library
{
	public class InitFile
	{
		private Dictionary<string,string> values=new Dictionary<string,string>(StringComparer.OrdinalIgnoreCase);
		private string path;

		public InitFile Parent;

		/// <summary>A name without a folder lives beside the parent's file, else in the settings folder.</summary>
		private string Resolve(string fname)
		{
			if(Path.IsPathRooted(fname)) return fname;
			for(InitFile p=Parent;p!=null;p=p.Parent)
			{
				if(p.path!=null) return Path.Combine(Path.GetDirectoryName(p.path),fname);
			}
			return WorkPath.FolderBuild(WorkPathType.Override,"Library","Settings")+fname;
		}

		public void FileLoad(string fname)
		{
			path=Resolve(fname);
			values.Clear();
			if(File.Exists(path)) FileText(File.ReadAllText(path));
		}

		public void FileSave(string fname)
		{
			path=Resolve(fname);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			StringBuilder sb=new StringBuilder();
			foreach(KeyValuePair<string,string> kv in values) sb.Append(kv.Key).Append('=').Append(kv.Value).Append("\r\n");
			File.WriteAllText(path,sb.ToString());
		}

		/// <summary>Reads "key=value" lines; blank lines and lines starting with ';' or '#' are skipped.</summary>
		public void FileText(string text)
		{
			foreach(string raw in text.Split('\n'))
			{
				string line=raw.Trim();
				int eq=line.IndexOf('=');
				if(line.Length==0 || line[0]==';' || line[0]=='#' || eq<1) continue;
				values[line.Substring(0,eq).Trim()]=line.Substring(eq+1).Trim();
			}
		}

		public bool Exists(string key)
		{
			return values.ContainsKey(key) || (Parent!=null && Parent.Exists(key));
		}

		public string GetString(string key)
		{
			string v;
			if(values.TryGetValue(key,out v)) return v;
			return Parent==null ? string.Empty : Parent.GetString(key);
		}

		public int GetInt32(string key)
		{
			return TextForm.GetInt32(GetString(key));
		}

		public bool GetBoolean(string key)
		{
			string v=GetString(key).Trim().ToLowerInvariant();
			return v=="true" || v=="yes" || v=="1";
		}

		public void TokenSet(string key,object value)
		{
			values[key]=Convert.ToString(value,CultureInfo.InvariantCulture);
		}

		public void TokenClear(string key)
		{
			values.Remove(key);
		}

		/// <summary>Returns the key when it is set, else throws.</summary>
		public string TokenAssert(string key)
		{
			if(!Exists(key)) throw new Exception("The setting \""+key+"\" is missing");
			return key;
		}

		public void FormLoad(Form form)
		{
			string[] b=GetString(form.Name+".Bounds").Split(',');
			if(b.Length!=4) return;
			form.StartPosition=FormStartPosition.Manual;
			form.Bounds=new Rectangle(TextForm.GetInt32(b[0]),TextForm.GetInt32(b[1]),TextForm.GetInt32(b[2]),TextForm.GetInt32(b[3]));
		}

		public void FormSave(Form form)
		{
			if(form.WindowState!=FormWindowState.Normal) return;
			Rectangle r=form.Bounds;
			TokenSet(form.Name+".Bounds",r.X+","+r.Y+","+r.Width+","+r.Height);
		}
	}
}
