// Stand-in for the maker's framework library (outside code that can't be had): the grid and the
// page preview controls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
	public enum LedgerAutoSelect { None, Row }

	public enum LedgerGridLines { None, Both }

	/// <summary>
	/// A grid of text cells [col,row], 1-based, heading rows first. The font and alignment members
	/// apply to the cells written after them. SelectedY is the zero-based data row, -1 for none.
	/// </summary>
	public class CtrlLedger : ScrollableControl
	{
		private class Cell
		{
			public string Text;
			public Font Font;
			public int AlignX;
		}

		private Dictionary<Point,Cell> cells=new Dictionary<Point,Cell>();
		private Dictionary<int,int> widths=new Dictionary<int,int>();
		private Dictionary<int,int> heights=new Dictionary<int,int>();
		private int cols, rows, selected_y=-1, suspended;

		public LedgerAutoSelect AutoSelect;
		public LedgerGridLines GridLines;
		public bool CanScrollH, CanScrollV, Effects, HotTracking, TipActive;
		public int CellAlignX, CellAlignY, FootnoteSize, HeadingSize, SelectedX;
		public string FontName="Microsoft Sans Serif";
		public int FontSize=8;
		public bool FontBold, FontItalic, FontUnder;

		public CtrlLedger()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint|ControlStyles.OptimizedDoubleBuffer|ControlStyles.ResizeRedraw|ControlStyles.Selectable,true);
			BackColor=SystemColors.Window;
			AutoScroll=true;
		}

		public int SelectedY
		{
			get { return selected_y; }
			set { selected_y=value; Invalidate(); }
		}

		public void Suspend() { suspended++; }

		public void Resume()
		{
			suspended=Math.Max(0,suspended-1);
			if(suspended>0) return;
			int w=0, h=0;
			for(int c=1;c<=cols;c++) w+=ColWidth(c);
			for(int r=1;r<=rows;r++) h+=RowHeight(r);
			AutoScrollMinSize=new Size(CanScrollH ? w : 0,CanScrollV ? h : 0);
			Invalidate();
		}

		public void Reset()
		{
			cells.Clear();
			widths.Clear();
			heights.Clear();
			cols=rows=0;
			selected_y=-1;
		}

		public string this[int col,int row]
		{
			get { Cell c; return cells.TryGetValue(new Point(col,row),out c) ? c.Text : string.Empty; }
			set
			{
				FontStyle s=(FontBold ? FontStyle.Bold : 0)|(FontItalic ? FontStyle.Italic : 0)|(FontUnder ? FontStyle.Underline : 0);
				Cell c=new Cell();
				c.Text=value;
				c.Font=new Font(FontName,FontSize,s,GraphicsUnit.Pixel);
				c.AlignX=CellAlignX;
				cells[new Point(col,row)]=c;
				cols=Math.Max(cols,col);
				rows=Math.Max(rows,row);
			}
		}

		public void XSize(int col,int width) { widths[col]=width; }
		public void YSize(int row,int height) { heights[row]=height; }

		/// <summary>The width of the widest text in the column.</summary>
		public int XAuto(int col)
		{
			int w=0;
			foreach(KeyValuePair<Point,Cell> kv in cells)
			{
				if(kv.Key.X==col) w=Math.Max(w,TextRenderer.MeasureText(kv.Value.Text,kv.Value.Font).Width);
			}
			return w;
		}

		private int ColWidth(int col) { int w; return widths.TryGetValue(col,out w) ? w : 64; }
		private int RowHeight(int row) { int h; return heights.TryGetValue(row,out h) ? h : Font.Height; }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int y=AutoScrollPosition.Y;
			for(int r=1;r<=rows;r++)
			{
				int h=RowHeight(r), x=AutoScrollPosition.X;
				bool selected=r-HeadingSize-1==selected_y && r>HeadingSize;
				if(selected) e.Graphics.FillRectangle(SystemBrushes.Highlight,0,y,Math.Max(ClientSize.Width,AutoScrollMinSize.Width),h);
				for(int c=1;c<=cols;c++)
				{
					int w=ColWidth(c);
					Cell cell;
					if(cells.TryGetValue(new Point(c,r),out cell))
					{
						TextFormatFlags f=TextFormatFlags.VerticalCenter|TextFormatFlags.SingleLine|(cell.AlignX==1 ? TextFormatFlags.Right : cell.AlignX==2 ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left);
						TextRenderer.DrawText(e.Graphics,cell.Text,cell.Font,new Rectangle(x+2,y,w-4,h),selected ? SystemColors.HighlightText : ForeColor,f);
					}
					x+=w;
				}
				y+=h;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			int y=AutoScrollPosition.Y;
			for(int r=1;r<=rows;r++)
			{
				y+=RowHeight(r);
				if(e.Y<y)
				{
					if(r>HeadingSize) SelectedY=r-HeadingSize-1;
					return;
				}
			}
		}

		protected override bool IsInputKey(Keys key)
		{
			return key==Keys.Up || key==Keys.Down || base.IsInputKey(key);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			int last=rows-HeadingSize-1;
			if(e.KeyCode==Keys.Up && selected_y>0) SelectedY=selected_y-1;
			if(e.KeyCode==Keys.Down && selected_y<last) SelectedY=selected_y+1;
		}
	}

	/// <summary>Shows page images one under the other in a scrolling panel.</summary>
	public class CtrlPreview : Panel
	{
		private List<PictureBox> pages=new List<PictureBox>();

		public Font TitleFont;

		public CtrlPreview()
		{
			AutoScroll=true;
			BackColor=SystemColors.AppWorkspace;
		}

		public Image this[int index]
		{
			get { return index<pages.Count ? pages[index].Image : null; }
			set
			{
				while(pages.Count<=index)
				{
					PictureBox p=new PictureBox();
					p.SizeMode=PictureBoxSizeMode.AutoSize;
					pages.Add(p);
					Controls.Add(p);
				}
				pages[index].Image=value;
				int y=AutoScrollPosition.Y+8;
				foreach(PictureBox p in pages)
				{
					p.Location=new Point(AutoScrollPosition.X+8,y);
					y+=p.Height+8;
				}
			}
		}


		public void Reset()
		{
			foreach(PictureBox p in pages) p.Dispose();
			pages.Clear();
			Controls.Clear();
		}

		/// <summary>The resolution at which a page this many inches wide fits the panel's width.</summary>
		public int PixelPerInch(decimal inches)
		{
			if(inches<=0) return 96;
			int width=ClientSize.Width-SystemInformation.VerticalScrollBarWidth-16;
			return Math.Max(8,(int)(width/inches));
		}
	}
}
