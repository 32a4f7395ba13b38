// Stand-in for the maker's framework library (outside code that can't be had): the report template
// (a plain RTF with $tokens and $#if blocks) and the canvas it is laid out on. The renderer is a
// plain stand-in: pages of positioned text in twips.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace Library
{
	public class TemplateInfo
	{
		public Packet Comments=new Packet();
		public int PageXSize=12240;
		public int PageYSize=15840;
	}

	public class CanvasEscape
	{
		/// <summary>Escapes the characters the template's RTF gives a meaning to.</summary>
		public static string Out(string text)
		{
			return text.Replace("\\","\\\\").Replace("{","\\{").Replace("}","\\}");
		}
	}

	public class Template
	{
		public string LogicIf="$#if", LogicElse="$#else", LogicEnd="$#endif";
		public string TableStart, TableStop, EntryStart, EntryStop;

		private string text=string.Empty;
		private Dictionary<string,string> subs=new Dictionary<string,string>();

		/// <summary>Reads the RTF; its paper size and the "key=value;..." document comment come back.</summary>
		public TemplateInfo FileRead(string fname)
		{
			text=File.ReadAllText(fname,Encoding.GetEncoding(1252));
			TemplateInfo info=new TemplateInfo();
			Match m=Regex.Match(text,@"\\paperw(\d+)");
			if(m.Success) info.PageXSize=int.Parse(m.Groups[1].Value);
			m=Regex.Match(text,@"\\paperh(\d+)");
			if(m.Success) info.PageYSize=int.Parse(m.Groups[1].Value);
			m=Regex.Match(text,@"\\doccomm\s*([^}]*)\}");
			if(m.Success)
			{
				foreach(string pair in m.Groups[1].Value.Split(';'))
				{
					int eq=pair.IndexOf('=');
					if(eq>0) info.Comments[pair.Substring(0,eq).Trim()]=pair.Substring(eq+1).Trim();
				}
			}
			return info;
		}

		public void SubToken(string token,string value)
		{
			subs[token]=value;
		}

		/// <summary>Keeps an if block (else its else block) when its token was substituted; blocks nest.</summary>
		public void DoLogic()
		{
			Regex r=new Regex(Regex.Escape(LogicIf)+@"\s+(\$\w+)[ \t]*\r?\n?|"+Regex.Escape(LogicElse)+@"[ \t]*\r?\n?|"+Regex.Escape(LogicEnd)+@"[ \t]*\r?\n?");
			StringBuilder sb=new StringBuilder();
			Stack<bool[]> open=new Stack<bool[]>();
			bool active=true;
			int at=0;
			foreach(Match m in r.Matches(text))
			{
				if(active) sb.Append(text,at,m.Index-at);
				at=m.Index+m.Length;
				if(m.Groups[1].Success)
				{
					bool hold=subs.ContainsKey(m.Groups[1].Value);
					open.Push(new bool[] {active,hold});
					active=active && hold;
				}
				else if(open.Count==0)
				{
					throw new Exception("Template: \""+m.Value.Trim()+"\" without \""+LogicIf+"\"");
				}
				else if(m.Value.StartsWith(LogicElse))
				{
					active=open.Peek()[0] && !open.Peek()[1];
				}
				else
				{
					active=open.Pop()[0];
				}
			}
			if(open.Count>0) throw new Exception("Template: \""+LogicIf+"\" without \""+LogicEnd+"\"");
			sb.Append(text,at,text.Length-at);
			text=sb.ToString();
		}

		/// <summary>Replaces each token in one pass, the longest substituted token first.</summary>
		public void DoSub()
		{
			text=Regex.Replace(text,@"\$[A-Za-z][A-Za-z0-9]*",delegate(Match m)
			{
				for(int n=m.Value.Length;n>1;n--)
				{
					string v;
					if(subs.TryGetValue(m.Value.Substring(0,n),out v)) return v+m.Value.Substring(n);
				}
				return m.Value;
			});
		}

		private class Style
		{
			public bool Bold, Italic, Under;
			public int Size=12, Align;
			public Style Copy() { return (Style)MemberwiseClone(); }
		}

		/// <summary>Lays the RTF out on the canvas: paragraphs, alignment, bold, italic, underline, size, page breaks.</summary>
		public void ToCanvas(Canvas C)
		{
			C.CursorY=C.MarginTop;
			Stack<Style> saved=new Stack<Style>();
			Style s=new Style();
			StringBuilder run=new StringBuilder();
			int depth=0, skip=-1, i=0;
			Action flush=delegate
			{
				if(run.Length==0) return;
				C.FontBold=s.Bold;
				C.FontItalic=s.Italic;
				C.FontUnder=s.Under;
				C.FontSize=s.Size;
				C.Justify=s.Align;
				C.PutText(run.ToString());
				run.Length=0;
			};
			while(i<text.Length)
			{
				char c=text[i++];
				if(c=='{') { flush(); saved.Push(s.Copy()); depth++; }
				else if(c=='}') { flush(); s=saved.Pop(); if(depth==skip) skip=-1; depth--; }
				else if(c=='\r' || c=='\n') { }
				else if(c!='\\') { if(skip<0) run.Append(c); }
				else if(text[i]=='\\' || text[i]=='{' || text[i]=='}') { if(skip<0) run.Append(text[i]); i++; }
				else if(text[i]=='\'') { if(skip<0) run.Append(Encoding.GetEncoding(1252).GetString(new byte[] {Convert.ToByte(text.Substring(i+1,2),16)})); i+=3; }
				else if(text[i]=='*') { if(skip<0) skip=depth; i++; }
				else if(!char.IsLetter(text[i])) { if(text[i]=='~' && skip<0) run.Append(' '); i++; }
				else
				{
					Match m=Regex.Match(text.Substring(i,Math.Min(40,text.Length-i)),@"^([a-z]+)(-?\d+)? ?");
					i+=m.Length;
					if(skip>=0) continue;
					string word=m.Groups[1].Value;
					int arg=m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 1;
					flush();
					switch(word)
					{
						case "fonttbl": case "colortbl": case "stylesheet": case "info": skip=depth; break;
						case "par": case "line": C.Justify=s.Align; C.NewParagraph(); break;
						case "page": C.NewPage(); break;
						case "pard": s.Align=0; break;
						case "plain": s.Bold=s.Italic=s.Under=false; s.Size=12; break;
						case "b": s.Bold=arg!=0; break;
						case "i": s.Italic=arg!=0; break;
						case "ul": s.Under=arg!=0; break;
						case "ulnone": s.Under=false; break;
						case "fs": s.Size=arg/2; break;
						case "ql": case "qj": s.Align=0; break;
						case "qc": s.Align=1; break;
						case "qr": s.Align=2; break;
						case "tab": run.Append("    "); break;
					}
				}
			}
			flush();
		}
	}

	/// <summary>Pages of text placed in twips, drawn to images, files, PDF and the stand-in printer.</summary>
	public class Canvas
	{
		private class Item
		{
			public int X, Y;
			public string Text, FontName;
			public int Size;
			public FontStyle Style;
		}

		private class Page
		{
			public Size Size=new Size(12240,15840);
			public List<Item> Items=new List<Item>();
		}

		private const string StandIn="Stand-in Printer";
		private static readonly Graphics measure=Graphics.FromImage(new Bitmap(1,1));
		private static readonly StringFormat format=new StringFormat(StringFormat.GenericTypographic) {FormatFlags=StringFormatFlags.MeasureTrailingSpaces|StringFormatFlags.NoWrap};

		private List<Page> pages=new List<Page>();
		private List<Item> line=new List<Item>();
		private int line_width;
		private string printer=StandIn;

		public int MarginTop, MarginBottom, MarginLeft, MarginRight, MarginIndent;
		public string FontName="Arial";
		public int FontSize=12;
		public bool FontBold, FontItalic, FontUnder;
		public int Justify;
		public int CursorY;
		public int PageNumber;
		public int DrawResolution=96;
		public string ImageType="PNG";

		public int PageTotal { get { return pages.Count; } }

		public int PageMaxWidth
		{
			get { int w=0; foreach(Page p in pages) w=Math.Max(w,p.Size.Width); return w; }
		}

		public string[] Printers { get { return new string[] {StandIn}; } }
		public string DefaultPrinter { get { return StandIn; } }

		private Page Current
		{
			get
			{
				while(pages.Count<Math.Max(1,PageNumber)) AddPage();
				return pages[Math.Max(1,PageNumber)-1];
			}
		}

		private void AddPage()
		{
			Page p=new Page();
			if(pages.Count>0) p.Size=pages[pages.Count-1].Size;
			pages.Add(p);
		}

		public void SetPageSize(int page,Size size)
		{
			while(pages.Count<page) AddPage();
			pages[page-1].Size=size;
		}

		private FontStyle Style
		{
			get { return (FontBold ? FontStyle.Bold : 0)|(FontItalic ? FontStyle.Italic : 0)|(FontUnder ? FontStyle.Underline : 0); }
		}

		private int Measure(string text)
		{
			// A font sized in pixels, one pixel a twip, measures in twips.
			using(Font f=new Font(FontName,FontSize*20,Style,GraphicsUnit.Pixel)) return (int)measure.MeasureString(text,f,PointF.Empty,format).Width;
		}

		/// <summary>Adds text to the current line, word by word, wrapping at the right margin.</summary>
		public void PutText(string text)
		{
			foreach(Match m in Regex.Matches(text,@"\S*\s*"))
			{
				if(m.Length==0) continue;
				int room=Current.Size.Width-MarginLeft-MarginRight-MarginIndent;
				if(line.Count>0 && line_width+Measure(m.Value.TrimEnd())>room) FlushLine();
				Item item=new Item();
				item.X=line_width;
				item.Text=m.Value;
				item.FontName=FontName;
				item.Size=FontSize;
				item.Style=Style;
				line.Add(item);
				line_width+=Measure(m.Value);
			}
		}

		private void FlushLine()
		{
			int height=FontSize*24;
			foreach(Item item in line) height=Math.Max(height,item.Size*24);
			Page p=Current;
			if(line.Count>0 && CursorY+height>p.Size.Height-MarginBottom && CursorY>MarginTop)
			{
				NewPageOnly();
				p=Current;
			}
			int x=MarginLeft+MarginIndent;
			if(Justify==1) x=MarginLeft+(p.Size.Width-MarginLeft-MarginRight-line_width)/2;
			if(Justify==2) x=p.Size.Width-MarginRight-line_width;
			foreach(Item item in line)
			{
				item.X+=x;
				item.Y=CursorY;
				p.Items.Add(item);
			}
			CursorY+=height;
			line.Clear();
			line_width=0;
		}

		private void NewPageOnly()
		{
			AddPage();
			PageNumber=pages.Count;
			CursorY=MarginTop;
		}

		/// <summary>Ends the paragraph: its last line is placed and the cursor moves below it.</summary>
		public void NewParagraph()
		{
			FlushLine();
		}

		public void NewPage()
		{
			if(line.Count>0) FlushLine();
			NewPageOnly();
		}

		public Image Draw(int page)
		{
			Page p=pages[page-1];
			float scale=DrawResolution/1440f;
			Bitmap b=new Bitmap(Math.Max(1,(int)(p.Size.Width*scale)),Math.Max(1,(int)(p.Size.Height*scale)));
			using(Graphics g=Graphics.FromImage(b))
			{
				g.Clear(Color.White);
				g.TextRenderingHint=System.Drawing.Text.TextRenderingHint.AntiAlias;
				foreach(Item item in p.Items)
				{
					using(Font f=new Font(item.FontName,Math.Max(1f,item.Size*DrawResolution/72f),item.Style,GraphicsUnit.Pixel))
					{
						g.DrawString(item.Text,f,Brushes.Black,item.X*scale,item.Y*scale,format);
					}
				}
			}
			return b;
		}

		public void ToPreview(CtrlPreview preview)
		{
			preview.Reset();
			for(int i=0;i<pages.Count;i++) preview[i]=Draw(i+1);
		}

		public void Reset(string printer)
		{
			pages.Clear();
			line.Clear();
			line_width=0;
			PageNumber=0;
			CursorY=0;
			this.printer=printer;
		}

		public void Import(Canvas c)
		{
			pages.AddRange(c.pages);
		}

		/// <summary>Writes the pages as images (ImageType JPEG or PNG) in a zip, read back by FormOutput.</summary>
		public void FileOut(string fname)
		{
			bool jpeg=string.Compare(ImageType,"JPEG",true)==0;
			int dpi=DrawResolution;
			DrawResolution=100;
			using(ZipArchive zip=new ZipArchive(File.Create(fname),ZipArchiveMode.Create))
			{
				for(int i=1;i<=pages.Count;i++)
				{
					using(Stream s=zip.CreateEntry("Page"+i.ToString("000")+(jpeg ? ".jpg" : ".png")).Open())
					using(Image img=Draw(i)) img.Save(s,jpeg ? ImageFormat.Jpeg : ImageFormat.Png);
				}
			}
			DrawResolution=dpi;
		}

		public void ExportToPDF(string fname)
		{
			PdfDocumentBuilder b=new PdfDocumentBuilder();
			PdfDocumentBuilder.AddedFont regular=b.AddStandard14Font(Standard14Font.Helvetica);
			PdfDocumentBuilder.AddedFont bold=b.AddStandard14Font(Standard14Font.HelveticaBold);
			foreach(Page p in pages)
			{
				PdfPageBuilder pb=b.AddPage(p.Size.Width/20.0,p.Size.Height/20.0);
				foreach(Item item in p.Items)
				{
					if(item.Text.Trim().Length==0) continue;
					pb.AddText(item.Text.TrimEnd(),item.Size,new PdfPoint(item.X/20.0,(p.Size.Height-item.Y)/20.0-item.Size),(item.Style&FontStyle.Bold)!=0 ? bold : regular);
				}
			}
			File.WriteAllBytes(fname,b.Build());
		}

		/// <summary>True when the printer can't print; the stand-in printer is always ready.</summary>
		public bool Status()
		{
			return false;
		}

		/// <summary>The stand-in printer (a device) writes each page as an image file and says where.</summary>
		public void Print(string title)
		{
			string folder=Path.Combine(Path.GetTempPath(),"StandInPrinter");
			Directory.CreateDirectory(folder);
			for(int i=1;i<=pages.Count;i++)
			{
				using(Image img=Draw(i)) img.Save(Path.Combine(folder,title+" page "+i+".png"),ImageFormat.Png);
			}
			Console.WriteLine(printer+": printed "+pages.Count+" page(s) of \""+title+"\" to "+folder);
		}
	}
}
