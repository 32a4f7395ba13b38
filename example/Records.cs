// Example host: stands in for the client-records host program (which can't be had). It holds a few
// person records with NetWorth -> AssetGroup -> AssetItem children and answers what the RMD
// module asks of its host.
using System;
using System.Collections.Generic;
using DataNetModule;
using Library;

namespace ExampleHost
{
	/// <summary>
	/// Records are held in flat dictionaries keyed by IDs of the form "R" plus a counter. Parent
	/// and Type record where each ID hangs and what it is, and both also cover the one pending
	/// record made by New, which Data does not hold.
	/// </summary>
	public class Records : ModuleHost
	{
		public Dictionary<string,ModuleData> Data=new Dictionary<string,ModuleData>();
		/// <summary>
		/// A person's parent is the empty string, and Persons() relies on that.
		/// </summary>
		public Dictionary<string,string> Parent=new Dictionary<string,string>();
		public Dictionary<string,string> Type=new Dictionary<string,string>();
		/// <summary>
		/// The map is one-way, so only John finds a spouse. Asking for Mary's spouse gives an empty
		/// string.
		/// </summary>
		public Dictionary<string,string> Spouse=new Dictionary<string,string>();
		/// <summary>The record the host has selected: the one a module's job works on.</summary>
		public string Current=string.Empty;
		public InitFile Init=new InitFile();
		/// <summary>
		/// Add and New share this counter, so IDs never repeat.
		/// </summary>
		private int next;

		/// <summary>
		/// The IDs follow the order of the calls: John R1, Mary R2, Pat R3, NetWorth R4, AssetGroup
		/// R5, and the three items R6 to R8.
		/// </summary>
		public Records()
		{
			Init.FileLoad(WorkPath.FolderBuild(WorkPathType.Override,"Example","Host")+"Host.Init");
			string john=Person("John","Smith",new DateTime(1935,3,15));
			string mary=Person("Mary","Smith",new DateTime(1950,6,1));
			Spouse[john]=mary;
			// With no birth date, HasDOB is 0, so GetPacket leaves out ClientDOB and ClientAge for
			// this person.
			Person("Pat","Nobody",null);
			string worth=Add(john,"NetWorth.TelnoVio");
			string group=Add(worth,"AssetGroup.TelnoVio");
			Item(group,1,"IRA","Rollover IRA",250000m);
			Item(group,1,"401(k)","Company 401(k)",400000m);
			Item(group,2,"Brokerage","Joint brokerage account",80000m);
		}

		/// <summary>
		/// A record made here is stored at once, unlike one made by New.
		/// </summary>
		public string Add(string parent,string type)
		{
			ModuleData d=new ModuleData("R"+(++next));
			Data[d.ID]=d;
			Parent[d.ID]=parent;
			Type[d.ID]=type;
			return d.ID;
		}

		private string Person(string first,string last,DateTime? dob)
		{
			string id=Add(string.Empty,"Person.TelnoVio");
			Data[id].SetField("NameFirst",first);
			Data[id].SetField("NameLast",last);
			// HasDOB is stored as a long because GetPacket unboxes it as a long; a boxed int would
			// throw InvalidCastException there.
			Data[id].SetField("HasDOB",dob.HasValue ? 1L : 0L);
			if(dob.HasValue) Data[id].SetField("DateBirth",dob.Value);
			return id;
		}

		private void Item(string group,long kind,string type,string description,decimal balance)
		{
			ModuleData d=Data[Add(group,"AssetItem.TelnoVio")];
			d.SetField("Class",kind);
			d.SetField("Type",type);
			d.SetField("Description",description);
			d.SetField("Balance",balance);
		}

		public List<string> Persons()
		{
			return Children(string.Empty,"Person.TelnoVio");
		}

		/// <summary>
		/// Only IDs present in Data are returned, so the pending record stays hidden until SetData
		/// stores it. The order follows the enumeration of Parent.
		/// </summary>
		public List<string> Children(string id,string type)
		{
			List<string> list=new List<string>();
			foreach(KeyValuePair<string,string> kv in Parent)
			{
				if(kv.Value==id && Type[kv.Key]==type && Data.ContainsKey(kv.Key)) list.Add(kv.Key);
			}
			return list;
		}

		/// <summary>A new record of a module, not yet stored: the module stores it through SetData.</summary>
		public ModuleData New(string person,Module module)
		{
			ModuleData d=new ModuleData("R"+(++next));
			Parent[d.ID]=person;
			Type[d.ID]=module.Type;
			// Each entry of ListData must be a DataString or a DataText, or the cast throws. Every
			// declared field starts as an empty string.
			foreach(object field in module.ListData)
			{
				d.SetField(field is DataString ? ((DataString)field).Name : ((DataText)field).Name,string.Empty);
			}
			// Only one record can be pending; a second call to New replaces the first.
			pending=d;
			Current=d.ID;
			return d;
		}

		private ModuleData pending;

		public string GetID() { return Current; }

		/// <summary>
		/// Stored records are looked up first, then the pending one; any other ID gives null.
		/// </summary>
		public ModuleData GetData(string id)
		{
			ModuleData d;
			if(Data.TryGetValue(id,out d)) return d;
			return pending!=null && pending.ID==id ? pending : null;
		}

		public void SetData(ModuleData data) { Data[data.ID]=data; }
		/// <summary>
		/// An unknown ID throws KeyNotFoundException.
		/// </summary>
		public string WhoIsParent(string id) { return Parent[id]; }
		public string[] WhoIsChild(string id,string type) { return Children(id,type).ToArray(); }

		public object ModuleAction(string id,string command)
		{
			switch(command)
			{
				case "Spouse":
				{
					string spouse;
					return Spouse.TryGetValue(id,out spouse) ? spouse : string.Empty;
				}
				// Data[id] throws for an ID that has not been stored. Apart from the name and
				// birth date, every value is fixed.
				case "GetPacket":
				{
					ModuleData d=Data[id];
					Packet p=new Packet();
					p["ClientNameFirst"]=d.GetField("NameFirst");
					p["ClientNameMiddle"]=string.Empty;
					p["ClientNameLast"]=d.GetField("NameLast");
					p["ClientName"]=d.GetField("NameFirst")+" "+d.GetField("NameLast");
					p["ClientStateCode"]="CA";
					p["ClientStateName"]="California";
					p["ClientCity"]="Sacramento";
					p["ClientZip"]="95814";
					if((long)d.GetField("HasDOB")==1)
					{
						p["ClientDOB"]=d.GetField("DateBirth");
						// This is the age at the last birthday on or before today.
						p["ClientAge"]=PersonAge.CalcAgeLast((DateTime)d.GetField("DateBirth"),DateTime.Today);
					}
					p["ClientSex"]=0;
					p["AgentNameFirst"]="Ann";
					p["AgentNameLast"]="Adviser";
					p["AgentName"]="Ann Adviser";
					p["AgentAgency"]="Example Advisors";
					p["AgentCity"]="Davis";
					p["AgentStateCode"]="CA";
					p["AgentStateName"]="California";
					p["AgentEMail"]="ann@advisors.example";
					p["BrokerName"]="Example Securities";
					return p;
				}
			}
			return null;
		}

		public object SystemAction(string command)
		{
			string[] word=command.Split();
			// Only the first word is matched, without regard to case; an empty command gives one
			// empty word and falls through to null.
			switch(word[0].ToUpper())
			{
				case "GETFONTFACTOR": return 1f;
				case "GETFONTSIZE": return 0;
				case "GETINITPARENT": return Init;
				case "GETPROXYSETUP": return new ProxySetup();
				case "GETSTATELIST": return new StateList();
				// The host manages updates itself.
				case "GETUPDATELAST": return -1L;
				case "NODESCRIPTION": return false;
			}
			// Exit and InternetUpdate: the example host has nothing to do for them.
			return null;
		}
	}
}
