// Stand-in for the maker's framework library (outside code that can't be had): the US states and
// DC for the state drop-down lists.
using System;
using System.Collections;
using System.Windows.Forms;

namespace Library
{
	public class StateItem
	{
		public string StateCode;
		public string StateName;

		public StateItem(string code,string name)
		{
			StateCode=code;
			StateName=name;
		}

		public override string ToString()
		{
			return StateCode;
		}
	}

	public class StateList
	{
		private static readonly string[] All={
			"AL","Alabama","AK","Alaska","AZ","Arizona","AR","Arkansas","CA","California","CO","Colorado",
			"CT","Connecticut","DE","Delaware","DC","District of Columbia","FL","Florida","GA","Georgia",
			"HI","Hawaii","ID","Idaho","IL","Illinois","IN","Indiana","IA","Iowa","KS","Kansas","KY","Kentucky",
			"LA","Louisiana","ME","Maine","MD","Maryland","MA","Massachusetts","MI","Michigan","MN","Minnesota",
			"MS","Mississippi","MO","Missouri","MT","Montana","NE","Nebraska","NV","Nevada","NH","New Hampshire",
			"NJ","New Jersey","NM","New Mexico","NY","New York","NC","North Carolina","ND","North Dakota",
			"OH","Ohio","OK","Oklahoma","OR","Oregon","PA","Pennsylvania","RI","Rhode Island","SC","South Carolina",
			"SD","South Dakota","TN","Tennessee","TX","Texas","UT","Utah","VT","Vermont","VA","Virginia",
			"WA","Washington","WV","West Virginia","WI","Wisconsin","WY","Wyoming"};

		private ArrayList items=new ArrayList();

		public string Default="CA";

		public StateList()
		{
			for(int i=0;i<All.Length;i+=2) items.Add(new StateItem(All[i],All[i+1]));
		}

		/// <summary>A setting named by a state code renames that state.</summary>
		public void Override(InitFile ini)
		{
			foreach(StateItem s in items)
			{
				if(ini.Exists(s.StateCode)) s.StateName=ini.GetString(s.StateCode);
			}
		}

		/// <summary>Fills the drop-down list and selects the default state.</summary>
		public void DropFill(ComboBox drop)
		{
			drop.Items.Clear();
			foreach(StateItem s in items)
			{
				drop.Items.Add(s);
				if(string.Compare(s.StateCode,Default,true)==0) drop.SelectedItem=s;
			}
		}
	}

	/// <summary>The state chosen in a form, with the default state as the fallback.</summary>
	public class MyState
	{
		private StateItem current;

		public string Default="CA";

		public string StateCode { get { return current==null ? string.Empty : current.StateCode; } }
		public string StateName { get { return current==null ? string.Empty : current.StateName; } }

		public bool Changed(StateItem item)
		{
			if(item==current) return false;
			current=item;
			return true;
		}

		/// <summary>The item of the list with this code, else the default state's item.</summary>
		public StateItem GetStateItem(ComboBox drop,string code)
		{
			StateItem fallback=null;
			foreach(object o in drop.Items)
			{
				StateItem s=(StateItem)o;
				if(string.Compare(s.StateCode,code,true)==0) return s;
				if(string.Compare(s.StateCode,Default,true)==0) fallback=s;
			}
			return fallback;
		}
	}
}
