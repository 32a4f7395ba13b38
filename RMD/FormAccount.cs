/*
 * Shows a modal list of accounts, each with a type, a description and a balance, and reports which
 * row the user picked. The constructor builds the controls and fills the ledger grid from the
 * caller's MyAccount list. When the form loads, it sizes itself by the grow rate and then restores
 * saved settings through Init under the key in IName. Those settings are saved again on a close
 * that is not cancelled. After ShowDialog returns OK, the caller reads Selected and uses it as an
 * index into the same list it passed in.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Library;

namespace RMD
{
/// <summary>
/// Summary description for FormAccount.
/// </summary>
public class FormAccount : System.Windows.Forms.Form
{
	private System.Windows.Forms.Button PushCancel;
	private System.Windows.Forms.Button PushOK;
	private CtrlLedger GridList;

	/// <summary>
	/// Key under which Init loads and saves this form's settings.
	/// </summary>
	private string IName;

	public InitFile Init;

	private Sizer TheSizer;

	/// <summary>
	/// Scale factor handed to the Sizer when the form loads.
	/// </summary>
	private float GrowRate;

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	//********************************************************************************************
	// Initialization...
	//********************************************************************************************

	public FormAccount(float grow_rate, ArrayList list)
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
		IName = "FormSelectAccount.Init";
		Init = new InitFile();
		TheSizer = new Sizer(this);
		GrowRate = grow_rate;

		// Runs after InitializeComponent because ShowList overrides several designer settings,
		// such as horizontal scrolling, effects, auto select and heading size.
		ShowList(list);
	}

	//********************************************************************************************
	// Properties...
	//********************************************************************************************

	public int Selected
	{
		// Returns the grid's selected row as reported by the ledger; ModRMD indexes its account
		// list with it.
		get { return GridList.SelectedY; }
	}

	//********************************************************************************************
	// Form methods...
	//********************************************************************************************

	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if( components != null )
				components.Dispose();
		}
		base.Dispose( disposing );
	}

	//********************************************************************************************
	// Windows Form Designer generated code...
	//********************************************************************************************

	private void InitializeComponent()
	{
		this.PushCancel = new System.Windows.Forms.Button();
		this.PushOK = new System.Windows.Forms.Button();
		this.GridList = new Library.CtrlLedger();
		this.SuspendLayout();

		this.PushCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
		this.PushCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.PushCancel.Location = new System.Drawing.Point(210, 124);
		this.PushCancel.Name = "PushCancel";
		this.PushCancel.Size = new System.Drawing.Size(64, 24);
		this.PushCancel.TabIndex = 2;
		this.PushCancel.Text = "Other...";

		this.PushOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
		this.PushOK.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.PushOK.Location = new System.Drawing.Point(114, 124);
		this.PushOK.Name = "PushOK";
		this.PushOK.Size = new System.Drawing.Size(64, 24);
		this.PushOK.TabIndex = 1;
		this.PushOK.Text = "OK";

		this.GridList.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.GridList.AutoSelect = LedgerAutoSelect.None;
		this.GridList.CanScrollH = false;
		this.GridList.CanScrollV = true;
		this.GridList.CellAlignX = 0;
		this.GridList.CellAlignY = 0;
		this.GridList.Effects = false;
		this.GridList.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.GridList.FootnoteSize = 0;
		this.GridList.GridLines = LedgerGridLines.None;
		this.GridList.HeadingSize = 0;
		this.GridList.HotTracking = false;
		this.GridList.Location = new System.Drawing.Point(4, 4);
		this.GridList.Name = "GridList";
		this.GridList.SelectedX = -1;
		this.GridList.SelectedY = -1;
		this.GridList.Size = new System.Drawing.Size(384, 116);
		this.GridList.TabIndex = 0;
		this.GridList.TabStop = false;
		this.GridList.TipActive = false;

		this.AcceptButton = this.PushOK;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.PushCancel;
		this.ClientSize = new System.Drawing.Size(392, 154);
		this.ControlBox = false;
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.GridList,
					this.PushCancel,
					this.PushOK});
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(400, 148);
		this.Name = "FormAccount";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Text = "Select an Account";

		this.Closing += new System.ComponentModel.CancelEventHandler(this.FormAccount_Closing);
		this.Load += new System.EventHandler(this.FormAccount_Load);

		this.ResumeLayout(false);
	}

	//********************************************************************************************
	// Event methods...
	//********************************************************************************************

	private void FormAccount_Load(object sender, System.EventArgs e)
	{
		// The Sizer scales the layout by GrowRate before the saved settings are read from IName
		// and applied to this form.
		TheSizer.Update(GrowRate);
		TheSizer.FormMin(GrowRate);
		Init.FileLoad(IName);
		Init.FormLoad(this);
	}

	private void FormAccount_Closing(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// Settings are written back only when the close goes ahead.
		if (e.Cancel == false)
		{
			Init.FormSave(this);
			Init.FileSave(IName);
		}
	}

	//********************************************************************************************
	// Grid methods...
	//********************************************************************************************

	private void ShowList(ArrayList list)
	{
		// Suspend is paired with Resume at the end so the grid is refilled in one pass after Reset
		// clears it.
		GridList.Suspend();
		GridList.Reset();

		GridList.CanScrollV = true;
		GridList.CanScrollH = true;
		GridList.HotTracking = false;
		GridList.TipActive = false;
		GridList.Effects = true;
		GridList.AutoSelect = LedgerAutoSelect.Row;
		GridList.HeadingSize = 1;

		GridList.FontName = GridList.Font.Name;
		// The heading font is 25% larger than the base font, so a 12 pt font gives 15.
		GridList.FontSize = (int)(GridList.Font.Size * 1.25f);
		GridList.FontBold = true;
		GridList.FontItalic = false;
		GridList.FontUnder = false;
		// Row height is 120% of the current font size, so 15 gives 18.
		GridList.YSize(1, (GridList.FontSize * 120) / 100);
		GridList.CellAlignX = 0;
		GridList[1, 1] = "Type";
		GridList[2, 1] = "Description";
		GridList[3, 1] = "Balance";

		GridList.FontName = GridList.Font.Name;
		GridList.FontSize = (int)(GridList.Font.Size * 1);
		GridList.FontBold = false;
		GridList.FontItalic = false;
		GridList.FontUnder = false;
		int count = list.Count;
		for (int i = 0; i < count; i++)
		{
			MyAccount a = (MyAccount)list[i];
			// Data rows start after the heading rows; with HeadingSize 1, account i=0 goes to row
			// 2.
			int row = i + (GridList.HeadingSize + 1);
			GridList.YSize(row, (GridList.FontSize * 120) / 100);
			GridList.CellAlignX = 0;
			GridList[1, row] = a.type;
			GridList[2, row] = a.describe;
			// CellAlignX applies to the cells written after it, so the balance column gets a
			// different alignment from the text columns.
			GridList.CellAlignX = 1;
			GridList[3, row] = TextForm.SetDollar(a.balance, 0);
		}

		// Each column gets its automatic width plus one base font size of padding, so a 12 pt font
		// adds 12.
		GridList.XSize(1, GridList.XAuto(1) + (int)(GridList.Font.Size * 1));
		GridList.XSize(2, GridList.XAuto(2) + (int)(GridList.Font.Size * 1));
		GridList.XSize(3, GridList.XAuto(3) + (int)(GridList.Font.Size * 1));
		GridList.SelectedY = 0;
		GridList.Resume();
	}
}

/// <summary>
/// Summary description for MyAccount.
/// </summary>
public class MyAccount
{
	/// <summary>
	/// Plain holder for one account row; DoAdd in ModRMD fills it from asset item fields.
	/// </summary>
	public string type;
	public string describe;
	public decimal balance;

	public MyAccount(string type, string describe, decimal balance)
	{
		this.type = type;
		this.describe = describe;
		this.balance = balance;
	}
}
}
