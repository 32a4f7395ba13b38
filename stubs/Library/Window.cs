// Stand-in for the maker's framework library (outside code that can't be had): window sizing, font
// sizes and the date control.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
	/// <summary>Scales a form's fonts, controls and minimum size from their designed sizes.</summary>
	public class Sizer
	{
		private Form form;
		private Size min;
		private float current=1f;
		private Dictionary<Control,float> fonts=new Dictionary<Control,float>();

		public Sizer(Form form)
		{
			this.form=form;
			min=form.MinimumSize;
			Record(form);
		}

		private void Record(Control c)
		{
			fonts[c]=c.Font.Size;
			foreach(Control child in c.Controls) Record(child);
		}

		public void Update(float factor)
		{
			if(factor==current) return;
			form.SuspendLayout();
			foreach(KeyValuePair<Control,float> kv in fonts)
			{
				Font f=kv.Key.Font;
				kv.Key.Font=new Font(f.FontFamily,kv.Value*factor,f.Style);
			}
			form.Scale(new SizeF(factor/current,factor/current));
			current=factor;
			form.ResumeLayout(true);
		}

		public void FormMin(float factor)
		{
			form.MinimumSize=new Size((int)(min.Width*factor),(int)(min.Height*factor));
		}
	}

	/// <summary>The five font sizes, 0 (smallest) to 4 (largest), and their scale factors.</summary>
	public class FontSize
	{
		private static readonly float[] factors={1.0f,1.125f,1.25f,1.5f,1.75f};

		public static int Validate(int size)
		{
			return Math.Max(0,Math.Min(factors.Length-1,size));
		}

		public static float Factor(int size)
		{
			return factors[Validate(size)];
		}

		/// <summary>The largest of the first three sizes at which the minimum size fits the screen.</summary>
		public static int StartUp(Size min)
		{
			Rectangle area=Screen.PrimaryScreen.WorkingArea;
			int size=0;
			for(int i=1;i<3;i++)
			{
				if(min.Width*factors[i]<=area.Width && min.Height*factors[i]<=area.Height) size=i;
			}
			return size;
		}
	}

	/// <summary>A date picker showing its custom format.</summary>
	public class CtrlDate : DateTimePicker
	{
		public CtrlDate()
		{
			Format=DateTimePickerFormat.Custom;
		}
	}
}
