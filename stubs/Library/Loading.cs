// Stand-in for the maker's framework library (outside code that can't be had): the base classes of
// the parts and their loaders, which load a part by name from the folder of the assemblies.
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

namespace Library
{
	public enum BaseFormMode { New, Scratch, Outside }

	public enum ProxyMode { Module, Service }

	/// <summary>Proxy settings for the web service; the stand-in service needs none.</summary>
	public class ProxySetup
	{
	}

	public delegate object CallbackBaseFormAction(string command);

	public abstract class BaseForm : Form
	{
		public Packet Info=new Packet();
		public string VNum=string.Empty;
		public string Comment=string.Empty;
		public string RPath=string.Empty;
		public CallbackBaseFormAction DoAction;

		public abstract DialogResult DoForm(Form the_parent,BaseFormMode the_mode,Packet data_describe,Packet data_person,Packet data_in,Packet data_out,Packet data_optprint,Canvas my_canvas,ArrayList my_graphs,InitFile init_parent,ProxySetup proxy_setup,StateList the_states);
	}

	public abstract class BaseCalc
	{
		public string VNum=string.Empty;
		public string Comment=string.Empty;
		public string RPath=string.Empty;

		public abstract void DoCalc(Packet DataPerson,Packet DataIn,Packet DataOut,string Request);
	}

	public abstract class BasePrint
	{
		public string VNum=string.Empty;
		public string Comment=string.Empty;
		public string RPath=string.Empty;

		public abstract void DoPrint(Packet DataPerson,Packet DataIn,Packet DataOut,Packet DataOption,Canvas C);
	}

	internal static class PartLoad
	{
		/// <summary>Creates class name.name of the assembly name.dll in rpath.</summary>
		public static T Create<T>(string rpath,string name)
		{
			Assembly a=Assembly.LoadFrom(rpath+name+".dll");
			Type t=a.GetType(name+"."+name,true);
			return (T)Activator.CreateInstance(t);
		}

		/// <summary>The folder of the parts: the web service can't be had, so it runs them here.</summary>
		public static string Here
		{
			get { return new AssemblyInfo().RPath; }
		}
	}

	public class BaseFormLoad
	{
		public static Packet GetInfo(string rpath,string name)
		{
			using(BaseForm f=PartLoad.Create<BaseForm>(rpath,name)) return f.Info;
		}

		public static DialogResult Invoke(string rpath,string name,Form the_parent,BaseFormMode the_mode,Packet data_describe,Packet data_person,Packet data_in,Packet data_out,Packet data_optprint,Canvas my_canvas,ArrayList my_graphs,InitFile init_parent,ProxySetup proxy_setup,StateList the_states,CallbackBaseFormAction action)
		{
			using(BaseForm f=PartLoad.Create<BaseForm>(rpath,name))
			{
				f.DoAction=action;
				return f.DoForm(the_parent,the_mode,data_describe,data_person,data_in,data_out,data_optprint,my_canvas,my_graphs,init_parent,proxy_setup,the_states);
			}
		}
	}

	public class BaseCalcLoad
	{
		public static void Invoke(string rpath,string name,Packet data_person,Packet data_in,Packet data_out,string request)
		{
			PartLoad.Create<BaseCalc>(rpath,name).DoCalc(data_person,data_in,data_out,request);
		}

		/// <summary>
		/// The owner, proxy setup, url, timeout, gate and key are ignored here: instead of calling
		/// the web service, this stub loads the named part from the assemblies' folder and runs it
		/// in process through Invoke.
		/// </summary>
		public static void Service(Form owner,ProxySetup setup,string url,int timeout,string gate,string key,string name,Packet data_person,Packet data_in,Packet data_out,string request)
		{
			Invoke(PartLoad.Here,name,data_person,data_in,data_out,request);
		}
	}

	public class BasePrintLoad
	{
		public static void Invoke(string rpath,string name,Packet data_person,Packet data_in,Packet data_out,Packet data_option,Canvas canvas)
		{
			PartLoad.Create<BasePrint>(rpath,name).DoPrint(data_person,data_in,data_out,data_option,canvas);
		}

		/// <summary>
		/// As in BaseCalcLoad.Service, every service argument, image_type included, is ignored, and
		/// the print part runs in process from the assemblies' folder instead of through the web
		/// service.
		/// </summary>
		public static void Service(Form owner,ProxySetup setup,string url,int timeout,string gate,string key,string name,string image_type,Packet data_person,Packet data_in,Packet data_out,Packet data_option,Canvas canvas)
		{
			Invoke(PartLoad.Here,name,data_person,data_in,data_out,data_option,canvas);
		}
	}
}
