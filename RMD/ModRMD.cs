/*
 * Defines the Required Minimum Distribution module, whose records hang under Person records and
 * keep their inputs, results and print options as Packet markup. The constructor declares the
 * module's metadata, its parent type, its stored fields and its menu. DoAdd seeds a new record
 * from the parent person: it needs a date of birth and may record a spouse's date of birth. It
 * then gathers Class 1 asset items from the person's NetWorth, AssetGroup and AssetItem children
 * and lets the user pick one of them in FormAccount. Both DoAdd and editing go through
 * OpenTheData, which runs the external RMDForm and, on OK, stores its outputs. The canvas is
 * stored as base64 JPEG and the graphs as tab-joined base64. DoAction's Preview and ViewGraph
 * commands reverse that encoding through temporary files. MakeTheDraw renders a small summary box
 * for the record.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using Library;
using DataNetModule;

namespace RMD
{
/// <summary>
/// Summary description for ModRMD.
/// </summary>
public class ModRMD : Module
{
	//********************************************************************************************
	// Initialization...
	//********************************************************************************************

	public ModRMD()
	{
		// Geometry...
		AssemblyInfo Info = new AssemblyInfo();
		// RPath is later used to find RMDForm, both for its info packet and when the form is
		// invoked.
		this.RPath = Info.RPath;

		// Module declaration...
		this.Info["FormType"] = "LibBaseForm";
		this.Info["FormName"] = "RMDForm";
		this.Info["Info"] = BaseFormLoad.GetInfo(this.RPath, "RMDForm");
		this.VNum = "1";
		this.Comment = "Required Minimum Distribution";
		// The company name comes from the "NameCompany" entry of the RMDForm info packet read
		// above.
		this.Company = this.Info.GetPacket("Info").GetString("NameCompany");
		this.Code = 54000;
		this.Table = "RMD";
		this.Extension = "TelnoVio";

		// Module parentage...
		this.ListParent.Clear();
		// Declares Person records of any kind as the parent; the add label is built from Comment.
		this.ListParent.Add(new MyParent("Person.*", new MyAdd("Calculation|" + this.Comment)));

		// Module data...
		this.ListData.Clear();
		// DataIn, DataOut and DataOptPrint hold Packet markup wrapped in a Packet root element.
		// TheCanvas holds a base64 image and TheGraphs holds tab-separated base64 graph files, all
		// as written by OpenTheData.
		this.ListData.Add(new DataString("Description", 40));
		this.ListData.Add(new DataText("DataIn"));
		this.ListData.Add(new DataText("DataOut"));
		this.ListData.Add(new DataText("DataOptPrint"));
		this.ListData.Add(new DataText("TheCanvas"));
		this.ListData.Add(new DataText("TheGraphs"));
		// Description drives both the sort order and the tree node text.
		this.SortBy = new string[] {"Description"};
		this.TreeNode = "Description";
		this.ListMenu.Clear();
		// The "Preview" menu command reaches DoAction, which matches it case-insensitively.
		this.ListMenu.Add(new MyMenu("Preview", "Preview"));
	}

	//********************************************************************************************
	// Common methods...
	//********************************************************************************************

	public object SubBaseFormAction(string Command)
	{
		// The comparison ignores case. For this one command the module Type is appended after a
		// space before it is passed on to SystemAction.
		if (string.Compare(Command, "GetUpdateLast", true) == 0)
		{
			Command += " " + this.Type;
		}
		return this.SystemAction(Command);
	}

	//********************************************************************************************
	// Setup methods...
	//********************************************************************************************

	public override void DoAdd(Packet DataNew)
	{
		// Default in...
		ModuleData MyData = this.GetData(this.GetID());
		// The new record's parent is the person whose data seeds the inputs.
		string PersonID = this.WhoIsParent(MyData.ID);
		ModuleData Person = this.GetData(PersonID);
		// Only a HasDOB value of exactly 1 allows the calculation; any other value leads to the
		// message in the else branch.
		long HasDOB = (long)Person.GetField("HasDOB");
		if (HasDOB == 1)
		{
			DateTime PersonDOB = (DateTime)Person.GetField("DateBirth");
			Packet DataIn = new Packet();
			DataIn["CalcMode"] = 0;

			// An empty ID string means there is no spouse to consider.
			string SpouseID = (string)this.ModuleAction(PersonID, "Spouse");
			if (SpouseID.Length > 0)
			{
				ModuleData Spouse = this.GetData(SpouseID);
				long SpouseHasDOB = (long)Spouse.GetField("HasDOB");
				if (SpouseHasDOB == 1)
				{
					DateTime SpouseDOB = (DateTime)Spouse.GetField("DateBirth");
					// The spouse is used only if born at least ten years after the person. For a
					// person born 1950-03-01 the threshold is 1960-03-01, so a spouse born that
					// day qualifies and one born 1960-02-28 does not.
					if (SpouseDOB >= PersonDOB.AddYears(10))
					{
						DataIn["UseSpouse"] = true;
						DataIn["SpouseDOB"] = SpouseDOB;
					}
				}
			}

			ArrayList PlansList = new ArrayList();
			// Walks three levels of children: NetWorth, then AssetGroup, then AssetItem.
			string[] NetWorthList = this.WhoIsChild(PersonID, "NetWorth.TelnoVio");
			foreach (string NetWorthID in NetWorthList)
			{
				string[] AssetGroupList = this.WhoIsChild(NetWorthID, "AssetGroup.TelnoVio");
				foreach (string AssetGroupID in AssetGroupList)
				{
					string[] AssetItemList = this.WhoIsChild(AssetGroupID, "AssetItem.TelnoVio");
					foreach (string AssetItemID in AssetItemList)
					{
						ModuleData AssetItem = this.GetData(AssetItemID);
						// Only asset items whose Class field is 1 become selectable plans.
						if ((long)AssetItem.GetField("Class") == 1)
						{
							string Type = (string)AssetItem.GetField("Type");
							string Description = (string)AssetItem.GetField("Description");
							decimal Balance = (decimal)AssetItem.GetField("Balance");
							PlansList.Add(new MyAccount(Type, Description, Balance));
						}
					}
				}
			}

			// Plan in...
			if (PlansList.Count > 0)
			{
				// The picker appears only when plans exist. If the user picks "Other...", which
				// returns Cancel, DataIn gets no plan fields.
				FormAccount Form = new FormAccount((float)this.SystemAction("GetFontFactor"), PlansList);
				Form.Init.Parent = (InitFile)this.SystemAction("GetInitParent");
				if (Form.ShowDialog() == DialogResult.OK)
				{
					// The selected index is used directly as a position in PlansList.
					MyAccount A = (MyAccount)PlansList[Form.Selected];
					DataIn["PlanType"] = A.type;
					DataIn["PlanName"] = A.describe;
					DataIn["AccountValue"] = A.balance;
				}
			}
			// The calculation year defaults to the current year.
			DataIn["CalcYear"] = DateTime.Today.Year;
			// Wrapping the markup in a Packet element lets MarkupIn(..., "Packet") read it back
			// later.
			MyData.SetField("DataIn", "<Packet>\r\n" + DataIn.MarkupOut(false) + "</Packet>\r\n");

			Packet DataOptPrint = new Packet();
			DataOptPrint["PageReport"] = 1;
			MyData.SetField("DataOptPrint", "<Packet>\r\n" + DataOptPrint.MarkupOut(false) + "</Packet>\r\n");

			// The record is stored only if the user confirms the form through OpenTheData.
			if (this.OpenTheData(MyData) == true)
			{
				this.SetData(MyData);
			}
		}
		else
		{
			MessageBox.Show("The " + this.Comment + " calculation requires a date of birth.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}

	public override object DoAction(string Command)
	{
		//Results passed back...
		object Results = null;

		//Decode the incoming command...
		string[] Split = Command.Split();
		// Split() with no arguments splits on whitespace; the first token is upper-cased, so
		// "preview" and "Preview" both match.
		switch (Split[0].Trim().ToUpper())
		{
		case "PREVIEW":
		{
			ModuleData MyData = this.GetData(this.GetID());
			Packet DataOptPrint = new Packet();
			DataOptPrint.MarkupIn((string)MyData.GetField("DataOptPrint"), "Packet");
			string Printer = DataOptPrint.GetString("Printer");
			string TheCanvas = (string)MyData.GetField("TheCanvas");
			// The stored base64 canvas is decoded into a temporary file for FormOutput, and the
			// file is deleted after the dialog closes.
			string FName = Path.GetTempFileName();
			this.FileWrite(FName, Convert.FromBase64String(TheCanvas));
			FormOutput Form = new FormOutput(Printer, FName);
			Form.Text = "Preview " + this.Comment + " \"" + (string)MyData.GetField("Description") + "\"";
			Form.Init.Parent = (InitFile)this.SystemAction("GetInitParent");
			Form.ShowDialog(System.Windows.Forms.Form.ActiveForm);
			File.Delete(FName);
			break;
		}
		case "VIEWGRAPH":
		{
			if (Split.Length > 1)
			{
				int Index;
				try
				{	
					// Any conversion failure is rethrown as a message naming the action.
					Index = Convert.ToInt32(Split[1].Trim());
				}
				catch
				{
					throw new Exception("Action \"ViewGraph\" - parameter invalid");
				}
				ModuleData MyData = this.GetData(this.GetID());
				string TheGraph = (string)MyData.GetField("TheGraphs");
				if (TheGraph.Length > 0)
				{
					// Graphs are tab-separated in the order OpenTheData wrote them, so Index 0 is
					// the first one. An index that is too large, or an empty field, shows nothing.
					string[] Temp = TheGraph.Split('\t');
					if (Index < Temp.Length)
					{
						string FName = Path.GetTempFileName();
						this.FileWrite(FName, Convert.FromBase64String(Temp[Index]));
						Graph MyGraph = new Graph();
						MyGraph.FileIn(FName);
						File.Delete(FName);					
						FormGraph Form = new FormGraph(MyGraph);
						Form.Init.Parent = (InitFile)this.SystemAction("GetInitParent");
						Form.ShowDialog(System.Windows.Forms.Form.ActiveForm);						
					}
				}
			}
			else
			{
				throw new Exception("Action \"ViewGraph\" - parameter missing");
			}
			break;
		}
		}
		// Neither command sets Results, so the method returns null.
		return Results;
	}

	//********************************************************************************************
	// Cut and paste methods...
	//********************************************************************************************

	public override bool CanCut()
	{
		// Cut and paste are both refused with the same warning, so the record stays under its
		// person.
		MessageBox.Show("The illustration cannot be moved because it is matched to the person.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		return false;
	}

	public override bool CanPaste()
	{
		MessageBox.Show("The illustration cannot be moved because it is matched to the person.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		return false;
	}

	//********************************************************************************************
	// Tree methods...
	//********************************************************************************************

	public override string MakeTheTag(ModuleData MyData)
	{
		// The tree tag is just the record's Description.
		return (string)MyData.GetField("Description");
	}

	//********************************************************************************************
	// Draw methods...
	//********************************************************************************************

	public override void MakeTheDraw(ModuleData MyData, ModuleDraw MyDraw)
	{
		//Create the nessary...
		Size MySize = Size.Empty;
		Packet DataIn = new Packet();
		DataIn.MarkupIn((string)MyData.GetField("DataIn"), "Packet");
		Packet DataOut = new Packet();
		DataOut.MarkupIn((string)MyData.GetField("DataOut"), "Packet");

		//Get the items to draw with...
		string Descrip = (string)MyData.GetField("Description");
		string CalcText = DataIn.GetString("CalcModeText");
		string YearText = DataIn.GetInt32("CalcYear").ToString();
		string AmountText = TextForm.SetDollar(DataOut.GetDecimal("RMD"), 0);
		string Title = "RMD";

		//Determine the window size...
		MySize.Width = 124;
		// Height 90 fits the title at y=4 plus four rows starting at y=22, each 16 high, which end
		// at y=86.
		MySize.Height = 90;
		MySize.Width = Math.Max(MySize.Width, 4+MyDraw.GetSize(Title, MyDraw.FontHead, 18, FontStyle.Bold).Width+4);
		MySize.Width = Math.Max(MySize.Width, 124+MyDraw.GetSize(Descrip, MyDraw.FontText, 16, FontStyle.Regular).Width+4);
		MySize.Width = Math.Max(MySize.Width, 124+MyDraw.GetSize(CalcText, MyDraw.FontText, 16, FontStyle.Regular).Width+4);
		MySize.Width = Math.Max(MySize.Width, 124+MyDraw.GetSize(YearText, MyDraw.FontText, 16, FontStyle.Regular).Width+4);
		MySize.Width = Math.Max(MySize.Width, 124+MyDraw.GetSize(AmountText, MyDraw.FontText, 16, FontStyle.Regular).Width+4);

		//Create the drawing area...
		MyDraw.Reset(MySize);

		//Draw the information...
		Point MyText = Point.Empty;

		MyText.X = 4;
		MyText.Y = 4;
		MyDraw.PutHead(Title, MyText, DrawTextXAlign.Default, DrawTextYAlign.Default, 18, FontStyle.Bold);

		MyText.X = 4;
		MyText.Y = 22;
		MyDraw.PutText("Description:", MyText, DrawTextXAlign.Default, DrawTextYAlign.Default, 16, FontStyle.Bold);
		MyText.Y += 16;
		MyDraw.PutText("Calculation:", MyText, DrawTextXAlign.Default, DrawTextYAlign.Default, 16, FontStyle.Bold);
		MyText.Y += 16;
		MyDraw.PutText("Year:", MyText, DrawTextXAlign.Default, DrawTextYAlign.Default, 16, FontStyle.Bold);
		MyText.Y += 16;
		MyDraw.PutText("Amount:", MyText, DrawTextXAlign.Default, DrawTextYAlign.Default, 16, FontStyle.Bold);
		MyText.Y += 16;

		MyText.X = 124;
		MyText.Y = 22;
		MyDraw.PutText(Descrip, MyText, DrawTextXAlign.Default, DrawTextYAlign.Default, 16, FontStyle.Regular);
		MyText.Y += 16;
		MyDraw.PutText(CalcText, MyText, DrawTextXAlign.Default, DrawTextYAlign.Default, 16, FontStyle.Regular);
		MyText.Y += 16;
		MyDraw.PutText(YearText, MyText, DrawTextXAlign.Default, DrawTextYAlign.Default, 16, FontStyle.Regular);
		MyText.Y += 16;
		MyDraw.PutText(AmountText, MyText, DrawTextXAlign.Default, DrawTextYAlign.Default, 16, FontStyle.Regular);
		MyText.Y += 16;
	}

	//********************************************************************************************
	// Open the data...
	//********************************************************************************************

	public override bool OpenTheData(ModuleData MyData)
	{
		// Stays false unless the form returns OK and every field is written.
		bool Results = false;

		Packet FormData = new Packet();
		FormData["Description"] = MyData.GetField("Description");
		// The parent's packet is fetched through a module action and passed to the form as main
		// data.
		Packet MainData = (Packet)this.ModuleAction(this.WhoIsParent(MyData.ID), "GetPacket");
		Packet DataIn = new Packet();
		DataIn.MarkupIn((string)MyData.GetField("DataIn"), "Packet");
		Packet DataOut = new Packet();
		Packet DataOptPrint = new Packet();
		DataOptPrint.MarkupIn((string)MyData.GetField("DataOptPrint"), "Packet");
		Canvas TheCanvas = new Canvas();
		ArrayList TheGraphs = new ArrayList();
		InitFile Init = (InitFile)this.SystemAction("GetInitParent");
		ProxySetup Proxy = (ProxySetup)this.SystemAction("GetProxySetup");
		StateList States = (StateList)this.SystemAction("GetStateList");

		try
		{
			// SubBaseFormAction is passed as the callback through which the form can request
			// system actions.
			if (BaseFormLoad.Invoke(this.RPath, "RMDForm", Form.ActiveForm, BaseFormMode.Outside, FormData, MainData, DataIn, DataOut, DataOptPrint, TheCanvas, TheGraphs, Init, Proxy, States, new CallbackBaseFormAction(this.SubBaseFormAction)) == DialogResult.OK)
			{
				MyData.SetField("Description", FormData.GetString("Description"));
				MyData.SetField("DataIn", "<Packet>\r\n" + DataIn.MarkupOut(false) + "</Packet>\r\n");
				MyData.SetField("DataOut", "<Packet>\r\n" + DataOut.MarkupOut(false) + "</Packet>\r\n");
				MyData.SetField("DataOptPrint", "<Packet>\r\n" + DataOptPrint.MarkupOut(false) + "</Packet>\r\n");
				string FName;
				string Temp = string.Empty;
			
				// One temporary path serves the canvas and then each graph in turn; the file is
				// read and deleted after each write.
				FName = Path.GetTempFileName();
				TheCanvas.ImageType = "JPEG";
				TheCanvas.FileOut(FName);
				Temp = System.Convert.ToBase64String(this.FileRead(FName));
				File.Delete(FName);
				MyData.SetField("TheCanvas", Temp);
			
				Temp = string.Empty;
				int count = TheGraphs.Count;
				for (int i = 0; i < count; i++)
				{
					((Graph)TheGraphs[i]).FileOut(FName);
					// A tab goes only between entries, so three graphs give "a\tb\tc".
					if (Temp.Length > 0) Temp += '\t';
					Temp += System.Convert.ToBase64String(this.FileRead(FName));
					File.Delete(FName);
				}
				MyData.SetField("TheGraphs", Temp);
				Results = true;
			}
		}
		catch (Exception e)
		{
			// Any failure is shown to the user, and the method then returns Results without
			// raising the error.
			MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		return Results;
	}

	private byte[] FileRead(string fname)
	{
		// A missing file yields an empty array rather than an exception.
		byte[] Results = new byte[0];
		if (File.Exists(fname) == true)
		{
			FileStream stm = new FileStream(fname, FileMode.Open, FileAccess.Read);
			int size = (int)stm.Length;
			Results = new byte[size];
			stm.Read(Results, 0, size);
			stm.Close();
		}
		return Results;
	}

	private void FileWrite(string fname, byte[] data)
	{
		// FileMode.Create overwrites any existing file at the path, including the empty file
		// GetTempFileName creates.
		FileStream stm = new FileStream(fname, FileMode.Create, FileAccess.Write);
		int size = data.Length;
		stm.Write(data, 0, size);
		stm.Close();
	}
}
}
