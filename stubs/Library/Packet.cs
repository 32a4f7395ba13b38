// Stand-in for the maker's framework library (outside code that can't be had): Packet, a typed
// key/value bag whose values keep their types through MarkupOut/MarkupIn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Library
{
	public class Packet
	{
		private Dictionary<string,object> values=new Dictionary<string,object>();

		public object Tag;

		public object this[string key]
		{
			get { object v; return values.TryGetValue(key,out v) ? v : null; }
			set { values[key]=value; }
		}

		public int Count { get { return values.Count; } }

		public bool TestValue(string key) { return values.ContainsKey(key); }
		public void DropValue(string key) { values.Remove(key); }
		public void Reset() { values.Clear(); }

		public string GetString(string key) { object v=this[key]; return v==null ? string.Empty : Convert.ToString(v,CultureInfo.InvariantCulture); }
		public int GetInt32(string key) { object v=this[key]; return v==null ? 0 : Convert.ToInt32(v,CultureInfo.InvariantCulture); }
		public decimal GetDecimal(string key) { object v=this[key]; return v==null ? 0m : Convert.ToDecimal(v,CultureInfo.InvariantCulture); }
		public DateTime GetDateTime(string key) { object v=this[key]; return v==null ? DateTime.MinValue : Convert.ToDateTime(v,CultureInfo.InvariantCulture); }
		public bool GetBoolean(string key) { object v=this[key]; return v!=null && Convert.ToBoolean(v,CultureInfo.InvariantCulture); }
		public byte[] GetFile(string key) { return this[key] as byte[] ?? new byte[0]; }
		public Packet GetPacket(string key) { return this[key] as Packet ?? new Packet(); }

		public void Import(Packet p) { Import(p,false); }

		/// <summary>Copies every value of p into this packet; with_tag also takes its Tag.</summary>
		public void Import(Packet p,bool with_tag)
		{
			if(p==null) return;
			foreach(KeyValuePair<string,object> kv in p.values) values[kv.Key]=kv.Value;
			if(with_tag) Tag=p.Tag;
		}

		/// <summary>The values as XML elements, without a root element.</summary>
		public string MarkupOut(bool indent)
		{
			StringBuilder sb=new StringBuilder();
			XmlWriterSettings s=new XmlWriterSettings();
			s.OmitXmlDeclaration=true;
			s.ConformanceLevel=ConformanceLevel.Fragment;
			s.Indent=indent;
			s.NewLineChars="\r\n";
			using(XmlWriter w=XmlWriter.Create(sb,s)) WriteValues(w);
			return sb.ToString()+"\r\n";
		}

		/// <summary>Reads the values held by the root element named root; empty text gives no values.</summary>
		public void MarkupIn(string text,string root)
		{
			Reset();
			if(text==null || text.Trim().Length==0) return;
			XmlDocument doc=new XmlDocument();
			doc.LoadXml(text);
			if(doc.DocumentElement.Name!=root) throw new Exception("Markup root \""+root+"\" not found");
			ReadValues(doc.DocumentElement);
		}

		internal void WriteValues(XmlWriter w)
		{
			foreach(KeyValuePair<string,object> kv in values)
			{
				if(kv.Value==null) continue;
				w.WriteStartElement("Value");
				w.WriteAttributeString("Name",kv.Key);
				w.WriteAttributeString("Type",kv.Value is byte[] ? "Bytes" : kv.Value.GetType().Name);
				if(kv.Value is Packet)
				{
					Packet p=(Packet)kv.Value;
					if(p.Tag!=null) w.WriteAttributeString("Tag",p.Tag.ToString());
					p.WriteValues(w);
				}
				else if(kv.Value is byte[]) w.WriteString(Convert.ToBase64String((byte[])kv.Value));
				else if(kv.Value is DateTime) w.WriteString(((DateTime)kv.Value).ToString("o",CultureInfo.InvariantCulture));
				else w.WriteString(Convert.ToString(kv.Value,CultureInfo.InvariantCulture));
				w.WriteEndElement();
			}
		}

		internal void ReadValues(XmlElement e)
		{
			foreach(XmlNode n in e.ChildNodes)
			{
				XmlElement v=n as XmlElement;
				if(v==null || v.Name!="Value") continue;
				string t=v.GetAttribute("Type"), s=v.InnerText;
				object o;
				switch(t)
				{
					case "Packet":
					{
						Packet p=new Packet();
						if(v.HasAttribute("Tag")) p.Tag=v.GetAttribute("Tag");
						p.ReadValues(v);
						o=p;
						break;
					}
					case "Bytes": o=Convert.FromBase64String(s); break;
					case "DateTime": o=DateTime.Parse(s,CultureInfo.InvariantCulture,DateTimeStyles.RoundtripKind); break;
					case "String": o=s; break;
					default: o=Convert.ChangeType(s,Type.GetType("System."+t),CultureInfo.InvariantCulture); break;
				}
				values[v.GetAttribute("Name")]=o;
			}
		}
	}
}
