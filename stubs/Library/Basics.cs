// Stand-in for the maker's framework library (outside code that can't be had): resources, assembly
// facts, the settings folder, text formats, names, ages, validation and file names.
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace Library
{
	/// <summary>Reads "file|entry" from a .NETRes resource container (a zip).</summary>
	public class ResLoad
	{
		private static ZipArchiveEntry Open(ZipArchive zip,string name)
		{
			ZipArchiveEntry e=zip.GetEntry(name);
			if(e==null) throw new FileNotFoundException("Resource \""+name+"\" not found");
			return e;
		}

		private static string[] Split(string source)
		{
			string[] s=source.Split('|');
			if(s.Length!=2) throw new ArgumentException("Resource name must be \"file|entry\"");
			return s;
		}

		public string LoadString(string source)
		{
			string[] s=Split(source);
			using(ZipArchive zip=ZipFile.OpenRead(s[0]))
			using(StreamReader r=new StreamReader(Open(zip,s[1]).Open(),Encoding.UTF8))
			{
				return r.ReadToEnd();
			}
		}

		public void Extract(string source,string target)
		{
			string[] s=Split(source);
			using(ZipArchive zip=ZipFile.OpenRead(s[0])) Open(zip,s[1]).ExtractToFile(target,true);
		}
	}

	/// <summary>Version, description and folder (with a trailing separator) of the calling assembly.</summary>
	public class AssemblyInfo
	{
		public Version Version;
		public string Description;
		public string RPath;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AssemblyInfo()
		{
			Assembly a=Assembly.GetCallingAssembly();
			Version=a.GetName().Version;
			AssemblyDescriptionAttribute d=(AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(a,typeof(AssemblyDescriptionAttribute));
			Description=d==null ? string.Empty : d.Description;
			RPath=Path.GetDirectoryName(new Uri(a.CodeBase).LocalPath)+Path.DirectorySeparatorChar;
		}
	}

	public enum WorkPathType { Override }

	public class WorkPath
	{
		/// <summary>The per-user settings folder of a gate and build, with a trailing separator.</summary>
		public static string FolderBuild(WorkPathType type,string gate,string build)
		{
			string root=Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			return Path.Combine(root,"Library",gate,build)+Path.DirectorySeparatorChar;
		}
	}

	public class TextForm
	{
		private static readonly CultureInfo US=new CultureInfo("en-US");

		public static string SetDollar(decimal value,int places)
		{
			return (value<0 ? "-" : "")+Math.Abs(value).ToString("$#,##0"+(places>0 ? "."+new string('0',places) : ""),US);
		}

		public static string SetReal(decimal value,int places)
		{
			return value.ToString("N"+places,US);
		}

		public static string SetInteger(int value)
		{
			return value.ToString(US);
		}

		/// <summary>Lenient: keeps the digits, a leading minus and the first point; anything else reads as 0.</summary>
		public static decimal GetDecimal(string text)
		{
			StringBuilder sb=new StringBuilder();
			foreach(char c in text??string.Empty)
			{
				if(char.IsDigit(c) || (c=='-' && sb.Length==0) || (c=='.' && sb.ToString().IndexOf('.')<0)) sb.Append(c);
			}
			decimal v;
			return decimal.TryParse(sb.ToString(),NumberStyles.Number,CultureInfo.InvariantCulture,out v) ? v : 0m;
		}

		public static int GetInt32(string text)
		{
			return (int)Math.Truncate(GetDecimal(text));
		}
	}

	public class PersonName
	{
		private static string Join(params string[] parts)
		{
			StringBuilder sb=new StringBuilder();
			foreach(string p in parts)
			{
				if(p.Trim().Length==0) continue;
				if(sb.Length>0) sb.Append(' ');
				sb.Append(p.Trim());
			}
			return sb.ToString();
		}

		public static string NameFull(string first,string middle,string last)
		{
			return Join(first,middle,last);
		}

		/// <summary>"Last, First Middle".</summary>
		public static string NameFullReverse(string first,string middle,string last)
		{
			string given=Join(first,middle);
			if(last.Trim().Length==0) return given;
			return given.Length==0 ? last.Trim() : last.Trim()+", "+given;
		}
	}

	public class PersonAge
	{
		/// <summary>Age at the last birthday on or before date.</summary>
		public static int CalcAgeLast(DateTime dob,DateTime date)
		{
			int age=date.Year-dob.Year;
			if(date.Date<dob.Date.AddYears(age)) age--;
			return Math.Max(0,age);
		}
	}

	/// <summary>An age kept as a date of birth; an age alone sets the birth date that many years ago.</summary>
	public class MyAge
	{
		public DateTime DOB=DateTime.Today;

		public int AgeLast { get { return PersonAge.CalcAgeLast(DOB,DateTime.Today); } }

		public bool Changed(DateTime dob)
		{
			if(dob.Date==DOB) return false;
			DOB=dob.Date;
			return true;
		}

		public bool Changed(int age)
		{
			if(age==AgeLast) return false;
			DOB=DateTime.Today.AddYears(-age);
			return true;
		}
	}

	/// <summary>A rule the input breaks, with the control (and the tab page holding it) to show.</summary>
	public class Validation : Exception
	{
		public Control TheControl;
		public TabPage TheTab;

		public Validation(string message,Control control):
			base(message)
		{
			TheControl=control;
			for(Control c=control;c!=null;c=c.Parent)
			{
				if(c is TabPage) { TheTab=(TabPage)c; break; }
			}
		}
	}

	public class FileStore
	{
		/// <summary>The name without the characters a file name can't hold on any system.</summary>
		public static string Filter(string name)
		{
			StringBuilder sb=new StringBuilder();
			foreach(char c in name)
			{
				if("\\/:*?\"<>|".IndexOf(c)<0 && !char.IsControl(c)) sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
