/*
 * Collects advisor, client and plan inputs on tabbed pages, runs the RMDCalc calculation and the
 * RMDPrint formatting, and previews, prints or exports the result. DoForm is the entry point: it
 * loads settings, runs the credential and update checks for the mode, fills the controls from the
 * caller's packets, shows the dialog, and on OK copies the working packets and canvas back.
 * PushData methods move packet values into the controls, and PullData methods rebuild the packets
 * from the controls, throwing Validation unless muted. Results are cached in a chain: DoValue,
 * DoOutput and DoPreview each build on the stage before. NoValue, NoOutput and NoPreview clear
 * those stages downward when an input changes. Cases are saved and loaded through TheStore as
 * Person, In, Out and OptPrint packets, which are matched back by their Tag.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Text;
using Library;

namespace RMDForm
{
	/// <summary>
	/// Required minimum distribution form.
	/// </summary>
	public class RMDForm : Library.BaseForm
	{
		/// <summary>
		/// The controls below are created and wired to their handlers in InitializeComponent.
		/// PushData methods fill them from the packets, and PullData methods read them back.
		/// </summary>
		private System.Windows.Forms.Button PushCancel;
		private System.Windows.Forms.Button PushOK;
		private System.Windows.Forms.TabControl TabMain;
		private System.Windows.Forms.TabPage PageAgent;
		private System.Windows.Forms.TabPage PageClient;
		private System.Windows.Forms.TabPage PageDescription;
		private System.Windows.Forms.TabPage PageRMD;
		private System.Windows.Forms.TabPage PagePreview;
		private System.Windows.Forms.MainMenu MenuMain;
		private System.Windows.Forms.MenuItem MainFile;
		private System.Windows.Forms.MenuItem MainFileNew;
		private System.Windows.Forms.MenuItem MainFileLine0;
		private System.Windows.Forms.MenuItem MainFileOpen;
		private System.Windows.Forms.MenuItem MainFileLine1;
		private System.Windows.Forms.MenuItem MainFileSave;
		private System.Windows.Forms.MenuItem MainFileSaveDefault;
		private System.Windows.Forms.MenuItem MainFileLine2;
		private System.Windows.Forms.MenuItem MainFileBackup;
		private System.Windows.Forms.MenuItem MainFileRestore;
		private System.Windows.Forms.MenuItem MainFileLine3;
		private System.Windows.Forms.MenuItem MainFileUpdate;
		private System.Windows.Forms.MenuItem MainFileLine4;
		private System.Windows.Forms.MenuItem MainFileExit;
		private System.Windows.Forms.MenuItem MainViewSize;
		private System.Windows.Forms.MenuItem MainViewSizeSmallest;
		private System.Windows.Forms.MenuItem MainViewSizeSmall;
		private System.Windows.Forms.MenuItem MainViewSizeMedium;
		private System.Windows.Forms.MenuItem MainViewSizeLarge;
		private System.Windows.Forms.MenuItem MainViewSizeLargest;
		private System.Windows.Forms.MenuItem MainHelpContents;
		private System.Windows.Forms.MenuItem MainHelpLine0;
		private System.Windows.Forms.MenuItem MainHelpTutorial;
		private System.Windows.Forms.MenuItem MainHelpLine1;
		private System.Windows.Forms.MenuItem MainHelpAbout;
		private System.Windows.Forms.MenuItem MainHelp;
		private System.Windows.Forms.Label LabelActivate;
		private System.Windows.Forms.TextBox TextAgentLicense;
		private System.Windows.Forms.Label LabelAgentLicense;
		private System.Windows.Forms.TextBox TextAgentEMail;
		private System.Windows.Forms.Label LabelAgentEMail;
		private System.Windows.Forms.TextBox TextAgentPhone;
		private System.Windows.Forms.Label LabelAgentPhone;
		private System.Windows.Forms.Label LabelAgentState;
		private System.Windows.Forms.TextBox TextAgentZip;
		private System.Windows.Forms.Label LabelAgentZip;
		private System.Windows.Forms.ComboBox DropAgentState;
		private System.Windows.Forms.TextBox TextAgentCity;
		private System.Windows.Forms.Label LabelAgentCity;
		private System.Windows.Forms.TextBox TextAgentAddress;
		private System.Windows.Forms.Label LabelAgentAddress;
		private System.Windows.Forms.TextBox TextAgentAgency;
		private System.Windows.Forms.Label LabelAgentAgency;
		private System.Windows.Forms.TextBox TextAgentNameLast;
		private System.Windows.Forms.TextBox TextAgentNameMiddle;
		private System.Windows.Forms.TextBox TextAgentNameFirst;
		private System.Windows.Forms.Label LabelAgentName;
		private System.Windows.Forms.Label LabelAgentNameLast;
		private System.Windows.Forms.Label LabelAgentNameMiddle;
		private System.Windows.Forms.Label LabelAgentNameFirst;
		private System.Windows.Forms.TextBox TextClientEMail;
		private System.Windows.Forms.Label LabelClientEMail;
		private System.Windows.Forms.TextBox TextClientPhone;
		private System.Windows.Forms.Label LabelClientPhone;
		private System.Windows.Forms.Button PushNotes;
		private System.Windows.Forms.RadioButton RadioClientSexFemale;
		private System.Windows.Forms.RadioButton RadioClientSexMale;
		private System.Windows.Forms.Label LabelClientSex;
		private System.Windows.Forms.TextBox TextClientAge;
		private System.Windows.Forms.Label LabelClientAge;
		private System.Windows.Forms.CheckBox CheckClientDOB;
		private Library.CtrlDate DateClientDOB;
		private System.Windows.Forms.Label LabelClientDOB;
		private System.Windows.Forms.TextBox TextClientZip;
		private System.Windows.Forms.Label LabelClientZip;
		private System.Windows.Forms.ComboBox DropClientState;
		private System.Windows.Forms.Label LabelClientState;
		private System.Windows.Forms.TextBox TextClientCity;
		private System.Windows.Forms.Label LabelClientCity;
		private System.Windows.Forms.TextBox TextClientAddress;
		private System.Windows.Forms.Label LabelClientAddress;
		private System.Windows.Forms.TextBox TextClientNameLast;
		private System.Windows.Forms.TextBox TextClientNameMiddle;
		private System.Windows.Forms.TextBox TextClientNameFirst;
		private System.Windows.Forms.Label LabelClientName;
		private System.Windows.Forms.Label LabelClientNameLast;
		private System.Windows.Forms.Label LabelClientNameMiddle;
		private System.Windows.Forms.Label LabelClientNameFirst;
		private System.Windows.Forms.Label LabelBaseStateValue;
		private System.Windows.Forms.Label LabelBaseState;
		private System.Windows.Forms.Label LabelBaseSexValue;
		private System.Windows.Forms.Label LabelBaseSex;
		private System.Windows.Forms.Label LabelBaseAgeValue;
		private System.Windows.Forms.Label LabelBaseAge;
		private System.Windows.Forms.Label LabelBaseNameValue;
		private System.Windows.Forms.Label LabelBaseName;
		private System.Windows.Forms.TextBox TextDescription;
		private System.Windows.Forms.Label LabelDescription;
		/// <summary>
		/// The constructor disables the printer drop and both output buttons when the canvas
		/// reports no printer list.
		/// </summary>
		internal System.Windows.Forms.Button PushPDF;
		internal System.Windows.Forms.Button PushPrint;
		internal System.Windows.Forms.Label LabelPrinter;
		internal System.Windows.Forms.ComboBox DropPrinter;
		internal System.Windows.Forms.GroupBox GroupPrint;
		internal System.Windows.Forms.CheckBox CheckPrintReport;
		internal System.Windows.Forms.CheckBox CheckPrintCover;
		private Library.CtrlPreview PreviewPrint;
		private System.Windows.Forms.MenuItem MainView;
		private System.Windows.Forms.GroupBox GroupPersonal;
		private System.Windows.Forms.GroupBox GroupCalculation;
		private System.Windows.Forms.GroupBox GroupPlan;
		private System.Windows.Forms.Label LabelPlanType;
		private System.Windows.Forms.Label LabelPlanName;
		private System.Windows.Forms.TextBox TextPlanName;
		private System.Windows.Forms.ComboBox DropPlanType;
		private System.Windows.Forms.GroupBox GroupRMD;
		private System.Windows.Forms.GroupBox GroupSpouse;
		private System.Windows.Forms.Label LabelAccountValue;
		private System.Windows.Forms.TextBox TextAccountValue;
		private System.Windows.Forms.Label LabelUseSpouse;
		private System.Windows.Forms.Label LabelUseSpouseNote;
		private System.Windows.Forms.RadioButton RadioSpouseNo;
		private System.Windows.Forms.RadioButton RadioSpouseYes;
		private System.Windows.Forms.Panel PanelSpouseDOB;
		private Library.CtrlDate DateSpouseDOB;
		private System.Windows.Forms.Label LabelSpouseDOB;
		private System.Windows.Forms.Panel PanelOriginalDOB;
		private System.Windows.Forms.Panel PanelOriginalDOD;
		private Library.CtrlDate DateOriginalDOB;
		private System.Windows.Forms.Label LabelOriginalDOB;
		private Library.CtrlDate DateOriginalDOD;
		private System.Windows.Forms.Label LabelOriginalDOD;
		private System.Windows.Forms.RadioButton RadioModeOriginal;
		private System.Windows.Forms.RadioButton RadioModeSpouse;
		private System.Windows.Forms.RadioButton RadioModeNonSpouse;
		private System.Windows.Forms.ComboBox DropCalcYear;
		private System.Windows.Forms.Label LabelCalcYear;

		/// <summary>
		/// Path of the resource file under RPath. Entries are read by appending a bar and an entry
		/// name to it, as DoCredential does for Credential.Init.
		/// </summary>
		private string RName;
		/// <summary>
		/// Rescales the form for the chosen font size. ResolveSizer hands it the factor for
		/// font_size on load and after each size change.
		/// </summary>
		private Library.Sizer TheSizer;

		/// <summary>
		/// Folder and file name of the settings file for this gate and build. DoForm sets both,
		/// loads the file at its start and saves it at its end, whatever the dialog result.
		/// </summary>
		private string IPath, IName;
		/// <summary>
		/// User settings such as FontSize, AutoTutorial and ExportPDF. DoForm links it to the
		/// host's settings through Parent. The tutorial and notes forms link their own settings to
		/// it.
		/// </summary>
		private Library.InitFile Init;

		/// <summary>
		/// Set at the start of DoForm. New and Scratch run the credential and update checks and
		/// edit advisor and client data here. Outside leaves those to the host, reached through
		/// DoAction.
		/// </summary>
		private Library.BaseFormMode Mode;
		/// <summary>
		/// Working packets, one per data area. Their Tags, set in the constructor, are what
		/// StoreArrayIn matches and what the case store column paths name.
		/// </summary>
		private Library.Packet DataDescribe;
		private Library.Packet DataPerson;
		/// <summary>
		/// DataIn holds the calculation inputs. DataOut is never set from controls: it is reset,
		/// handed to the calculation, saved with the case and returned to the caller on OK.
		/// </summary>
		private Library.Packet DataIn;
		private Library.Packet DataOut;
		private Library.Packet DataOptPrint;
		private Library.Packet DataOptGraph;

		/// <summary>
		/// Holds the formatted pages. NoOutput and DoOutput reset it, and DoPreview draws it into
		/// the preview. On OK it is imported into the caller's canvas.
		/// </summary>
		private Library.Canvas TheCanvas;

		/// <summary>
		/// Tracks the client's birthdate or age. Its DOB is the reference for the date checks in
		/// PullDataIn and the starting value for the planholder and spouse birthdates.
		/// </summary>
		private Library.MyAge TheAge;
		/// <summary>
		/// Tracks the selected client state. DoForm sets its default from the state list.
		/// </summary>
		private Library.MyState TheState;
		/// <summary>
		/// Case storage. DoForm sets its gate, build, folder and list columns before the first
		/// load.
		/// </summary>
		private Library.MyStore TheStore;

		/// <summary>
		/// Chooses whether RMDCalc and RMDPrint run through the web service (Service) or are
		/// invoked locally from RPath (Module).
		/// </summary>
		private Library.ProxyMode p_mode;
		/// <summary>
		/// Proxy settings for service calls. They are taken from the caller when given, or created
		/// in DoForm.
		/// </summary>
		private Library.ProxySetup p_setup;
		/// <summary>
		/// State list that fills both state drops. It is supplied by the caller or built in DoForm
		/// from a resource override.
		/// </summary>
		private Library.StateList s_list;

		private string NameCompany;
		private string NameProduct;
		private string DefaultState;
		private string ServiceURL;
		private int ServiceTimeout;
		private string ServiceGate;
		private string ServiceKey;
		private string UpdateBuild;
		private string UpdateDelay;
		/// <summary>
		/// Last update time in ticks. 0 and -1 act as markers: 0 is stored before an update is
		/// attempted, and -1 is used for Outside hosts and beta upgrades.
		/// </summary>
		private long UpdateLast;
		/// <summary>
		/// End of the credential period in ticks, set by DoCredential. It stays 0 until a
		/// registration succeeds with a readable end date, and it is passed to every update test.
		/// </summary>
		private long UpdateLapse;
		/// <summary>
		/// Filled by AppUpdate.UpdateTest through ref and shown in the About box.
		/// </summary>
		private string UpdateNext;
		/// <summary>
		/// Texts for the registration and update error dialogs. They are empty unless the resource
		/// supplies them.
		/// </summary>
		private string DisabledHead, DisabledBody;

		/// <summary>
		/// List of "caption,target" strings passed to the About box.
		/// </summary>
		private ArrayList CompanyLink;

		// The size of the active font
		private int font_size;

		/// <summary>
		/// Credential data from registration. Any field it holds overrides the saved advisor field
		/// and locks the box. Its code and dates appear in About, and its guid goes to the update
		/// service.
		/// </summary>
		private Library.CredRecord CRecord;
		/// <summary>
		/// Text shown under the advisor fields after a registration that returned data. It is set
		/// in DoCredential.
		/// </summary>
		private string CHelp;
		/// <summary>
		/// Help and tutorial paths relative to RPath. DoForm sets them before any Help menu handler
		/// can run.
		/// </summary>
		private string OnlineHelp;
		private string OnlineTutor;

		/// <summary>
		/// Release stamp loaded from an optional resource beside the program. It is merged into
		/// every DataIn, its StampInput prefixes the caption, and its BetaType decides
		/// IsBetaUpgrade.
		/// </summary>
		private Packet BetaRelease;

		/// <summary>
		/// Client notes as text. They are kept in DataPerson as UTF-8 bytes under Notes.
		/// </summary>
		private string client_notes;

		/// <summary>
		/// Bounds of the calculation year list. A year's list index is its offset from year_min, so
		/// any code that sets or reads DropCalcYear by index must use the same subtraction.
		/// </summary>
		private int year_min, year_max;

		/// <summary>
		/// ValidValue, ValidOutput and ValidPreview are the cached stages of the calculation chain.
		/// QuoteDirty marks changes not yet saved, and StoreResolve asks about it.
		/// </summary>
		private bool ValidValue, ValidOutput, ValidPreview, QuoteDirty;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds the controls, creates the working packets and canvas, and reads product defaults
		/// from the Initialize.Init resource entry. The user settings file is not touched here;
		/// DoForm loads it.
		/// </summary>
		public RMDForm():
			base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Extract product information
			//
			AssemblyInfo my_asmbinfo=new AssemblyInfo();
			VNum=my_asmbinfo.Version.ToString();
			Comment=my_asmbinfo.Description;
			// RPath is the base folder for the resource file, the beta stamp, help, the tutorial
			// and the local calculation.
			RPath=my_asmbinfo.RPath;
			VNum="1";

			//
			// Parse resource file
			//
			RName=RPath+"RMDForm.NETRes";

			//
			// Initialize sizer
			//
			TheSizer=new Library.Sizer(this);

			//
			// Initialize other variables
			//
			Init=new InitFile();
			// The Tags must stay Describe, Person, In, Out, OptPrint and OptGraph. StoreArrayIn
			// dispatches on the upper-cased Tag, and the TheStore columns address packets as
			// Tag/key.
			DataDescribe=new Packet();
			DataDescribe.Tag="Describe";
			DataPerson=new Packet();
			DataPerson.Tag="Person";
			DataIn=new Packet();
			DataIn.Tag="In";
			DataOut=new Packet();
			DataOut.Tag="Out";
			DataOptPrint=new Packet();
			DataOptPrint.Tag="OptPrint";
			DataOptGraph=new Packet();
			DataOptGraph.Tag="OptGraph";

			TheCanvas=new Canvas();
			string[] my_printers=TheCanvas.Printers;
			// With no printers, printing and PDF export are disabled. PushDataOptPrint and
			// PullDataOptPrint then skip the printer setting.
			if(my_printers==null)
			{
				DropPrinter.Enabled=false;
				PushPrint.Enabled=false;
				PushPDF.Enabled=false;
			}
			else
			{
				// Each printer name becomes a list item. PushDataOptPrint later selects the
				// default or the saved printer by matching these strings.
				int size=my_printers.Length;
				for(int i=0;i<size;i++)
				{
					DropPrinter.Items.Add(my_printers[i]);
				}
			}

			// Helpers for client age, client state and case storage. Their settings are completed
			// in DoForm.
			TheAge=new Library.MyAge();
			TheState=new Library.MyState();
			TheStore=new MyStore();

			//
			// Parse INI file
			//
			ResLoad my_res=new ResLoad();
			// my_ini holds read-only product defaults from the resource file. It is separate from
			// Init, which is the user's settings file loaded later in DoForm.
			InitFile my_ini=new InitFile();
			try
			{
				// If the resource cannot be read, my_ini stays empty and every setting below keeps
				// its default.
				my_ini.FileText(my_res.LoadString(RName+"|Initialize.Init"));
			}
			catch
			{
			}

			p_mode=ProxyMode.Module;
			// An absent key leaves Module. A value of 0 selects Service, and any other value
			// selects Module.
			if(my_ini.Exists("ModeModule"))
			{
				if(my_ini.GetInt32("ModeModule")==0) p_mode=ProxyMode.Service;
				else p_mode=ProxyMode.Module;
			}

			p_setup=null;
			s_list=null;

			// Defaults used when the resource has no matching key. NameProduct and NameCompany
			// feed the caption and the About box.
			NameCompany="TelnoVio, Inc.";
			NameProduct="Required Minimum Distribution Calculator";
			if(my_ini.Exists("NameCompany")) NameCompany=my_ini.GetString("NameCompany");
			if(my_ini.Exists("NameProduct")) NameProduct=my_ini.GetString("NameProduct");

			// DefaultState becomes the state list default in DoForm, but only when DoForm builds
			// its own list rather than using the caller's.
			DefaultState="CA";
			if(my_ini.Exists("DefaultState")) DefaultState=my_ini.GetString("DefaultState");

			// No key overrides ServiceURL. ServiceTimeout, ServiceGate and ServiceKey can be
			// overridden below, and all four are passed on every service call.
			ServiceURL="http://service.vendor.example/Service/Service.asmx";
			ServiceTimeout=15000;
			ServiceGate="SSL";
			ServiceKey="SSL";
			if(my_ini.Exists("ServiceTimeout")) ServiceTimeout=my_ini.GetInt32("ServiceTimeout");
			if(my_ini.Exists("ServiceGate")) ServiceGate=my_ini.GetString("ServiceGate");
			if(my_ini.Exists("ServiceKey")) ServiceKey=my_ini.GetString("ServiceKey");

			// ServiceGate and UpdateBuild together name the settings folder, the stored update
			// time, the credential registry entry and the case store.
			UpdateBuild="SSL_RMD";
			// UpdateDelay is passed unchanged to AppUpdate.UpdateTest.
			UpdateDelay="DayCount=30";
			if(my_ini.Exists("UpdateBuild")) UpdateBuild=my_ini.GetString("UpdateBuild");
			if(my_ini.Exists("UpdateDelay")) UpdateDelay=my_ini.GetString("UpdateDelay");

			// Update state starts empty. DoForm fills it from the stored time or from the host.
			UpdateLast=0;
			UpdateLapse=0;
			UpdateNext="";

			DisabledHead=string.Empty;
			DisabledBody=string.Empty;
			if(my_ini.Exists("DisabledHead")) DisabledHead=my_ini.GetString("DisabledHead");
			if(my_ini.Exists("DisabledBody")) DisabledBody=my_ini.GetString("DisabledBody");

			// Three default links. The whole list is replaced when the resource has a CompanyLink
			// key.
			CompanyLink=new ArrayList();
			CompanyLink.Add("www.vendor.example,http://www.vendor.example");
			CompanyLink.Add("Order,https://vendor.example/sales/mall/productpage.aspx");
			CompanyLink.Add("Support,mailto:support@vendor.example");
			if(my_ini.Exists("CompanyLink"))
			{
				CompanyLink.Clear();
				// Links are separated by "|", and each entry is "caption,target". A present but
				// empty value leaves no links at all.
				string my_companylink=my_ini.GetString("CompanyLink").Trim();
				if(my_companylink.Length>0)
				{
					string[] my_token=my_companylink.Split('|');
					// Each entry is trimmed but not checked for a comma.
					foreach(string this_token in my_token) CompanyLink.Add(this_token.Trim());
				}
			}

			// Info carries these settings to StartUp.Run in DoForm.
			Info["NameCompany"]=NameCompany;
			Info["NameProduct"]=NameProduct;
			Info["ServiceURL"]=ServiceURL;
			Info["ServiceTimeout"]=ServiceTimeout;
			Info["ServiceGate"]=ServiceGate;
			Info["ServiceKey"]=ServiceKey;
			Info["UpdateBuild"]=UpdateBuild;
			Info["UpdateDelay"]=UpdateDelay;
			// Only the file name of the resource file is published, not its folder.
			Info["ResourceFile"]=Path.GetFileName(RName);
			Info["About"]="About.BMP";
			if(my_ini.Exists("_Comment")) Info["_Comment"]=my_ini.GetString("_Comment");
			if(my_ini.Exists("_Extension")) Info["_Extension"]=my_ini.GetString("_Extension");

			// Placeholder until DoForm reads the real size.
			font_size=0;

			BetaRelease=new Packet();

			CRecord=new CredRecord();

			CHelp=string.Empty;

			client_notes=string.Empty;

			// The plan type list. SetPlanType matches saved text against these items and falls
			// back to the first, so IRA must stay at index 0. PullDataIn looks for the Roth IRA
			// text.
			DropPlanType.Items.Add("IRA");
			DropPlanType.Items.Add("403(b)");
			DropPlanType.Items.Add("401(k)");
			DropPlanType.Items.Add("457");
			DropPlanType.Items.Add("401(a)");
			DropPlanType.Items.Add("SEP-IRA");
			DropPlanType.Items.Add("SIMPLE IRA");
			DropPlanType.Items.Add("Roth IRA");

			// The year list runs from 2001 to the current year inclusive. In 2010 it holds ten
			// items, at indexes 0 to 9.
			year_min=2001;
			year_max=DateTime.Today.Year;
			for(int i=year_min;i<=year_max;i++)
			{
				DropCalcYear.Items.Add(i);
			}
			// The index is the year's offset from year_min. With year_min 2001 and the current
			// year 2010, index 9 selects 2010.
			DropCalcYear.SelectedIndex=DateTime.Today.Year-year_min;
		}

		/// <summary>
		/// True when the beta stamp marks an upgrade build. Such a build treats the last update as
		/// -1 in every update test and refuses the Internet Update menu.
		/// </summary>
		private bool IsBetaUpgrade
		{
			get
			{
				// The beta type is compared case-insensitively, so "upgrade" also matches.
				return (string.Compare(BetaRelease.GetString("BetaType"),"Upgrade",true)==0);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the component container is disposed here; the base class handles the rest.
			if(disposing)
			{
				if(components!=null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RMDForm));
			this.PushCancel = new System.Windows.Forms.Button();
			this.PushOK = new System.Windows.Forms.Button();
			this.TabMain = new System.Windows.Forms.TabControl();
			this.PageAgent = new System.Windows.Forms.TabPage();
			this.LabelActivate = new System.Windows.Forms.Label();
			this.TextAgentLicense = new System.Windows.Forms.TextBox();
			this.LabelAgentLicense = new System.Windows.Forms.Label();
			this.TextAgentEMail = new System.Windows.Forms.TextBox();
			this.LabelAgentEMail = new System.Windows.Forms.Label();
			this.TextAgentPhone = new System.Windows.Forms.TextBox();
			this.LabelAgentPhone = new System.Windows.Forms.Label();
			this.LabelAgentState = new System.Windows.Forms.Label();
			this.TextAgentZip = new System.Windows.Forms.TextBox();
			this.LabelAgentZip = new System.Windows.Forms.Label();
			this.DropAgentState = new System.Windows.Forms.ComboBox();
			this.TextAgentCity = new System.Windows.Forms.TextBox();
			this.LabelAgentCity = new System.Windows.Forms.Label();
			this.TextAgentAddress = new System.Windows.Forms.TextBox();
			this.LabelAgentAddress = new System.Windows.Forms.Label();
			this.TextAgentAgency = new System.Windows.Forms.TextBox();
			this.LabelAgentAgency = new System.Windows.Forms.Label();
			this.TextAgentNameLast = new System.Windows.Forms.TextBox();
			this.TextAgentNameMiddle = new System.Windows.Forms.TextBox();
			this.TextAgentNameFirst = new System.Windows.Forms.TextBox();
			this.LabelAgentName = new System.Windows.Forms.Label();
			this.LabelAgentNameLast = new System.Windows.Forms.Label();
			this.LabelAgentNameMiddle = new System.Windows.Forms.Label();
			this.LabelAgentNameFirst = new System.Windows.Forms.Label();
			this.PageClient = new System.Windows.Forms.TabPage();
			this.TextClientEMail = new System.Windows.Forms.TextBox();
			this.LabelClientEMail = new System.Windows.Forms.Label();
			this.TextClientPhone = new System.Windows.Forms.TextBox();
			this.LabelClientPhone = new System.Windows.Forms.Label();
			this.PushNotes = new System.Windows.Forms.Button();
			this.RadioClientSexFemale = new System.Windows.Forms.RadioButton();
			this.RadioClientSexMale = new System.Windows.Forms.RadioButton();
			this.LabelClientSex = new System.Windows.Forms.Label();
			this.TextClientAge = new System.Windows.Forms.TextBox();
			this.LabelClientAge = new System.Windows.Forms.Label();
			this.CheckClientDOB = new System.Windows.Forms.CheckBox();
			this.DateClientDOB = new Library.CtrlDate();
			this.LabelClientDOB = new System.Windows.Forms.Label();
			this.TextClientZip = new System.Windows.Forms.TextBox();
			this.LabelClientZip = new System.Windows.Forms.Label();
			this.DropClientState = new System.Windows.Forms.ComboBox();
			this.LabelClientState = new System.Windows.Forms.Label();
			this.TextClientCity = new System.Windows.Forms.TextBox();
			this.LabelClientCity = new System.Windows.Forms.Label();
			this.TextClientAddress = new System.Windows.Forms.TextBox();
			this.LabelClientAddress = new System.Windows.Forms.Label();
			this.TextClientNameLast = new System.Windows.Forms.TextBox();
			this.TextClientNameMiddle = new System.Windows.Forms.TextBox();
			this.TextClientNameFirst = new System.Windows.Forms.TextBox();
			this.LabelClientName = new System.Windows.Forms.Label();
			this.LabelClientNameLast = new System.Windows.Forms.Label();
			this.LabelClientNameMiddle = new System.Windows.Forms.Label();
			this.LabelClientNameFirst = new System.Windows.Forms.Label();
			this.PageDescription = new System.Windows.Forms.TabPage();
			this.GroupPersonal = new System.Windows.Forms.GroupBox();
			this.LabelBaseStateValue = new System.Windows.Forms.Label();
			this.LabelBaseState = new System.Windows.Forms.Label();
			this.LabelBaseSexValue = new System.Windows.Forms.Label();
			this.LabelBaseSex = new System.Windows.Forms.Label();
			this.LabelBaseAgeValue = new System.Windows.Forms.Label();
			this.LabelBaseAge = new System.Windows.Forms.Label();
			this.LabelBaseNameValue = new System.Windows.Forms.Label();
			this.LabelBaseName = new System.Windows.Forms.Label();
			this.TextDescription = new System.Windows.Forms.TextBox();
			this.LabelDescription = new System.Windows.Forms.Label();
			this.PageRMD = new System.Windows.Forms.TabPage();
			this.GroupSpouse = new System.Windows.Forms.GroupBox();
			this.PanelSpouseDOB = new System.Windows.Forms.Panel();
			this.DateSpouseDOB = new Library.CtrlDate();
			this.LabelSpouseDOB = new System.Windows.Forms.Label();
			this.RadioSpouseYes = new System.Windows.Forms.RadioButton();
			this.RadioSpouseNo = new System.Windows.Forms.RadioButton();
			this.LabelUseSpouseNote = new System.Windows.Forms.Label();
			this.LabelUseSpouse = new System.Windows.Forms.Label();
			this.GroupRMD = new System.Windows.Forms.GroupBox();
			this.DropCalcYear = new System.Windows.Forms.ComboBox();
			this.TextAccountValue = new System.Windows.Forms.TextBox();
			this.LabelAccountValue = new System.Windows.Forms.Label();
			this.LabelCalcYear = new System.Windows.Forms.Label();
			this.GroupPlan = new System.Windows.Forms.GroupBox();
			this.DropPlanType = new System.Windows.Forms.ComboBox();
			this.TextPlanName = new System.Windows.Forms.TextBox();
			this.LabelPlanName = new System.Windows.Forms.Label();
			this.LabelPlanType = new System.Windows.Forms.Label();
			this.GroupCalculation = new System.Windows.Forms.GroupBox();
			this.PanelOriginalDOD = new System.Windows.Forms.Panel();
			this.DateOriginalDOD = new Library.CtrlDate();
			this.LabelOriginalDOD = new System.Windows.Forms.Label();
			this.PanelOriginalDOB = new System.Windows.Forms.Panel();
			this.DateOriginalDOB = new Library.CtrlDate();
			this.LabelOriginalDOB = new System.Windows.Forms.Label();
			this.RadioModeNonSpouse = new System.Windows.Forms.RadioButton();
			this.RadioModeSpouse = new System.Windows.Forms.RadioButton();
			this.RadioModeOriginal = new System.Windows.Forms.RadioButton();
			this.PagePreview = new System.Windows.Forms.TabPage();
			this.PreviewPrint = new Library.CtrlPreview();
			this.PushPDF = new System.Windows.Forms.Button();
			this.PushPrint = new System.Windows.Forms.Button();
			this.LabelPrinter = new System.Windows.Forms.Label();
			this.DropPrinter = new System.Windows.Forms.ComboBox();
			this.GroupPrint = new System.Windows.Forms.GroupBox();
			this.CheckPrintReport = new System.Windows.Forms.CheckBox();
			this.CheckPrintCover = new System.Windows.Forms.CheckBox();
			this.MenuMain = new System.Windows.Forms.MainMenu();
			this.MainFile = new System.Windows.Forms.MenuItem();
			this.MainFileNew = new System.Windows.Forms.MenuItem();
			this.MainFileLine0 = new System.Windows.Forms.MenuItem();
			this.MainFileOpen = new System.Windows.Forms.MenuItem();
			this.MainFileLine1 = new System.Windows.Forms.MenuItem();
			this.MainFileSave = new System.Windows.Forms.MenuItem();
			this.MainFileSaveDefault = new System.Windows.Forms.MenuItem();
			this.MainFileLine2 = new System.Windows.Forms.MenuItem();
			this.MainFileBackup = new System.Windows.Forms.MenuItem();
			this.MainFileRestore = new System.Windows.Forms.MenuItem();
			this.MainFileLine3 = new System.Windows.Forms.MenuItem();
			this.MainFileUpdate = new System.Windows.Forms.MenuItem();
			this.MainFileLine4 = new System.Windows.Forms.MenuItem();
			this.MainFileExit = new System.Windows.Forms.MenuItem();
			this.MainView = new System.Windows.Forms.MenuItem();
			this.MainViewSize = new System.Windows.Forms.MenuItem();
			this.MainViewSizeSmallest = new System.Windows.Forms.MenuItem();
			this.MainViewSizeSmall = new System.Windows.Forms.MenuItem();
			this.MainViewSizeMedium = new System.Windows.Forms.MenuItem();
			this.MainViewSizeLarge = new System.Windows.Forms.MenuItem();
			this.MainViewSizeLargest = new System.Windows.Forms.MenuItem();
			this.MainHelp = new System.Windows.Forms.MenuItem();
			this.MainHelpContents = new System.Windows.Forms.MenuItem();
			this.MainHelpLine0 = new System.Windows.Forms.MenuItem();
			this.MainHelpTutorial = new System.Windows.Forms.MenuItem();
			this.MainHelpLine1 = new System.Windows.Forms.MenuItem();
			this.MainHelpAbout = new System.Windows.Forms.MenuItem();
			this.TabMain.SuspendLayout();
			this.PageAgent.SuspendLayout();
			this.PageClient.SuspendLayout();
			this.PageDescription.SuspendLayout();
			this.GroupPersonal.SuspendLayout();
			this.PageRMD.SuspendLayout();
			this.GroupSpouse.SuspendLayout();
			this.PanelSpouseDOB.SuspendLayout();
			this.GroupRMD.SuspendLayout();
			this.GroupPlan.SuspendLayout();
			this.GroupCalculation.SuspendLayout();
			this.PanelOriginalDOD.SuspendLayout();
			this.PanelOriginalDOB.SuspendLayout();
			this.PagePreview.SuspendLayout();
			this.GroupPrint.SuspendLayout();
			this.SuspendLayout();
			// 
			// PushCancel
			// 
			this.PushCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.PushCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PushCancel.Location = new System.Drawing.Point(322, 475);
			this.PushCancel.Name = "PushCancel";
			this.PushCancel.Size = new System.Drawing.Size(64, 24);
			this.PushCancel.TabIndex = 2;
			this.PushCancel.Text = "Cancel";
			// 
			// PushOK
			// 
			this.PushOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.PushOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.PushOK.Location = new System.Drawing.Point(226, 475);
			this.PushOK.Name = "PushOK";
			this.PushOK.Size = new System.Drawing.Size(64, 24);
			this.PushOK.TabIndex = 1;
			this.PushOK.Text = "OK";
			// 
			// TabMain
			// 
			this.TabMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.TabMain.Controls.Add(this.PageAgent);
			this.TabMain.Controls.Add(this.PageClient);
			this.TabMain.Controls.Add(this.PageDescription);
			this.TabMain.Controls.Add(this.PageRMD);
			this.TabMain.Controls.Add(this.PagePreview);
			this.TabMain.Location = new System.Drawing.Point(4, 4);
			this.TabMain.Name = "TabMain";
			this.TabMain.SelectedIndex = 0;
			this.TabMain.Size = new System.Drawing.Size(604, 467);
			this.TabMain.TabIndex = 0;
			this.TabMain.SelectedIndexChanged += new System.EventHandler(this.TabMain_SelectedIndexChanged);
			// 
			// PageAgent
			// 
			this.PageAgent.Controls.Add(this.LabelActivate);
			this.PageAgent.Controls.Add(this.TextAgentLicense);
			this.PageAgent.Controls.Add(this.LabelAgentLicense);
			this.PageAgent.Controls.Add(this.TextAgentEMail);
			this.PageAgent.Controls.Add(this.LabelAgentEMail);
			this.PageAgent.Controls.Add(this.TextAgentPhone);
			this.PageAgent.Controls.Add(this.LabelAgentPhone);
			this.PageAgent.Controls.Add(this.LabelAgentState);
			this.PageAgent.Controls.Add(this.TextAgentZip);
			this.PageAgent.Controls.Add(this.LabelAgentZip);
			this.PageAgent.Controls.Add(this.DropAgentState);
			this.PageAgent.Controls.Add(this.TextAgentCity);
			this.PageAgent.Controls.Add(this.LabelAgentCity);
			this.PageAgent.Controls.Add(this.TextAgentAddress);
			this.PageAgent.Controls.Add(this.LabelAgentAddress);
			this.PageAgent.Controls.Add(this.TextAgentAgency);
			this.PageAgent.Controls.Add(this.LabelAgentAgency);
			this.PageAgent.Controls.Add(this.TextAgentNameLast);
			this.PageAgent.Controls.Add(this.TextAgentNameMiddle);
			this.PageAgent.Controls.Add(this.TextAgentNameFirst);
			this.PageAgent.Controls.Add(this.LabelAgentName);
			this.PageAgent.Controls.Add(this.LabelAgentNameLast);
			this.PageAgent.Controls.Add(this.LabelAgentNameMiddle);
			this.PageAgent.Controls.Add(this.LabelAgentNameFirst);
			this.PageAgent.Location = new System.Drawing.Point(4, 22);
			this.PageAgent.Name = "PageAgent";
			this.PageAgent.Size = new System.Drawing.Size(596, 441);
			this.PageAgent.TabIndex = 0;
			this.PageAgent.Text = "Advisor";
			// 
			// LabelActivate
			// 
			this.LabelActivate.Location = new System.Drawing.Point(8, 212);
			this.LabelActivate.Name = "LabelActivate";
			this.LabelActivate.Size = new System.Drawing.Size(400, 100);
			this.LabelActivate.TabIndex = 23;
			// 
			// TextAgentLicense
			// 
			this.TextAgentLicense.Location = new System.Drawing.Point(64, 168);
			this.TextAgentLicense.Name = "TextAgentLicense";
			this.TextAgentLicense.Size = new System.Drawing.Size(192, 20);
			this.TextAgentLicense.TabIndex = 22;
			this.TextAgentLicense.Text = "";
			this.TextAgentLicense.TextChanged += new System.EventHandler(this.TextAgentLicense_TextChanged);
			// 
			// LabelAgentLicense
			// 
			this.LabelAgentLicense.Location = new System.Drawing.Point(8, 172);
			this.LabelAgentLicense.Name = "LabelAgentLicense";
			this.LabelAgentLicense.Size = new System.Drawing.Size(56, 16);
			this.LabelAgentLicense.TabIndex = 1;
			this.LabelAgentLicense.Text = "License";
			// 
			// TextAgentEMail
			// 
			this.TextAgentEMail.Location = new System.Drawing.Point(64, 144);
			this.TextAgentEMail.Name = "TextAgentEMail";
			this.TextAgentEMail.Size = new System.Drawing.Size(192, 20);
			this.TextAgentEMail.TabIndex = 20;
			this.TextAgentEMail.Text = "";
			this.TextAgentEMail.TextChanged += new System.EventHandler(this.TextAgentEMail_TextChanged);
			// 
			// LabelAgentEMail
			// 
			this.LabelAgentEMail.Location = new System.Drawing.Point(8, 148);
			this.LabelAgentEMail.Name = "LabelAgentEMail";
			this.LabelAgentEMail.Size = new System.Drawing.Size(56, 16);
			this.LabelAgentEMail.TabIndex = 19;
			this.LabelAgentEMail.Text = "E-Mail";
			// 
			// TextAgentPhone
			// 
			this.TextAgentPhone.Location = new System.Drawing.Point(64, 120);
			this.TextAgentPhone.Name = "TextAgentPhone";
			this.TextAgentPhone.Size = new System.Drawing.Size(192, 20);
			this.TextAgentPhone.TabIndex = 18;
			this.TextAgentPhone.Text = "";
			this.TextAgentPhone.TextChanged += new System.EventHandler(this.TextAgentPhone_TextChanged);
			// 
			// LabelAgentPhone
			// 
			this.LabelAgentPhone.Location = new System.Drawing.Point(8, 124);
			this.LabelAgentPhone.Name = "LabelAgentPhone";
			this.LabelAgentPhone.Size = new System.Drawing.Size(56, 16);
			this.LabelAgentPhone.TabIndex = 17;
			this.LabelAgentPhone.Text = "Phone";
			// 
			// LabelAgentState
			// 
			this.LabelAgentState.Location = new System.Drawing.Point(176, 100);
			this.LabelAgentState.Name = "LabelAgentState";
			this.LabelAgentState.Size = new System.Drawing.Size(32, 16);
			this.LabelAgentState.TabIndex = 13;
			this.LabelAgentState.Text = "State";
			// 
			// TextAgentZip
			// 
			this.TextAgentZip.Location = new System.Drawing.Point(320, 96);
			this.TextAgentZip.Name = "TextAgentZip";
			this.TextAgentZip.Size = new System.Drawing.Size(76, 20);
			this.TextAgentZip.TabIndex = 16;
			this.TextAgentZip.Text = "";
			this.TextAgentZip.TextChanged += new System.EventHandler(this.TextAgentZip_TextChanged);
			// 
			// LabelAgentZip
			// 
			this.LabelAgentZip.Location = new System.Drawing.Point(260, 100);
			this.LabelAgentZip.Name = "LabelAgentZip";
			this.LabelAgentZip.Size = new System.Drawing.Size(56, 16);
			this.LabelAgentZip.TabIndex = 15;
			this.LabelAgentZip.Text = "Zip Code";
			// 
			// DropAgentState
			// 
			this.DropAgentState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DropAgentState.Location = new System.Drawing.Point(212, 96);
			this.DropAgentState.Name = "DropAgentState";
			this.DropAgentState.Size = new System.Drawing.Size(44, 21);
			this.DropAgentState.TabIndex = 14;
			this.DropAgentState.SelectedIndexChanged += new System.EventHandler(this.DropAgentState_SelectedIndexChanged);
			// 
			// TextAgentCity
			// 
			this.TextAgentCity.Location = new System.Drawing.Point(64, 96);
			this.TextAgentCity.Name = "TextAgentCity";
			this.TextAgentCity.Size = new System.Drawing.Size(108, 20);
			this.TextAgentCity.TabIndex = 12;
			this.TextAgentCity.Text = "";
			this.TextAgentCity.TextChanged += new System.EventHandler(this.TextAgentCity_TextChanged);
			// 
			// LabelAgentCity
			// 
			this.LabelAgentCity.Location = new System.Drawing.Point(8, 100);
			this.LabelAgentCity.Name = "LabelAgentCity";
			this.LabelAgentCity.Size = new System.Drawing.Size(56, 16);
			this.LabelAgentCity.TabIndex = 11;
			this.LabelAgentCity.Text = "City";
			// 
			// TextAgentAddress
			// 
			this.TextAgentAddress.Location = new System.Drawing.Point(64, 72);
			this.TextAgentAddress.Name = "TextAgentAddress";
			this.TextAgentAddress.Size = new System.Drawing.Size(332, 20);
			this.TextAgentAddress.TabIndex = 10;
			this.TextAgentAddress.Text = "";
			this.TextAgentAddress.TextChanged += new System.EventHandler(this.TextAgentAddress_TextChanged);
			// 
			// LabelAgentAddress
			// 
			this.LabelAgentAddress.Location = new System.Drawing.Point(8, 76);
			this.LabelAgentAddress.Name = "LabelAgentAddress";
			this.LabelAgentAddress.Size = new System.Drawing.Size(56, 16);
			this.LabelAgentAddress.TabIndex = 9;
			this.LabelAgentAddress.Text = "Address";
			// 
			// TextAgentAgency
			// 
			this.TextAgentAgency.Location = new System.Drawing.Point(64, 48);
			this.TextAgentAgency.Name = "TextAgentAgency";
			this.TextAgentAgency.Size = new System.Drawing.Size(332, 20);
			this.TextAgentAgency.TabIndex = 8;
			this.TextAgentAgency.Text = "";
			this.TextAgentAgency.TextChanged += new System.EventHandler(this.TextAgentAgency_TextChanged);
			// 
			// LabelAgentAgency
			// 
			this.LabelAgentAgency.Location = new System.Drawing.Point(8, 52);
			this.LabelAgentAgency.Name = "LabelAgentAgency";
			this.LabelAgentAgency.Size = new System.Drawing.Size(56, 16);
			this.LabelAgentAgency.TabIndex = 7;
			this.LabelAgentAgency.Text = "Company";
			// 
			// TextAgentNameLast
			// 
			this.TextAgentNameLast.Location = new System.Drawing.Point(288, 24);
			this.TextAgentNameLast.Name = "TextAgentNameLast";
			this.TextAgentNameLast.Size = new System.Drawing.Size(108, 20);
			this.TextAgentNameLast.TabIndex = 6;
			this.TextAgentNameLast.Text = "";
			this.TextAgentNameLast.TextChanged += new System.EventHandler(this.TextAgentNameLast_TextChanged);
			// 
			// TextAgentNameMiddle
			// 
			this.TextAgentNameMiddle.Location = new System.Drawing.Point(176, 24);
			this.TextAgentNameMiddle.Name = "TextAgentNameMiddle";
			this.TextAgentNameMiddle.Size = new System.Drawing.Size(108, 20);
			this.TextAgentNameMiddle.TabIndex = 4;
			this.TextAgentNameMiddle.Text = "";
			this.TextAgentNameMiddle.TextChanged += new System.EventHandler(this.TextAgentNameMiddle_TextChanged);
			// 
			// TextAgentNameFirst
			// 
			this.TextAgentNameFirst.Location = new System.Drawing.Point(64, 24);
			this.TextAgentNameFirst.Name = "TextAgentNameFirst";
			this.TextAgentNameFirst.Size = new System.Drawing.Size(108, 20);
			this.TextAgentNameFirst.TabIndex = 2;
			this.TextAgentNameFirst.Text = "";
			this.TextAgentNameFirst.TextChanged += new System.EventHandler(this.TextAgentNameFirst_TextChanged);
			// 
			// LabelAgentName
			// 
			this.LabelAgentName.Location = new System.Drawing.Point(8, 28);
			this.LabelAgentName.Name = "LabelAgentName";
			this.LabelAgentName.Size = new System.Drawing.Size(56, 16);
			this.LabelAgentName.TabIndex = 0;
			this.LabelAgentName.Text = "Name";
			// 
			// LabelAgentNameLast
			// 
			this.LabelAgentNameLast.Location = new System.Drawing.Point(292, 8);
			this.LabelAgentNameLast.Name = "LabelAgentNameLast";
			this.LabelAgentNameLast.Size = new System.Drawing.Size(44, 16);
			this.LabelAgentNameLast.TabIndex = 5;
			this.LabelAgentNameLast.Text = "Last";
			// 
			// LabelAgentNameMiddle
			// 
			this.LabelAgentNameMiddle.Location = new System.Drawing.Point(180, 8);
			this.LabelAgentNameMiddle.Name = "LabelAgentNameMiddle";
			this.LabelAgentNameMiddle.Size = new System.Drawing.Size(44, 16);
			this.LabelAgentNameMiddle.TabIndex = 3;
			this.LabelAgentNameMiddle.Text = "Middle";
			// 
			// LabelAgentNameFirst
			// 
			this.LabelAgentNameFirst.Location = new System.Drawing.Point(68, 8);
			this.LabelAgentNameFirst.Name = "LabelAgentNameFirst";
			this.LabelAgentNameFirst.Size = new System.Drawing.Size(44, 16);
			this.LabelAgentNameFirst.TabIndex = 1;
			this.LabelAgentNameFirst.Text = "First";
			// 
			// PageClient
			// 
			this.PageClient.Controls.Add(this.TextClientEMail);
			this.PageClient.Controls.Add(this.LabelClientEMail);
			this.PageClient.Controls.Add(this.TextClientPhone);
			this.PageClient.Controls.Add(this.LabelClientPhone);
			this.PageClient.Controls.Add(this.PushNotes);
			this.PageClient.Controls.Add(this.RadioClientSexFemale);
			this.PageClient.Controls.Add(this.RadioClientSexMale);
			this.PageClient.Controls.Add(this.LabelClientSex);
			this.PageClient.Controls.Add(this.TextClientAge);
			this.PageClient.Controls.Add(this.LabelClientAge);
			this.PageClient.Controls.Add(this.CheckClientDOB);
			this.PageClient.Controls.Add(this.DateClientDOB);
			this.PageClient.Controls.Add(this.LabelClientDOB);
			this.PageClient.Controls.Add(this.TextClientZip);
			this.PageClient.Controls.Add(this.LabelClientZip);
			this.PageClient.Controls.Add(this.DropClientState);
			this.PageClient.Controls.Add(this.LabelClientState);
			this.PageClient.Controls.Add(this.TextClientCity);
			this.PageClient.Controls.Add(this.LabelClientCity);
			this.PageClient.Controls.Add(this.TextClientAddress);
			this.PageClient.Controls.Add(this.LabelClientAddress);
			this.PageClient.Controls.Add(this.TextClientNameLast);
			this.PageClient.Controls.Add(this.TextClientNameMiddle);
			this.PageClient.Controls.Add(this.TextClientNameFirst);
			this.PageClient.Controls.Add(this.LabelClientName);
			this.PageClient.Controls.Add(this.LabelClientNameLast);
			this.PageClient.Controls.Add(this.LabelClientNameMiddle);
			this.PageClient.Controls.Add(this.LabelClientNameFirst);
			this.PageClient.Location = new System.Drawing.Point(4, 22);
			this.PageClient.Name = "PageClient";
			this.PageClient.Size = new System.Drawing.Size(596, 441);
			this.PageClient.TabIndex = 1;
			this.PageClient.Text = "Client";
			// 
			// TextClientEMail
			// 
			this.TextClientEMail.Location = new System.Drawing.Point(64, 120);
			this.TextClientEMail.Name = "TextClientEMail";
			this.TextClientEMail.Size = new System.Drawing.Size(192, 20);
			this.TextClientEMail.TabIndex = 18;
			this.TextClientEMail.Text = "";
			this.TextClientEMail.TextChanged += new System.EventHandler(this.TextClientEMail_TextChanged);
			// 
			// LabelClientEMail
			// 
			this.LabelClientEMail.Location = new System.Drawing.Point(8, 124);
			this.LabelClientEMail.Name = "LabelClientEMail";
			this.LabelClientEMail.Size = new System.Drawing.Size(52, 16);
			this.LabelClientEMail.TabIndex = 17;
			this.LabelClientEMail.Text = "E-Mail";
			// 
			// TextClientPhone
			// 
			this.TextClientPhone.Location = new System.Drawing.Point(64, 96);
			this.TextClientPhone.Name = "TextClientPhone";
			this.TextClientPhone.Size = new System.Drawing.Size(192, 20);
			this.TextClientPhone.TabIndex = 16;
			this.TextClientPhone.Text = "";
			this.TextClientPhone.TextChanged += new System.EventHandler(this.TextClientPhone_TextChanged);
			// 
			// LabelClientPhone
			// 
			this.LabelClientPhone.Location = new System.Drawing.Point(8, 100);
			this.LabelClientPhone.Name = "LabelClientPhone";
			this.LabelClientPhone.Size = new System.Drawing.Size(52, 16);
			this.LabelClientPhone.TabIndex = 15;
			this.LabelClientPhone.Text = "Phone";
			// 
			// PushNotes
			// 
			this.PushNotes.Location = new System.Drawing.Point(64, 208);
			this.PushNotes.Name = "PushNotes";
			this.PushNotes.Size = new System.Drawing.Size(64, 24);
			this.PushNotes.TabIndex = 27;
			this.PushNotes.Text = "Notes";
			this.PushNotes.Click += new System.EventHandler(this.PushNotes_Click);
			// 
			// RadioClientSexFemale
			// 
			this.RadioClientSexFemale.Location = new System.Drawing.Point(72, 184);
			this.RadioClientSexFemale.Name = "RadioClientSexFemale";
			this.RadioClientSexFemale.Size = new System.Drawing.Size(60, 16);
			this.RadioClientSexFemale.TabIndex = 26;
			this.RadioClientSexFemale.Text = "Female";
			this.RadioClientSexFemale.CheckedChanged += new System.EventHandler(this.RadioClientSexFemale_CheckedChanged);
			// 
			// RadioClientSexMale
			// 
			this.RadioClientSexMale.Location = new System.Drawing.Point(72, 168);
			this.RadioClientSexMale.Name = "RadioClientSexMale";
			this.RadioClientSexMale.Size = new System.Drawing.Size(60, 16);
			this.RadioClientSexMale.TabIndex = 25;
			this.RadioClientSexMale.Text = "Male";
			this.RadioClientSexMale.CheckedChanged += new System.EventHandler(this.RadioClientSexMale_CheckedChanged);
			// 
			// LabelClientSex
			// 
			this.LabelClientSex.Location = new System.Drawing.Point(8, 176);
			this.LabelClientSex.Name = "LabelClientSex";
			this.LabelClientSex.Size = new System.Drawing.Size(52, 16);
			this.LabelClientSex.TabIndex = 24;
			this.LabelClientSex.Text = "Sex";
			// 
			// TextClientAge
			// 
			this.TextClientAge.Location = new System.Drawing.Point(212, 144);
			this.TextClientAge.MaxLength = 2;
			this.TextClientAge.Name = "TextClientAge";
			this.TextClientAge.Size = new System.Drawing.Size(24, 20);
			this.TextClientAge.TabIndex = 23;
			this.TextClientAge.Text = "";
			this.TextClientAge.TextChanged += new System.EventHandler(this.TextClientAge_TextChanged);
			this.TextClientAge.Leave += new System.EventHandler(this.TextClientAge_Leave);
			// 
			// LabelClientAge
			// 
			this.LabelClientAge.Location = new System.Drawing.Point(176, 148);
			this.LabelClientAge.Name = "LabelClientAge";
			this.LabelClientAge.Size = new System.Drawing.Size(32, 16);
			this.LabelClientAge.TabIndex = 22;
			this.LabelClientAge.Text = "Age";
			// 
			// CheckClientDOB
			// 
			this.CheckClientDOB.Location = new System.Drawing.Point(64, 148);
			this.CheckClientDOB.Name = "CheckClientDOB";
			this.CheckClientDOB.Size = new System.Drawing.Size(16, 16);
			this.CheckClientDOB.TabIndex = 20;
			this.CheckClientDOB.CheckedChanged += new System.EventHandler(this.CheckClientDOB_CheckedChanged);
			// 
			// DateClientDOB
			// 
			this.DateClientDOB.CustomFormat = "MM/dd/yyyy";
			this.DateClientDOB.Location = new System.Drawing.Point(84, 144);
			this.DateClientDOB.MaxDate = new System.DateTime(2007, 5, 30, 0, 0, 0, 0);
			this.DateClientDOB.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.DateClientDOB.Name = "DateClientDOB";
			this.DateClientDOB.Size = new System.Drawing.Size(88, 21);
			this.DateClientDOB.TabIndex = 21;
			this.DateClientDOB.TabStop = false;
			this.DateClientDOB.Value = new System.DateTime(2004, 1, 1, 0, 0, 0, 0);
			this.DateClientDOB.Leave += new System.EventHandler(this.DateClientDOB_Leave);
			this.DateClientDOB.ValueChanged += new System.EventHandler(this.DateClientDOB_ValueChanged);
			// 
			// LabelClientDOB
			// 
			this.LabelClientDOB.Location = new System.Drawing.Point(8, 148);
			this.LabelClientDOB.Name = "LabelClientDOB";
			this.LabelClientDOB.Size = new System.Drawing.Size(52, 16);
			this.LabelClientDOB.TabIndex = 19;
			this.LabelClientDOB.Text = "Birthdate";
			// 
			// TextClientZip
			// 
			this.TextClientZip.Location = new System.Drawing.Point(320, 72);
			this.TextClientZip.Name = "TextClientZip";
			this.TextClientZip.Size = new System.Drawing.Size(76, 20);
			this.TextClientZip.TabIndex = 14;
			this.TextClientZip.Text = "";
			this.TextClientZip.TextChanged += new System.EventHandler(this.TextClientZip_TextChanged);
			// 
			// LabelClientZip
			// 
			this.LabelClientZip.Location = new System.Drawing.Point(260, 76);
			this.LabelClientZip.Name = "LabelClientZip";
			this.LabelClientZip.Size = new System.Drawing.Size(56, 16);
			this.LabelClientZip.TabIndex = 13;
			this.LabelClientZip.Text = "Zip Code";
			// 
			// DropClientState
			// 
			this.DropClientState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DropClientState.Location = new System.Drawing.Point(212, 72);
			this.DropClientState.Name = "DropClientState";
			this.DropClientState.Size = new System.Drawing.Size(44, 21);
			this.DropClientState.TabIndex = 12;
			this.DropClientState.SelectedIndexChanged += new System.EventHandler(this.DropClientState_SelectedIndexChanged);
			// 
			// LabelClientState
			// 
			this.LabelClientState.Location = new System.Drawing.Point(176, 76);
			this.LabelClientState.Name = "LabelClientState";
			this.LabelClientState.Size = new System.Drawing.Size(32, 16);
			this.LabelClientState.TabIndex = 11;
			this.LabelClientState.Text = "State";
			// 
			// TextClientCity
			// 
			this.TextClientCity.Location = new System.Drawing.Point(64, 72);
			this.TextClientCity.Name = "TextClientCity";
			this.TextClientCity.Size = new System.Drawing.Size(108, 20);
			this.TextClientCity.TabIndex = 10;
			this.TextClientCity.Text = "";
			this.TextClientCity.TextChanged += new System.EventHandler(this.TextClientCity_TextChanged);
			// 
			// LabelClientCity
			// 
			this.LabelClientCity.Location = new System.Drawing.Point(8, 76);
			this.LabelClientCity.Name = "LabelClientCity";
			this.LabelClientCity.Size = new System.Drawing.Size(52, 16);
			this.LabelClientCity.TabIndex = 9;
			this.LabelClientCity.Text = "City";
			// 
			// TextClientAddress
			// 
			this.TextClientAddress.Location = new System.Drawing.Point(64, 48);
			this.TextClientAddress.Name = "TextClientAddress";
			this.TextClientAddress.Size = new System.Drawing.Size(332, 20);
			this.TextClientAddress.TabIndex = 8;
			this.TextClientAddress.Text = "";
			this.TextClientAddress.TextChanged += new System.EventHandler(this.TextClientAddress_TextChanged);
			// 
			// LabelClientAddress
			// 
			this.LabelClientAddress.Location = new System.Drawing.Point(8, 52);
			this.LabelClientAddress.Name = "LabelClientAddress";
			this.LabelClientAddress.Size = new System.Drawing.Size(52, 16);
			this.LabelClientAddress.TabIndex = 7;
			this.LabelClientAddress.Text = "Address";
			// 
			// TextClientNameLast
			// 
			this.TextClientNameLast.Location = new System.Drawing.Point(288, 24);
			this.TextClientNameLast.Name = "TextClientNameLast";
			this.TextClientNameLast.Size = new System.Drawing.Size(108, 20);
			this.TextClientNameLast.TabIndex = 6;
			this.TextClientNameLast.Text = "";
			this.TextClientNameLast.TextChanged += new System.EventHandler(this.TextClientNameLast_TextChanged);
			// 
			// TextClientNameMiddle
			// 
			this.TextClientNameMiddle.Location = new System.Drawing.Point(176, 24);
			this.TextClientNameMiddle.Name = "TextClientNameMiddle";
			this.TextClientNameMiddle.Size = new System.Drawing.Size(108, 20);
			this.TextClientNameMiddle.TabIndex = 4;
			this.TextClientNameMiddle.Text = "";
			this.TextClientNameMiddle.TextChanged += new System.EventHandler(this.TextClientNameMiddle_TextChanged);
			// 
			// TextClientNameFirst
			// 
			this.TextClientNameFirst.Location = new System.Drawing.Point(64, 24);
			this.TextClientNameFirst.Name = "TextClientNameFirst";
			this.TextClientNameFirst.Size = new System.Drawing.Size(108, 20);
			this.TextClientNameFirst.TabIndex = 2;
			this.TextClientNameFirst.Text = "";
			this.TextClientNameFirst.TextChanged += new System.EventHandler(this.TextClientNameFirst_TextChanged);
			// 
			// LabelClientName
			// 
			this.LabelClientName.Location = new System.Drawing.Point(8, 28);
			this.LabelClientName.Name = "LabelClientName";
			this.LabelClientName.Size = new System.Drawing.Size(52, 16);
			this.LabelClientName.TabIndex = 0;
			this.LabelClientName.Text = "Name";
			// 
			// LabelClientNameLast
			// 
			this.LabelClientNameLast.Location = new System.Drawing.Point(292, 8);
			this.LabelClientNameLast.Name = "LabelClientNameLast";
			this.LabelClientNameLast.Size = new System.Drawing.Size(44, 16);
			this.LabelClientNameLast.TabIndex = 5;
			this.LabelClientNameLast.Text = "Last";
			// 
			// LabelClientNameMiddle
			// 
			this.LabelClientNameMiddle.Location = new System.Drawing.Point(180, 8);
			this.LabelClientNameMiddle.Name = "LabelClientNameMiddle";
			this.LabelClientNameMiddle.Size = new System.Drawing.Size(44, 16);
			this.LabelClientNameMiddle.TabIndex = 29;
			this.LabelClientNameMiddle.Text = "Middle";
			// 
			// LabelClientNameFirst
			// 
			this.LabelClientNameFirst.Location = new System.Drawing.Point(68, 8);
			this.LabelClientNameFirst.Name = "LabelClientNameFirst";
			this.LabelClientNameFirst.Size = new System.Drawing.Size(44, 16);
			this.LabelClientNameFirst.TabIndex = 1;
			this.LabelClientNameFirst.Text = "First";
			// 
			// PageDescription
			// 
			this.PageDescription.Controls.Add(this.GroupPersonal);
			this.PageDescription.Controls.Add(this.TextDescription);
			this.PageDescription.Controls.Add(this.LabelDescription);
			this.PageDescription.Location = new System.Drawing.Point(4, 22);
			this.PageDescription.Name = "PageDescription";
			this.PageDescription.Size = new System.Drawing.Size(596, 441);
			this.PageDescription.TabIndex = 2;
			this.PageDescription.Text = "Description";
			// 
			// GroupPersonal
			// 
			this.GroupPersonal.Controls.Add(this.LabelBaseStateValue);
			this.GroupPersonal.Controls.Add(this.LabelBaseState);
			this.GroupPersonal.Controls.Add(this.LabelBaseSexValue);
			this.GroupPersonal.Controls.Add(this.LabelBaseSex);
			this.GroupPersonal.Controls.Add(this.LabelBaseAgeValue);
			this.GroupPersonal.Controls.Add(this.LabelBaseAge);
			this.GroupPersonal.Controls.Add(this.LabelBaseNameValue);
			this.GroupPersonal.Controls.Add(this.LabelBaseName);
			this.GroupPersonal.Location = new System.Drawing.Point(8, 8);
			this.GroupPersonal.Name = "GroupPersonal";
			this.GroupPersonal.Size = new System.Drawing.Size(336, 124);
			this.GroupPersonal.TabIndex = 0;
			this.GroupPersonal.TabStop = false;
			this.GroupPersonal.Text = "Personal Information";
			// 
			// LabelBaseStateValue
			// 
			this.LabelBaseStateValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.LabelBaseStateValue.Location = new System.Drawing.Point(76, 96);
			this.LabelBaseStateValue.Name = "LabelBaseStateValue";
			this.LabelBaseStateValue.Size = new System.Drawing.Size(28, 20);
			this.LabelBaseStateValue.TabIndex = 7;
			// 
			// LabelBaseState
			// 
			this.LabelBaseState.Location = new System.Drawing.Point(8, 100);
			this.LabelBaseState.Name = "LabelBaseState";
			this.LabelBaseState.Size = new System.Drawing.Size(64, 16);
			this.LabelBaseState.TabIndex = 6;
			this.LabelBaseState.Text = "State";
			// 
			// LabelBaseSexValue
			// 
			this.LabelBaseSexValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.LabelBaseSexValue.Location = new System.Drawing.Point(76, 72);
			this.LabelBaseSexValue.Name = "LabelBaseSexValue";
			this.LabelBaseSexValue.Size = new System.Drawing.Size(56, 20);
			this.LabelBaseSexValue.TabIndex = 14;
			// 
			// LabelBaseSex
			// 
			this.LabelBaseSex.Location = new System.Drawing.Point(8, 76);
			this.LabelBaseSex.Name = "LabelBaseSex";
			this.LabelBaseSex.Size = new System.Drawing.Size(64, 16);
			this.LabelBaseSex.TabIndex = 13;
			this.LabelBaseSex.Text = "Sex";
			// 
			// LabelBaseAgeValue
			// 
			this.LabelBaseAgeValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.LabelBaseAgeValue.Location = new System.Drawing.Point(76, 48);
			this.LabelBaseAgeValue.Name = "LabelBaseAgeValue";
			this.LabelBaseAgeValue.Size = new System.Drawing.Size(28, 20);
			this.LabelBaseAgeValue.TabIndex = 3;
			// 
			// LabelBaseAge
			// 
			this.LabelBaseAge.Location = new System.Drawing.Point(8, 52);
			this.LabelBaseAge.Name = "LabelBaseAge";
			this.LabelBaseAge.Size = new System.Drawing.Size(64, 16);
			this.LabelBaseAge.TabIndex = 2;
			this.LabelBaseAge.Text = "Age";
			// 
			// LabelBaseNameValue
			// 
			this.LabelBaseNameValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.LabelBaseNameValue.Location = new System.Drawing.Point(76, 24);
			this.LabelBaseNameValue.Name = "LabelBaseNameValue";
			this.LabelBaseNameValue.Size = new System.Drawing.Size(252, 20);
			this.LabelBaseNameValue.TabIndex = 1;
			// 
			// LabelBaseName
			// 
			this.LabelBaseName.Location = new System.Drawing.Point(8, 28);
			this.LabelBaseName.Name = "LabelBaseName";
			this.LabelBaseName.Size = new System.Drawing.Size(64, 16);
			this.LabelBaseName.TabIndex = 0;
			this.LabelBaseName.Text = "Name";
			// 
			// TextDescription
			// 
			this.TextDescription.Location = new System.Drawing.Point(84, 140);
			this.TextDescription.Name = "TextDescription";
			this.TextDescription.Size = new System.Drawing.Size(252, 20);
			this.TextDescription.TabIndex = 2;
			this.TextDescription.Text = "";
			this.TextDescription.TextChanged += new System.EventHandler(this.TextDescription_TextChanged);
			// 
			// LabelDescription
			// 
			this.LabelDescription.Location = new System.Drawing.Point(16, 144);
			this.LabelDescription.Name = "LabelDescription";
			this.LabelDescription.Size = new System.Drawing.Size(64, 16);
			this.LabelDescription.TabIndex = 1;
			this.LabelDescription.Text = "Description";
			// 
			// PageRMD
			// 
			this.PageRMD.Controls.Add(this.GroupSpouse);
			this.PageRMD.Controls.Add(this.GroupRMD);
			this.PageRMD.Controls.Add(this.GroupPlan);
			this.PageRMD.Controls.Add(this.GroupCalculation);
			this.PageRMD.Location = new System.Drawing.Point(4, 22);
			this.PageRMD.Name = "PageRMD";
			this.PageRMD.Size = new System.Drawing.Size(596, 441);
			this.PageRMD.TabIndex = 3;
			this.PageRMD.Text = "RMD";
			// 
			// GroupSpouse
			// 
			this.GroupSpouse.Controls.Add(this.PanelSpouseDOB);
			this.GroupSpouse.Controls.Add(this.RadioSpouseYes);
			this.GroupSpouse.Controls.Add(this.RadioSpouseNo);
			this.GroupSpouse.Controls.Add(this.LabelUseSpouseNote);
			this.GroupSpouse.Controls.Add(this.LabelUseSpouse);
			this.GroupSpouse.Location = new System.Drawing.Point(8, 140);
			this.GroupSpouse.Name = "GroupSpouse";
			this.GroupSpouse.Size = new System.Drawing.Size(412, 96);
			this.GroupSpouse.TabIndex = 1;
			this.GroupSpouse.TabStop = false;
			this.GroupSpouse.Text = "Spouse Beneficiary";
			// 
			// PanelSpouseDOB
			// 
			this.PanelSpouseDOB.Controls.Add(this.DateSpouseDOB);
			this.PanelSpouseDOB.Controls.Add(this.LabelSpouseDOB);
			this.PanelSpouseDOB.Location = new System.Drawing.Point(44, 64);
			this.PanelSpouseDOB.Name = "PanelSpouseDOB";
			this.PanelSpouseDOB.Size = new System.Drawing.Size(284, 28);
			this.PanelSpouseDOB.TabIndex = 4;
			// 
			// DateSpouseDOB
			// 
			this.DateSpouseDOB.CustomFormat = "MM/dd/yyyy";
			this.DateSpouseDOB.Location = new System.Drawing.Point(192, 4);
			this.DateSpouseDOB.MaxDate = new System.DateTime(2100, 1, 1, 0, 0, 0, 0);
			this.DateSpouseDOB.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.DateSpouseDOB.Name = "DateSpouseDOB";
			this.DateSpouseDOB.Size = new System.Drawing.Size(88, 21);
			this.DateSpouseDOB.TabIndex = 1;
			this.DateSpouseDOB.TabStop = false;
			this.DateSpouseDOB.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.DateSpouseDOB.ValueChanged += new System.EventHandler(this.DateSpouseDOB_ValueChanged);
			// 
			// LabelSpouseDOB
			// 
			this.LabelSpouseDOB.Location = new System.Drawing.Point(4, 8);
			this.LabelSpouseDOB.Name = "LabelSpouseDOB";
			this.LabelSpouseDOB.Size = new System.Drawing.Size(180, 16);
			this.LabelSpouseDOB.TabIndex = 0;
			this.LabelSpouseDOB.Text = "Spouse Date of Birth";
			// 
			// RadioSpouseYes
			// 
			this.RadioSpouseYes.Location = new System.Drawing.Point(356, 20);
			this.RadioSpouseYes.Name = "RadioSpouseYes";
			this.RadioSpouseYes.Size = new System.Drawing.Size(48, 16);
			this.RadioSpouseYes.TabIndex = 3;
			this.RadioSpouseYes.Text = "Yes";
			this.RadioSpouseYes.CheckedChanged += new System.EventHandler(this.RadioSpouseYes_CheckedChanged);
			// 
			// RadioSpouseNo
			// 
			this.RadioSpouseNo.Location = new System.Drawing.Point(308, 20);
			this.RadioSpouseNo.Name = "RadioSpouseNo";
			this.RadioSpouseNo.Size = new System.Drawing.Size(48, 16);
			this.RadioSpouseNo.TabIndex = 2;
			this.RadioSpouseNo.Text = "No";
			this.RadioSpouseNo.CheckedChanged += new System.EventHandler(this.RadioSpouseNo_CheckedChanged);
			// 
			// LabelUseSpouseNote
			// 
			this.LabelUseSpouseNote.Location = new System.Drawing.Point(32, 36);
			this.LabelUseSpouseNote.Name = "LabelUseSpouseNote";
			this.LabelUseSpouseNote.Size = new System.Drawing.Size(248, 28);
			this.LabelUseSpouseNote.TabIndex = 1;
			this.LabelUseSpouseNote.Text = "(If the spouse is more than ten years younger and the sole beneficiary of the account)";
			// 
			// LabelUseSpouse
			// 
			this.LabelUseSpouse.Location = new System.Drawing.Point(16, 20);
			this.LabelUseSpouse.Name = "LabelUseSpouse";
			this.LabelUseSpouse.Size = new System.Drawing.Size(280, 16);
			this.LabelUseSpouse.TabIndex = 0;
			this.LabelUseSpouse.Text = "Use Joint Life Expectancy Table for RMD Calculation?";
			// 
			// GroupRMD
			// 
			this.GroupRMD.Controls.Add(this.DropCalcYear);
			this.GroupRMD.Controls.Add(this.TextAccountValue);
			this.GroupRMD.Controls.Add(this.LabelAccountValue);
			this.GroupRMD.Controls.Add(this.LabelCalcYear);
			this.GroupRMD.Location = new System.Drawing.Point(8, 316);
			this.GroupRMD.Name = "GroupRMD";
			this.GroupRMD.Size = new System.Drawing.Size(412, 72);
			this.GroupRMD.TabIndex = 3;
			this.GroupRMD.TabStop = false;
			this.GroupRMD.Text = "RMD";
			// 
			// DropCalcYear
			// 
			this.DropCalcYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DropCalcYear.Location = new System.Drawing.Point(344, 20);
			this.DropCalcYear.Name = "DropCalcYear";
			this.DropCalcYear.Size = new System.Drawing.Size(60, 21);
			this.DropCalcYear.TabIndex = 1;
			this.DropCalcYear.SelectedIndexChanged += new System.EventHandler(this.DropCalcYear_SelectedIndexChanged);
			// 
			// TextAccountValue
			// 
			this.TextAccountValue.Location = new System.Drawing.Point(316, 44);
			this.TextAccountValue.Name = "TextAccountValue";
			this.TextAccountValue.Size = new System.Drawing.Size(88, 20);
			this.TextAccountValue.TabIndex = 3;
			this.TextAccountValue.Text = "";
			this.TextAccountValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextAccountValue.Enter += new System.EventHandler(this.TextAccountValue_Enter);
			this.TextAccountValue.Leave += new System.EventHandler(this.TextAccountValue_Leave);
			// 
			// LabelAccountValue
			// 
			this.LabelAccountValue.Location = new System.Drawing.Point(16, 48);
			this.LabelAccountValue.Name = "LabelAccountValue";
			this.LabelAccountValue.Size = new System.Drawing.Size(272, 16);
			this.LabelAccountValue.TabIndex = 2;
			this.LabelAccountValue.Text = "Account Value on Last Day Prior to Calculation Year";
			// 
			// LabelCalcYear
			// 
			this.LabelCalcYear.Location = new System.Drawing.Point(16, 24);
			this.LabelCalcYear.Name = "LabelCalcYear";
			this.LabelCalcYear.Size = new System.Drawing.Size(180, 16);
			this.LabelCalcYear.TabIndex = 0;
			this.LabelCalcYear.Text = "Calculation Year";
			// 
			// GroupPlan
			// 
			this.GroupPlan.Controls.Add(this.DropPlanType);
			this.GroupPlan.Controls.Add(this.TextPlanName);
			this.GroupPlan.Controls.Add(this.LabelPlanName);
			this.GroupPlan.Controls.Add(this.LabelPlanType);
			this.GroupPlan.Location = new System.Drawing.Point(8, 240);
			this.GroupPlan.Name = "GroupPlan";
			this.GroupPlan.Size = new System.Drawing.Size(412, 72);
			this.GroupPlan.TabIndex = 2;
			this.GroupPlan.TabStop = false;
			this.GroupPlan.Text = "Plan";
			// 
			// DropPlanType
			// 
			this.DropPlanType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DropPlanType.Location = new System.Drawing.Point(304, 20);
			this.DropPlanType.Name = "DropPlanType";
			this.DropPlanType.Size = new System.Drawing.Size(100, 21);
			this.DropPlanType.TabIndex = 1;
			this.DropPlanType.SelectedIndexChanged += new System.EventHandler(this.DropPlanType_SelectedIndexChanged);
			// 
			// TextPlanName
			// 
			this.TextPlanName.Location = new System.Drawing.Point(204, 44);
			this.TextPlanName.Name = "TextPlanName";
			this.TextPlanName.Size = new System.Drawing.Size(200, 20);
			this.TextPlanName.TabIndex = 3;
			this.TextPlanName.Text = "";
			this.TextPlanName.TextChanged += new System.EventHandler(this.TextPlanName_TextChanged);
			// 
			// LabelPlanName
			// 
			this.LabelPlanName.Location = new System.Drawing.Point(16, 48);
			this.LabelPlanName.Name = "LabelPlanName";
			this.LabelPlanName.Size = new System.Drawing.Size(80, 16);
			this.LabelPlanName.TabIndex = 2;
			this.LabelPlanName.Text = "Plan Name";
			// 
			// LabelPlanType
			// 
			this.LabelPlanType.Location = new System.Drawing.Point(16, 24);
			this.LabelPlanType.Name = "LabelPlanType";
			this.LabelPlanType.Size = new System.Drawing.Size(80, 16);
			this.LabelPlanType.TabIndex = 0;
			this.LabelPlanType.Text = "Plan Type";
			// 
			// GroupCalculation
			// 
			this.GroupCalculation.Controls.Add(this.PanelOriginalDOD);
			this.GroupCalculation.Controls.Add(this.PanelOriginalDOB);
			this.GroupCalculation.Controls.Add(this.RadioModeNonSpouse);
			this.GroupCalculation.Controls.Add(this.RadioModeSpouse);
			this.GroupCalculation.Controls.Add(this.RadioModeOriginal);
			this.GroupCalculation.Location = new System.Drawing.Point(8, 8);
			this.GroupCalculation.Name = "GroupCalculation";
			this.GroupCalculation.Size = new System.Drawing.Size(412, 128);
			this.GroupCalculation.TabIndex = 0;
			this.GroupCalculation.TabStop = false;
			this.GroupCalculation.Text = "Calculation Mode";
			// 
			// PanelOriginalDOD
			// 
			this.PanelOriginalDOD.Controls.Add(this.DateOriginalDOD);
			this.PanelOriginalDOD.Controls.Add(this.LabelOriginalDOD);
			this.PanelOriginalDOD.Location = new System.Drawing.Point(44, 96);
			this.PanelOriginalDOD.Name = "PanelOriginalDOD";
			this.PanelOriginalDOD.Size = new System.Drawing.Size(284, 28);
			this.PanelOriginalDOD.TabIndex = 4;
			// 
			// DateOriginalDOD
			// 
			this.DateOriginalDOD.CustomFormat = "MM/dd/yyyy";
			this.DateOriginalDOD.Location = new System.Drawing.Point(192, 4);
			this.DateOriginalDOD.MaxDate = new System.DateTime(2100, 1, 1, 0, 0, 0, 0);
			this.DateOriginalDOD.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.DateOriginalDOD.Name = "DateOriginalDOD";
			this.DateOriginalDOD.Size = new System.Drawing.Size(88, 21);
			this.DateOriginalDOD.TabIndex = 1;
			this.DateOriginalDOD.TabStop = false;
			this.DateOriginalDOD.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.DateOriginalDOD.ValueChanged += new System.EventHandler(this.DateOriginalDOD_ValueChanged);
			// 
			// LabelOriginalDOD
			// 
			this.LabelOriginalDOD.Location = new System.Drawing.Point(4, 8);
			this.LabelOriginalDOD.Name = "LabelOriginalDOD";
			this.LabelOriginalDOD.Size = new System.Drawing.Size(180, 16);
			this.LabelOriginalDOD.TabIndex = 0;
			this.LabelOriginalDOD.Text = "Original Planholder Date of Death";
			// 
			// PanelOriginalDOB
			// 
			this.PanelOriginalDOB.Controls.Add(this.DateOriginalDOB);
			this.PanelOriginalDOB.Controls.Add(this.LabelOriginalDOB);
			this.PanelOriginalDOB.Location = new System.Drawing.Point(44, 68);
			this.PanelOriginalDOB.Name = "PanelOriginalDOB";
			this.PanelOriginalDOB.Size = new System.Drawing.Size(284, 28);
			this.PanelOriginalDOB.TabIndex = 3;
			// 
			// DateOriginalDOB
			// 
			this.DateOriginalDOB.CustomFormat = "MM/dd/yyyy";
			this.DateOriginalDOB.Location = new System.Drawing.Point(192, 4);
			this.DateOriginalDOB.MaxDate = new System.DateTime(2100, 1, 1, 0, 0, 0, 0);
			this.DateOriginalDOB.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.DateOriginalDOB.Name = "DateOriginalDOB";
			this.DateOriginalDOB.Size = new System.Drawing.Size(88, 21);
			this.DateOriginalDOB.TabIndex = 1;
			this.DateOriginalDOB.TabStop = false;
			this.DateOriginalDOB.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.DateOriginalDOB.ValueChanged += new System.EventHandler(this.DateOriginalDOB_ValueChanged);
			// 
			// LabelOriginalDOB
			// 
			this.LabelOriginalDOB.Location = new System.Drawing.Point(4, 8);
			this.LabelOriginalDOB.Name = "LabelOriginalDOB";
			this.LabelOriginalDOB.Size = new System.Drawing.Size(180, 16);
			this.LabelOriginalDOB.TabIndex = 0;
			this.LabelOriginalDOB.Text = "Original Planholder Date of Birth";
			// 
			// RadioModeNonSpouse
			// 
			this.RadioModeNonSpouse.Location = new System.Drawing.Point(16, 52);
			this.RadioModeNonSpouse.Name = "RadioModeNonSpouse";
			this.RadioModeNonSpouse.Size = new System.Drawing.Size(380, 16);
			this.RadioModeNonSpouse.TabIndex = 2;
			this.RadioModeNonSpouse.Text = "Non-Spouse Beneficiary";
			this.RadioModeNonSpouse.CheckedChanged += new System.EventHandler(this.RadioModeNonSpouse_CheckedChanged);
			// 
			// RadioModeSpouse
			// 
			this.RadioModeSpouse.Location = new System.Drawing.Point(16, 36);
			this.RadioModeSpouse.Name = "RadioModeSpouse";
			this.RadioModeSpouse.Size = new System.Drawing.Size(380, 16);
			this.RadioModeSpouse.TabIndex = 1;
			this.RadioModeSpouse.Text = "Surviving Spouse Not Taking Ownership";
			this.RadioModeSpouse.CheckedChanged += new System.EventHandler(this.RadioModeSpouse_CheckedChanged);
			// 
			// RadioModeOriginal
			// 
			this.RadioModeOriginal.Location = new System.Drawing.Point(16, 20);
			this.RadioModeOriginal.Name = "RadioModeOriginal";
			this.RadioModeOriginal.Size = new System.Drawing.Size(380, 16);
			this.RadioModeOriginal.TabIndex = 0;
			this.RadioModeOriginal.Text = "Original Planholder (or Surviving Spouse Taking Ownership)";
			this.RadioModeOriginal.CheckedChanged += new System.EventHandler(this.RadioModeOriginal_CheckedChanged);
			// 
			// PagePreview
			// 
			this.PagePreview.Controls.Add(this.PreviewPrint);
			this.PagePreview.Controls.Add(this.PushPDF);
			this.PagePreview.Controls.Add(this.PushPrint);
			this.PagePreview.Controls.Add(this.LabelPrinter);
			this.PagePreview.Controls.Add(this.DropPrinter);
			this.PagePreview.Controls.Add(this.GroupPrint);
			this.PagePreview.Location = new System.Drawing.Point(4, 22);
			this.PagePreview.Name = "PagePreview";
			this.PagePreview.Size = new System.Drawing.Size(596, 441);
			this.PagePreview.TabIndex = 4;
			this.PagePreview.Text = "Preview";
			// 
			// PreviewPrint
			// 
			this.PreviewPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PreviewPrint.Location = new System.Drawing.Point(8, 68);
			this.PreviewPrint.Name = "PreviewPrint";
			this.PreviewPrint.Size = new System.Drawing.Size(580, 367);
			this.PreviewPrint.TabIndex = 5;
			this.PreviewPrint.TabStop = false;
			this.PreviewPrint.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.PreviewPrint.SizeChanged += new System.EventHandler(this.PreviewPrint_SizeChanged);
			// 
			// PushPDF
			// 
			this.PushPDF.Location = new System.Drawing.Point(516, 20);
			this.PushPDF.Name = "PushPDF";
			this.PushPDF.Size = new System.Drawing.Size(60, 20);
			this.PushPDF.TabIndex = 4;
			this.PushPDF.Text = "PDF";
			this.PushPDF.Click += new System.EventHandler(this.PushPDF_Click);
			// 
			// PushPrint
			// 
			this.PushPrint.Location = new System.Drawing.Point(452, 20);
			this.PushPrint.Name = "PushPrint";
			this.PushPrint.Size = new System.Drawing.Size(60, 20);
			this.PushPrint.TabIndex = 3;
			this.PushPrint.Text = "Print";
			this.PushPrint.Click += new System.EventHandler(this.PushPrint_Click);
			// 
			// LabelPrinter
			// 
			this.LabelPrinter.Location = new System.Drawing.Point(140, 24);
			this.LabelPrinter.Name = "LabelPrinter";
			this.LabelPrinter.Size = new System.Drawing.Size(48, 16);
			this.LabelPrinter.TabIndex = 1;
			this.LabelPrinter.Text = "Printer";
			// 
			// DropPrinter
			// 
			this.DropPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DropPrinter.Location = new System.Drawing.Point(192, 20);
			this.DropPrinter.Name = "DropPrinter";
			this.DropPrinter.Size = new System.Drawing.Size(256, 21);
			this.DropPrinter.TabIndex = 2;
			this.DropPrinter.SelectedIndexChanged += new System.EventHandler(this.DropPrinter_SelectedIndexChanged);
			// 
			// GroupPrint
			// 
			this.GroupPrint.Controls.Add(this.CheckPrintReport);
			this.GroupPrint.Controls.Add(this.CheckPrintCover);
			this.GroupPrint.Location = new System.Drawing.Point(8, 8);
			this.GroupPrint.Name = "GroupPrint";
			this.GroupPrint.Size = new System.Drawing.Size(120, 56);
			this.GroupPrint.TabIndex = 0;
			this.GroupPrint.TabStop = false;
			this.GroupPrint.Text = "Output";
			// 
			// CheckPrintReport
			// 
			this.CheckPrintReport.Location = new System.Drawing.Point(12, 32);
			this.CheckPrintReport.Name = "CheckPrintReport";
			this.CheckPrintReport.Size = new System.Drawing.Size(96, 16);
			this.CheckPrintReport.TabIndex = 1;
			this.CheckPrintReport.Text = "Report";
			this.CheckPrintReport.CheckedChanged += new System.EventHandler(this.CheckPrintReport_CheckedChanged);
			// 
			// CheckPrintCover
			// 
			this.CheckPrintCover.Location = new System.Drawing.Point(12, 16);
			this.CheckPrintCover.Name = "CheckPrintCover";
			this.CheckPrintCover.Size = new System.Drawing.Size(96, 16);
			this.CheckPrintCover.TabIndex = 0;
			this.CheckPrintCover.Text = "Cover";
			this.CheckPrintCover.CheckedChanged += new System.EventHandler(this.CheckPrintCover_CheckedChanged);
			// 
			// MenuMain
			// 
			this.MenuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.MainFile,
																					 this.MainView,
																					 this.MainHelp});
			// 
			// MainFile
			// 
			this.MainFile.Index = 0;
			this.MainFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.MainFileNew,
																					 this.MainFileLine0,
																					 this.MainFileOpen,
																					 this.MainFileLine1,
																					 this.MainFileSave,
																					 this.MainFileSaveDefault,
																					 this.MainFileLine2,
																					 this.MainFileBackup,
																					 this.MainFileRestore,
																					 this.MainFileLine3,
																					 this.MainFileUpdate,
																					 this.MainFileLine4,
																					 this.MainFileExit});
			this.MainFile.Text = "File";
			// 
			// MainFileNew
			// 
			this.MainFileNew.Index = 0;
			this.MainFileNew.Text = "New";
			this.MainFileNew.Click += new System.EventHandler(this.MainFileNew_Click);
			// 
			// MainFileLine0
			// 
			this.MainFileLine0.Index = 1;
			this.MainFileLine0.Text = "-";
			// 
			// MainFileOpen
			// 
			this.MainFileOpen.Index = 2;
			this.MainFileOpen.Text = "Open";
			this.MainFileOpen.Click += new System.EventHandler(this.MainFileOpen_Click);
			// 
			// MainFileLine1
			// 
			this.MainFileLine1.Index = 3;
			this.MainFileLine1.Text = "-";
			// 
			// MainFileSave
			// 
			this.MainFileSave.Index = 4;
			this.MainFileSave.Text = "Save";
			this.MainFileSave.Click += new System.EventHandler(this.MainFileSave_Click);
			// 
			// MainFileSaveDefault
			// 
			this.MainFileSaveDefault.Index = 5;
			this.MainFileSaveDefault.Text = "Save as Default";
			this.MainFileSaveDefault.Click += new System.EventHandler(this.MainFileSaveDefault_Click);
			// 
			// MainFileLine2
			// 
			this.MainFileLine2.Index = 6;
			this.MainFileLine2.Text = "-";
			// 
			// MainFileBackup
			// 
			this.MainFileBackup.Index = 7;
			this.MainFileBackup.Text = "Backup";
			this.MainFileBackup.Click += new System.EventHandler(this.MainFileBackup_Click);
			// 
			// MainFileRestore
			// 
			this.MainFileRestore.Index = 8;
			this.MainFileRestore.Text = "Restore";
			this.MainFileRestore.Click += new System.EventHandler(this.MainFileRestore_Click);
			// 
			// MainFileLine3
			// 
			this.MainFileLine3.Index = 9;
			this.MainFileLine3.Text = "-";
			// 
			// MainFileUpdate
			// 
			this.MainFileUpdate.Index = 10;
			this.MainFileUpdate.Text = "Internet Update";
			this.MainFileUpdate.Click += new System.EventHandler(this.MainFileUpdate_Click);
			// 
			// MainFileLine4
			// 
			this.MainFileLine4.Index = 11;
			this.MainFileLine4.Text = "-";
			// 
			// MainFileExit
			// 
			this.MainFileExit.Index = 12;
			this.MainFileExit.Text = "Exit";
			this.MainFileExit.Click += new System.EventHandler(this.MainFileExit_Click);
			// 
			// MainView
			// 
			this.MainView.Index = 1;
			this.MainView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.MainViewSize});
			this.MainView.Text = "View";
			// 
			// MainViewSize
			// 
			this.MainViewSize.Index = 0;
			this.MainViewSize.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.MainViewSizeSmallest,
																						 this.MainViewSizeSmall,
																						 this.MainViewSizeMedium,
																						 this.MainViewSizeLarge,
																						 this.MainViewSizeLargest});
			this.MainViewSize.Text = "Font Size";
			// 
			// MainViewSizeSmallest
			// 
			this.MainViewSizeSmallest.Index = 0;
			this.MainViewSizeSmallest.Text = "Smallest";
			this.MainViewSizeSmallest.Click += new System.EventHandler(this.MainViewSizeSmallest_Click);
			// 
			// MainViewSizeSmall
			// 
			this.MainViewSizeSmall.Index = 1;
			this.MainViewSizeSmall.Text = "Small";
			this.MainViewSizeSmall.Click += new System.EventHandler(this.MainViewSizeSmall_Click);
			// 
			// MainViewSizeMedium
			// 
			this.MainViewSizeMedium.Index = 2;
			this.MainViewSizeMedium.Text = "Medium";
			this.MainViewSizeMedium.Click += new System.EventHandler(this.MainViewSizeMedium_Click);
			// 
			// MainViewSizeLarge
			// 
			this.MainViewSizeLarge.Index = 3;
			this.MainViewSizeLarge.Text = "Large";
			this.MainViewSizeLarge.Click += new System.EventHandler(this.MainViewSizeLarge_Click);
			// 
			// MainViewSizeLargest
			// 
			this.MainViewSizeLargest.Index = 4;
			this.MainViewSizeLargest.Text = "Largest";
			this.MainViewSizeLargest.Click += new System.EventHandler(this.MainViewSizeLargest_Click);
			// 
			// MainHelp
			// 
			this.MainHelp.Index = 2;
			this.MainHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.MainHelpContents,
																					 this.MainHelpLine0,
																					 this.MainHelpTutorial,
																					 this.MainHelpLine1,
																					 this.MainHelpAbout});
			this.MainHelp.Text = "Help";
			// 
			// MainHelpContents
			// 
			this.MainHelpContents.Index = 0;
			this.MainHelpContents.Text = "Contents";
			this.MainHelpContents.Click += new System.EventHandler(this.MainHelpContents_Click);
			// 
			// MainHelpLine0
			// 
			this.MainHelpLine0.Index = 1;
			this.MainHelpLine0.Text = "-";
			// 
			// MainHelpTutorial
			// 
			this.MainHelpTutorial.Index = 2;
			this.MainHelpTutorial.Text = "Tutorial";
			this.MainHelpTutorial.Click += new System.EventHandler(this.MainHelpTutorial_Click);
			// 
			// MainHelpLine1
			// 
			this.MainHelpLine1.Index = 3;
			this.MainHelpLine1.Text = "-";
			// 
			// MainHelpAbout
			// 
			this.MainHelpAbout.Index = 4;
			this.MainHelpAbout.Text = "About";
			this.MainHelpAbout.Click += new System.EventHandler(this.MainHelpAbout_Click);
			// 
			// RMDForm
			// 
			this.AcceptButton = this.PushOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.PushCancel;
			this.ClientSize = new System.Drawing.Size(612, 505);
			this.Controls.Add(this.TabMain);
			this.Controls.Add(this.PushCancel);
			this.Controls.Add(this.PushOK);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.MenuMain;
			this.MinimumSize = new System.Drawing.Size(620, 520);
			this.Name = "RMDForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Required Minimum Distribution";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.RMDForm_Closing);
			this.Load += new System.EventHandler(this.RMDForm_Load);
			this.Activated += new System.EventHandler(this.RMDForm_Activated);
			this.TabMain.ResumeLayout(false);
			this.PageAgent.ResumeLayout(false);
			this.PageClient.ResumeLayout(false);
			this.PageDescription.ResumeLayout(false);
			this.GroupPersonal.ResumeLayout(false);
			this.PageRMD.ResumeLayout(false);
			this.GroupSpouse.ResumeLayout(false);
			this.PanelSpouseDOB.ResumeLayout(false);
			this.GroupRMD.ResumeLayout(false);
			this.GroupPlan.ResumeLayout(false);
			this.GroupCalculation.ResumeLayout(false);
			this.PanelOriginalDOD.ResumeLayout(false);
			this.PanelOriginalDOB.ResumeLayout(false);
			this.PagePreview.ResumeLayout(false);
			this.GroupPrint.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Executes this instance.
		/// </summary>
		public override DialogResult DoForm(Form the_parent, BaseFormMode the_mode, Packet data_describe, Packet data_person, Packet data_in, Packet data_out, Packet data_optprint, Canvas my_canvas, ArrayList my_graphs, InitFile init_parent, ProxySetup proxy_setup, StateList the_states)
		{
			// None means keep going. Each step below sets another value only to stop: the form is
			// then not shown, and that value is returned after the settings are saved.
			DialogResult my_result=DialogResult.None;

			// Hide invisible parent
			if(the_parent.Tag is string && string.Compare((string)the_parent.Tag,"Splash",true)==0) the_parent.Visible=false;

			//
			// Set up
			//
			Mode=the_mode;

			//
			// Initialize initialization file
			//
			Init.Parent=init_parent;
			// The settings folder is kept separately for each gate and build, and is created if
			// missing.
			IPath=WorkPath.FolderBuild(WorkPathType.Override,ServiceGate,UpdateBuild);
			// The settings file name is fixed; only its folder varies by gate and build.
			IName="RMDForm.Init";
			// The folder is created before the load, so the load here and the save at the end of
			// DoForm both have a folder to use.
			Directory.CreateDirectory(IPath);
			Init.FileLoad(IPath+IName);

			//
			// Initialize resource file
			//
			ResLoad my_res=new ResLoad();

			//
			// Initialize proxy and states
			//
			if(proxy_setup==null)
			{
				// A caller that shares its proxy settings passes them in. Otherwise a fresh
				// ProxySetup is made.
				p_setup=new ProxySetup();
			}
			else
			{
				p_setup=proxy_setup;
			}

			// Initialize states
			if(the_states==null)
			{
				s_list=new StateList();
				// A state list resource that cannot be read leaves the list without its override.
				// The default state is still applied.
				try
				{
					InitFile c_ini=new InitFile();
					c_ini.FileText(my_res.LoadString(RName+"|StateList.Init"));
					s_list.Override(c_ini);
				}
				catch
				{
				}
				s_list.Default=DefaultState;
			}
			else
			{
				// A caller's list is used as given, and DefaultState is not applied to it.
				s_list=the_states;
			}

			// In Outside mode the host supplies the font size and the View menu is later removed.
			// Otherwise the stored size is validated and checked in the menu.
			font_size=FontSize.StartUp(this.MinimumSize);
			if(Mode==BaseFormMode.Outside)
			{
				if(DoAction!=null)
				{
					// The host answers GetFontSize. A reply that is not an int leaves the size
					// from FontSize.StartUp.
					object font_result=DoAction("GetFontSize");
					if(font_result is int) font_size=(int)font_result;
				}
			}
			else
			{
				// A stored size passes through FontSize.Validate before use.
				if(Init.Exists("FontSize")) font_size=FontSize.Validate(Init.GetInt32("FontSize"));
				// The View menu is checked only outside Outside mode, because Outside mode removes
				// that menu.
				FontSizeMenu();
			}

			//
			// Advisor UI initialization
			//
			LabelActivate.Visible=false;
			// The activation note starts hidden. It is shown after registration only when the
			// credential record holds data.
			LabelActivate.Text=string.Empty;
			// The stamp is reset first, so a missing or unreadable beta resource leaves it empty
			// and IsBetaUpgrade false.
			BetaRelease.Reset();
			if(File.Exists(RPath+"BetaRelease.NETRes"))
			{
				try
				{
					BetaRelease.MarkupIn(my_res.LoadString(RPath+"BetaRelease.NETRes|BetaRelease.xml"),"Packet");
				}
				catch
				{
				}
			}

			switch(Mode)
			{
				case BaseFormMode.New:
				case BaseFormMode.Scratch:
				{
					// Credential
					switch(DoCredential(the_parent))
					{
						// If the credential resource cannot be read, DoCredential returns None. No
						// case then matches, the advisor fields stay editable and setup continues.
						case DialogResult.OK:
						{
							// The help text is shown only when the credential record returned
							// data.
							if(CRecord.data.Count>0)
							{
								LabelActivate.Visible=true;
								LabelActivate.Text=CHelp;
							}

							// From the registry
							if(CRecord.HasData("NameFirst")) TextAgentNameFirst.Enabled=false;
							if(CRecord.HasData("NameMiddle")) TextAgentNameMiddle.Enabled=false;
							if(CRecord.HasData("NameLast")) TextAgentNameLast.Enabled=false;
							if(CRecord.HasData("Agency")) TextAgentAgency.Enabled=false;
							if(CRecord.HasData("Address")) TextAgentAddress.Enabled=false;
							if(CRecord.HasData("City")) TextAgentCity.Enabled=false;
							if(CRecord.HasData("StateCode")) DropAgentState.Enabled=false;
							if(CRecord.HasData("Zip")) TextAgentZip.Enabled=false;
							if(CRecord.HasData("Phone")) TextAgentPhone.Enabled=false;
							if(CRecord.HasData("EMail")) TextAgentEMail.Enabled=false;
							if(CRecord.HasData("License")) TextAgentLicense.Enabled=false;
							// Each field filled by the credential record is locked here.
							// PushDataPerson later writes the record's value into it.
							break;
						}
						// Cancel from registration stops DoForm before the form is shown.
						case DialogResult.Cancel:
						{
							my_result=DialogResult.Cancel;
							break;
						}
					}

					if(my_result==DialogResult.None)
					{
						// The stored time of the last update for this gate and build.
						UpdateLast=AppUpdate.LastGet(ServiceGate,UpdateBuild);

						// Startup
						if(StartUp.Run(the_parent,RPath,Info,Init))
						{
							// Did run
							UpdateLast=0;
							// Set after the first-run startup. RMDForm_Activated shows the
							// tutorial once and clears the token.
							Init.TokenSet("AutoTutorial",true);
						}

						// A beta upgrade passes -1 as the last-update time, the same value used by
						// the Outside host marker.
						if(IsBetaUpgrade) UpdateLast=-1;
						// Only None and Update are acted on. Any other result keeps the Internet
						// Update item and goes on to show the form.
						switch(AppUpdate.UpdateTest(UpdateDelay,UpdateLast,ref UpdateNext,UpdateLapse))
						{
							case UpdateAction.None:
							{
								// Turn off updates
								MainFile.MenuItems.Remove(MainFileUpdate);
								// When no update is due, the Internet Update item and its
								// separator are removed for this session.
								MainFile.MenuItems.Remove(MainFileLine4);
								break;
							}
							case UpdateAction.Update:
							{
								UpdateLast=0;
								// The stored last-update time is set to 0 before asking. It moves
								// to the current time only after an update succeeds.
								AppUpdate.LastSet(ServiceGate,UpdateBuild,UpdateLast);
								// The user is asked first, and the update runs only on Yes.
								if(AppUpdate.UpdateAsk(the_parent,GetFontFactor(GetFontSize()),p_setup,true)==DialogResult.Yes)
								{
									if(DoInternetUpdate(the_parent))
									{
										// Success stores the current time. A failed update leaves
										// the 0 stored above.
										UpdateLast=DateTime.Now.Ticks;
										AppUpdate.LastSet(ServiceGate,UpdateBuild,UpdateLast);
									}
									// Retry is returned without showing the dialog, because
									// my_result is no longer None.
									my_result=DialogResult.Retry;
								}
								else
								{
									// Declining a due update cancels the session, so the form is
									// not shown.
									my_result=DialogResult.Cancel;
								}
								break;
							}
						}
					}
					break;
				}
				// The Outside host supplies the last update time through GetUpdateLast. With no
				// DoAction or no long reply, UpdateLast stays -1 and no update test runs.
				case BaseFormMode.Outside:
				{
					// Outside
					UpdateLast=-1;
					if(DoAction!=null)
					{
						object update_last=DoAction("GetUpdateLast");
						if(update_last is long)
						{
							// -1 and 0 are markers from the host. Any other value, positive or
							// below -1, is taken as the last update time and handled in the else
							// branch.
							if((long)update_last<=0 && (long)update_last>=-1)
							{
								switch((long)update_last)
								{
									case -1:
									{
										// -1 runs neither the credential check nor an update test.
										UpdateLast=-1;
										break;
									}
									case 0:
									{
										// 0 makes this form run registration and the update test
										// itself, as New mode does.
										DialogResult internet_result=DoCredential(the_parent);
										if(internet_result==DialogResult.Cancel) my_result=DialogResult.Cancel;
										// This break leaves the case 0 block when registration was
										// cancelled.
										if(my_result!=DialogResult.None) break;
										UpdateLast=AppUpdate.LastGet(ServiceGate,UpdateBuild);
										if(IsBetaUpgrade) UpdateLast=-1;
										if(AppUpdate.UpdateTest(UpdateDelay,UpdateLast,ref UpdateNext,UpdateLapse)==UpdateAction.Update)
										{
											UpdateLast=0;
											AppUpdate.LastSet(ServiceGate,UpdateBuild,UpdateLast);
											if(AppUpdate.UpdateAsk(the_parent,GetFontFactor(GetFontSize()),p_setup,true)==DialogResult.Yes)
											{
												if(DoInternetUpdate(the_parent))
												{
													UpdateLast=DateTime.Now.Ticks;
													AppUpdate.LastSet(ServiceGate,UpdateBuild,UpdateLast);
													// After a successful update the host is told to
													// exit. The Retry result still goes back to the
													// caller.
													DoAction("Exit");
												}
												// Retry is returned whether or not the update
												// succeeded, so the form is not shown either way.
												my_result=DialogResult.Retry;
											}
											else
											{
												my_result=DialogResult.Cancel;
											}
										}
										break;
									}
								}
							}
							else
							{
								// The host's own last-update value is used as is. If an update is
								// due, the host runs it through DoAction("InternetUpdate") rather
								// than this form.
								UpdateLast=(long)update_last;
								// A beta upgrade overrides the host's value with -1 before the
								// test.
								if(IsBetaUpgrade) UpdateLast=-1;
								if(AppUpdate.UpdateTest(UpdateDelay,UpdateLast,ref UpdateNext,UpdateLapse)==UpdateAction.Update)
								{
									if(AppUpdate.UpdateAsk(the_parent,GetFontFactor(GetFontSize()),p_setup,true)==DialogResult.Yes)
									{
										// Retry tells the caller that the form was not shown.
										DoAction("InternetUpdate");
										my_result=DialogResult.Retry;
									}
									else
									{
										my_result=DialogResult.Cancel;
									}
								}
							}
						}
					}
					break;
				}
			}
			// The form is set up and shown only when no step above stopped it.
			if(my_result==DialogResult.None)
			{
				// Report UI initialization
				TheState.Default=s_list.Default;
				// Both drops are filled before PushDataPerson selects items in them by state code.
				// PullDataPerson later casts the selected item to StateItem.
				s_list.DropFill(DropAgentState);
				s_list.DropFill(DropClientState);
				// Designer date limits are replaced at run time. Every date is capped at today and
				// starts at today.
				DateClientDOB.MinDate=new DateTime(1900,1,1);
				DateClientDOB.MaxDate=DateTime.Today;
				DateClientDOB.Value=DateTime.Today;
				DateOriginalDOB.MinDate=new DateTime(1900,1,1);
				DateOriginalDOB.MaxDate=DateTime.Today;
				DateOriginalDOB.Value=DateTime.Today;
				DateOriginalDOD.MinDate=new DateTime(1900,1,1);
				DateOriginalDOD.MaxDate=DateTime.Today;
				DateOriginalDOD.Value=DateTime.Today;
				DateSpouseDOB.MinDate=new DateTime(1900,1,1);
				DateSpouseDOB.MaxDate=DateTime.Today;
				DateSpouseDOB.Value=DateTime.Today;

				switch(Mode)
				{
					case BaseFormMode.New:
					case BaseFormMode.Scratch:
					{
						if(Mode==BaseFormMode.New)
						{
							// New mode keeps only the update item, its separator and Exit in the
							// File menu, if the update pair was not already removed above.
							MainFile.MenuItems.Remove(MainFileNew);
							MainFile.MenuItems.Remove(MainFileLine0);
							MainFile.MenuItems.Remove(MainFileOpen);
							MainFile.MenuItems.Remove(MainFileLine1);
							MainFile.MenuItems.Remove(MainFileSave);
							MainFile.MenuItems.Remove(MainFileSaveDefault);
							MainFile.MenuItems.Remove(MainFileLine2);
							MainFile.MenuItems.Remove(MainFileBackup);
							MainFile.MenuItems.Remove(MainFileRestore);
							MainFile.MenuItems.Remove(MainFileLine3);
						}
						// New and Scratch drop the Description page. Only Outside mode keeps it,
						// unless the host answers NoDescription with true.
						TabMain.TabPages.Remove(PageDescription);
						// New and Scratch have no OK or Cancel, so the tabs fill the client area
						// with a 4-pixel margin.
						this.Controls.Remove(PushOK);
						// The form's AcceptButton is cleared as well, since the OK button is gone.
						this.Controls.Remove(PushCancel);
						this.AcceptButton=null;
						// The tab control is resized after the buttons go, using the client area
						// shrunk by 4 on each side.
						Rectangle my_mrect=this.ClientRectangle;
						my_mrect.Inflate(-4,-4);
						TabMain.Bounds=my_mrect;
						break;
					}
					case BaseFormMode.Outside:
					{
						// Outside mode shows as a bare dialog with no taskbar entry, minimize,
						// maximize or control box, leaving the OK and Cancel buttons as the
						// visible way to close it.
						this.ShowInTaskbar=false;
						this.MinimizeBox=false;
						this.MaximizeBox=false;
						this.ControlBox=false;
						// In Outside mode the host owns the case, so the File and View menus and
						// the advisor and client pages are removed.
						this.Menu.MenuItems.Remove(MainFile);
						this.Menu.MenuItems.Remove(MainView);
						TabMain.TabPages.Remove(PageAgent);
						TabMain.TabPages.Remove(PageClient);
						if(DoAction!=null)
						{
							// The host can hide the Description page by answering NoDescription
							// with true.
							object no_desc=DoAction("NoDescription");
							if(no_desc is bool && (bool)no_desc==true) TabMain.TabPages.Remove(PageDescription);
						}
						break;
					}
				}

				// Help and tutorial paths are relative to RPath.
				OnlineHelp="Help\\Help_RMD.html";
				OnlineTutor="Help\\Tutor_RMD.NETPresent";
				// The Tutorial item and its separator are removed when the tutorial file is
				// absent.
				if(!File.Exists(RPath+OnlineTutor))
				{
					MainHelp.MenuItems.Remove(MainHelpTutorial);
					MainHelp.MenuItems.Remove(MainHelpLine1);
				}

				// Storage is scoped by the same gate and build as the settings.
				TheStore.TheGate=ServiceGate;
				TheStore.TheBuild=UpdateBuild;
				TheStore.FileDir="Storage";
				// Each column is "caption,Tag/key". The Tags here must match the packet Tags set
				// in the constructor.
				TheStore.Columns.Add("Name,Person/ClientNameReverse");
				TheStore.Columns.Add("Calculation,In/CalcModeText");
				TheStore.Columns.Add("Year,In/CalcYear");

				// Initialize data
				StoreReset();
				// The caller's packets seed the working copies. In New and Scratch, StoreNew then
				// imports the stored default case on top of them.
				DataDescribe.Reset();
				DataDescribe.Import(data_describe);
				DataPerson.Reset();
				DataPerson.Import(data_person);
				DataIn.Reset();
				DataIn.Import(data_in);
				DataOptPrint.Reset();
				DataOptPrint.Import(data_optprint);

				switch(Mode)
				{
					case BaseFormMode.New:
					case BaseFormMode.Scratch:
					{
						// Default
						TheStore.MakeDef();
						// Scratch mode also calls TheStore.Make after MakeDef.
						if(Mode==BaseFormMode.Scratch) TheStore.Make();
						// StoreNew loads the default case and pushes all packets into the
						// controls.
						StoreNew();
						break;
					}
					case BaseFormMode.Outside:
					{
						if(TabMain.TabPages.Contains(PageDescription))
						{
							// Outside mode opens on the Description page when it is present, and
							// otherwise on the RMD page.
							TabMain.SelectedTab=PageDescription;
						}
						else
						{
							TabMain.SelectedTab=PageRMD;
						}
						// No calculation is cached when the form opens.
						NoValue();
						TextDescription.Text=DataDescribe.GetString("Description");
						PushDataPerson();
						PushDataIn();
						PushDataOptPrint();
						// Pushing fires change handlers that call NoValue and set QuoteDirty, so
						// the flag is cleared only after all pushes.
						QuoteDirty=false;
						break;
					}
				}

				// Set caption
				this.Text=GetFormCaption();

				// Modal. It returns when a button or menu handler sets DialogResult and
				// RMDForm_Closing does not cancel the close.
				my_result=ShowDialog(the_parent);

				if(my_result==DialogResult.Retry)
				{
					// Retry here comes from MainFileUpdate_Click closing the dialog. The update
					// runs only after the form has closed.
					if(DoInternetUpdate(the_parent))
					{
						UpdateLast=DateTime.Now.Ticks;
						AppUpdate.LastSet(ServiceGate,UpdateBuild,UpdateLast);
					}
				}
				else if(my_result==DialogResult.OK)
				{
					// Return data
					data_describe.Reset();
					// Each caller packet is reset before import, so keys absent from the working
					// copy do not survive in it.
					data_describe.Import(DataDescribe);
					data_person.Reset();
					data_person.Import(DataPerson);
					data_in.Reset();
					data_in.Import(DataIn);
					data_out.Reset();
					data_out.Import(DataOut);
					data_optprint.Reset();
					data_optprint.Import(DataOptPrint);
					// Only an OK result copies the working packets and canvas back to the caller's
					// objects.
					my_canvas.Reset(string.Empty);
					my_canvas.Import(TheCanvas);
					// The graph list is only cleared; this form adds no graphs to it.
					my_graphs.Clear();
				}
			}

			// Settings are saved whatever the dialog result, including Cancel and Retry.
			Init.FileSave(IPath+IName);

			return my_result;
		}

		/// <summary>
		/// Passes a credential form command on to the host action.
		/// </summary>
		/// <param name="Command">The command.</param>
		/// <returns></returns>
		public object SubCredFormAction(string Command)
		{
			// Passed to Credential.Register as the callback. It returns null when no host action
			// is set.
			object my_result=null;

			if(DoAction!=null) my_result=DoAction(Command);

			return my_result;
		}

		/// <summary>
		/// Shows the help file.
		/// </summary>
		/// <param name="anchor">The anchor.</param>
		private void ShowHelpFile(string anchor)
		{
			// Show help file
			if(File.Exists(RPath+OnlineHelp))
			{
				// A non-empty anchor is appended after a hash, so the anchor "Topic" opens
				// Help_RMD.html#Topic.
				string my_help=RPath+OnlineHelp;
				if(anchor.Length>0) my_help+="#"+anchor;
				// The path is quoted so that a folder with spaces reaches the browser as one
				// argument.
				Process.Start("IExplore.exe","\""+my_help+"\"");
			}
		}
		
		/// <summary>
		/// Shows the tutorial.
		/// </summary>
		private void ShowTutorial()
		{
			if(File.Exists(RPath+OnlineTutor))
			{
				// The tutorial form shares settings with this form through Init.Parent, and it
				// reads the presentation file before DoShow.
				FormShow my_show=new FormShow();
				my_show.RPath=RPath;
				my_show.Init.Parent=Init;
				my_show.TheShow.FileIn(RPath+OnlineTutor);
				my_show.DoShow();
			}
		}

		/// <summary>
		/// Returns false when the user cancels, or chose to save and validation or the save failed.
		/// The callers then keep the current case.
		/// </summary>
		private bool StoreResolve()
		{
			// With no unsaved changes the answer is true and nothing is asked.
			bool my_answer=true;

			if(QuoteDirty)
			{
				DialogResult my_result=MessageBox.Show("Save changes?","Confirm",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question);
				// No discards the changes and still returns true, so the caller goes ahead.
				if(my_result==DialogResult.Cancel)
				{
					my_answer=false;
				}
				else if(my_result==DialogResult.Yes)
				{
					// The inputs are validated and calculated before saving, so this prompt never
					// stores a case that fails validation.
					if(DoValue())
					{
						my_answer=StoreSave();
					}
					else
					{
						my_answer=false;
					}
				}
			}

			return my_answer;
		}

		private void StoreReset()
		{
			// All six packets are cleared, including DataOut and DataOptGraph, which StoreArrayIn
			// never refills.
			DataDescribe.Reset();
			DataPerson.Reset();
			DataIn.Reset();
			DataOut.Reset();
			DataOptPrint.Reset();
			DataOptGraph.Reset();
		}

		private void StoreNew()
		{
			// The stored default case is the one written by StoreSaveDefault.
			ArrayList my_data=TheStore.LoadDef();
			StoreArrayIn(my_data);
		}

		private void StoreLoad()
		{
			// Get filter
			string my_filter;
			// The selection dialog returns an empty filter on cancel, and the current case is then
			// kept untouched.
			my_filter=TheStore.Select(this,Init,GetFontFactor(GetFontSize()));

			// Load
			if(my_filter.Length>0)
			{
				// Packets are cleared before loading, so values from the previous case do not
				// carry into the new one.
				StoreReset();
				ArrayList my_data=TheStore.Load(my_filter);
				StoreArrayIn(my_data);
			}
		}

		private bool StoreSave()
		{
			bool my_answer=true;

			// Save
			string my_filter=FileStore.Filter(DataPerson.GetString("ClientNameReverse")).Trim();
			if(my_filter.Length==0)
			{
				// An empty name sends the user to the first-name box and refuses the save.
				TabMain.SelectedTab=PageClient;
				TextClientNameFirst.Focus();
				MessageBox.Show("Enter the client name","Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				my_answer=false;
			}
			else
			{
				// QuoteDirty is cleared only after a save.
				TheStore.Save(StoreArrayOut(),my_filter);
				QuoteDirty=false;
			}

			return my_answer;
		}

		private void StoreSaveDefault()
		{
			// A copy is saved, so the names dropped below are not removed from DataPerson.
			Packet p_data=new Packet();
			p_data.Tag="Person";
			p_data.Import(DataPerson);
			if(Mode==BaseFormMode.Scratch)
			{
				// Scratch defaults drop the client names, so a new case does not start with the
				// previous client.
				p_data.DropValue("ClientNameFirst");
				p_data.DropValue("ClientNameMiddle");
				p_data.DropValue("ClientNameLast");
				p_data.DropValue("ClientName");
				p_data.DropValue("ClientNameReverse");
			}
			ArrayList my_data=new ArrayList();
			my_data.Add(p_data);
			// DataIn and DataOptPrint are saved as they are. DataOut is left out of the default
			// case.
			my_data.Add(DataIn);
			my_data.Add(DataOptPrint);
			TheStore.SaveDef(my_data);
		}

		private void StoreArrayIn(ArrayList data)
		{
			// Non-Packet entries and packets without a Tag are skipped.
			int size=data.Count;
			for(int i=0;i<size;i++)
			{
				if(data[i] is Packet)
				{
					Packet this_data=(Packet)data[i];
					if(this_data.Tag!=null)
					{
						// Packet tags are matched trimmed and case-insensitively. Out and any
						// unknown tags are not restored, and NoValue below forces a recalculation
						// anyway.
						switch(this_data.Tag.ToString().Trim().ToUpper())
						{
							case "PERSON":
							{
								DataPerson.Import(this_data,false);
								break;
							}
							case "IN":
							{
								DataIn.Import(this_data,false);
								break;
							}
							case "OPTPRINT":
							{
								DataOptPrint.Import(this_data,false);
								break;
							}
						}
					}
				}
			}

			// Force page
			if(TextAgentNameFirst.Enabled && TextAgentNameMiddle.Enabled && TextAgentNameLast.Enabled
				&& DataPerson.GetString("AgentNameFirst").Trim().Length==0
				&& DataPerson.GetString("AgentNameMiddle").Trim().Length==0
				&& DataPerson.GetString("AgentNameLast").Trim().Length==0)
			{
				// The advisor page is shown only when all three advisor name boxes are editable
				// and the loaded names are blank; otherwise the client page is shown.
				TabMain.SelectedTab=PageAgent;
			}
			else
			{
				TabMain.SelectedTab=PageClient;
			}

			// Pushing and then clearing QuoteDirty means a freshly loaded case is not dirty.
			NoValue();
			PushDataPerson();
			PushDataIn();
			PushDataOptPrint();
			QuoteDirty=false;
		}

		private ArrayList StoreArrayOut()
		{
			ArrayList my_data=new ArrayList();
			// The order follows the packets' Tags, not their position. StoreArrayIn dispatches on
			// the Tag.
			my_data.Add(DataPerson);
			my_data.Add(DataIn);
			my_data.Add(DataOut);
			my_data.Add(DataOptPrint);
			return my_data;
		}

		/// <summary>
		/// Pulls the data describe.
		/// </summary>
		/// <param name="mute">if set to <c>true</c> [mute].</param>
		private void PullDataDescribe(bool mute)
		{
			// This pull has no checks, so it never throws, whatever mute is.
			DataDescribe.Reset();
			DataDescribe["Description"]=TextDescription.Text.Trim();
		}

		/// <summary>
		/// Pushes the data person.
		/// </summary>
		private void PushDataPerson()
		{
			// Setup
			if(DataPerson.TestValue("ClientDOB"))
			{
				// A stored birthdate takes priority. Otherwise the stored age drives TheAge.
				TheAge.Changed(DataPerson.GetDateTime("ClientDOB"));
			}
			else
			{
				TheAge.Changed(DataPerson.GetInt32("ClientAge"));
			}
			// TheState is set from the stored code before the drops are selected below.
			TheState.Changed(TheState.GetStateItem(DropClientState,DataPerson.GetString("ClientStateCode")));

			// Description mode
			LabelBaseNameValue.Text=DataPerson.GetString("ClientName");
			// The Description page labels show read-only copies of the client data.
			LabelBaseAgeValue.Text=TextForm.SetInteger(TheAge.AgeLast);
			// ClientSex 0 means male; any other value is treated as female.
			if(DataPerson.GetInt32("ClientSex")==0)
			{
				LabelBaseSexValue.Text="Male";
			}
			else
			{
				LabelBaseSexValue.Text="Female";
			}
			// The state label shows TheState's code, not the packet text.
			LabelBaseStateValue.Text=TheState.StateCode;

			// Advisor mode
			if(CRecord.HasData("NameFirst"))
			{
				// A value from the credential record always overrides the saved case, and the
				// field was disabled in DoForm.
				TextAgentNameFirst.Text=CRecord.GetData("NameFirst");
			}
			else
			{
				TextAgentNameFirst.Text=DataPerson.GetString("AgentNameFirst");
			}

			if(CRecord.HasData("NameMiddle"))
			{
				TextAgentNameMiddle.Text=CRecord.GetData("NameMiddle");
			}
			else
			{
				TextAgentNameMiddle.Text=DataPerson.GetString("AgentNameMiddle");
			}

			if(CRecord.HasData("NameLast"))
			{
				TextAgentNameLast.Text=CRecord.GetData("NameLast");
			}
			else
			{
				TextAgentNameLast.Text=DataPerson.GetString("AgentNameLast");
			}

			if(CRecord.HasData("Agency"))
			{
				TextAgentAgency.Text=CRecord.GetData("Agency");
			}
			else
			{
				TextAgentAgency.Text=DataPerson.GetString("AgentAgency");
			}

			if(CRecord.HasData("Address"))
			{
				TextAgentAddress.Text=CRecord.GetData("Address");
			}
			else
			{
				TextAgentAddress.Text=DataPerson.GetString("AgentAddress");
			}

			if(CRecord.HasData("City"))
			{
				TextAgentCity.Text=CRecord.GetData("City");
			}
			else
			{
				TextAgentCity.Text=DataPerson.GetString("AgentCity");
			}

			if(CRecord.HasData("StateCode"))
			{
				// The drop selects the item that GetStateItem finds for the code.
				DropAgentState.SelectedItem=TheState.GetStateItem(DropAgentState,CRecord.GetData("StateCode"));
			}
			else
			{
				DropAgentState.SelectedItem=TheState.GetStateItem(DropAgentState,DataPerson.GetString("AgentStateCode"));
			}

			if(CRecord.HasData("Zip"))
			{
				TextAgentZip.Text=CRecord.GetData("Zip");
			}
			else
			{
				TextAgentZip.Text=DataPerson.GetString("AgentZip");
			}

			if(CRecord.HasData("Phone"))
			{
				TextAgentPhone.Text=CRecord.GetData("Phone");
			}
			else
			{
				TextAgentPhone.Text=DataPerson.GetString("AgentPhone");
			}

			if(CRecord.HasData("EMail"))
			{
				TextAgentEMail.Text=CRecord.GetData("EMail");
			}
			else
			{
				TextAgentEMail.Text=DataPerson.GetString("AgentEMail");
			}

			if(CRecord.HasData("License"))
			{
				TextAgentLicense.Text=CRecord.GetData("License");
			}
			else
			{
				TextAgentLicense.Text=DataPerson.GetString("AgentLicense");
			}

			// Client mode
			TextClientNameFirst.Text=DataPerson.GetString("ClientNameFirst");
			TextClientNameMiddle.Text=DataPerson.GetString("ClientNameMiddle");
			TextClientNameLast.Text=DataPerson.GetString("ClientNameLast");

			TextClientAddress.Text=DataPerson.GetString("ClientAddress");
			TextClientCity.Text=DataPerson.GetString("ClientCity");
			DropClientState.SelectedItem=TheState.GetStateItem(DropClientState,DataPerson.GetString("ClientStateCode"));
			TextClientZip.Text=DataPerson.GetString("ClientZip");

			TextClientPhone.Text=DataPerson.GetString("ClientPhone");
			TextClientEMail.Text=DataPerson.GetString("ClientEMail");

			// With a stored birthdate, the date box shows it and the check is on. Otherwise only
			// the age is shown.
			if(DataPerson.TestValue("ClientDOB"))
			{
				DateClientDOB.Value=TheAge.DOB;
				TextClientAge.Text=TextForm.SetInteger(TheAge.AgeLast);
				CheckClientDOB.Checked=true;
			}
			else
			{
				TextClientAge.Text=TextForm.SetInteger(TheAge.AgeLast);
				CheckClientDOB.Checked=false;
			}
			// Called directly because setting Checked to its current value raises no event, and
			// the date and age boxes must still match the check.
			ResolveClientDOB(CheckClientDOB.Checked);

			if(DataPerson.GetInt32("ClientSex")==0)
			{
				RadioClientSexMale.Checked=true;
			}
			else
			{
				RadioClientSexFemale.Checked=true;
			}

			// Notes
			UTF8Encoding my_str=new UTF8Encoding();
			// Notes are stored as UTF-8 bytes in DataPerson and decoded back to text here.
			client_notes=my_str.GetString(DataPerson.GetFile("Notes"));
		}

		/// <summary>
		/// Extracts the advisor and client data.
		/// </summary>
		/// <param name="mute">If set to <c>true</c>, errors are muted.</param>
		private void PullDataPerson(bool mute)
		{
			// Only New and Scratch pull person data. In Outside mode, DataPerson keeps the host's
			// packet unchanged.
			switch(Mode)
			{
				case BaseFormMode.New:
				case BaseFormMode.Scratch:
				{
					// The packet is rebuilt from the controls, so any key not written below is
					// dropped.
					DataPerson.Reset();

					// Advisor
					string my_first=TextAgentNameFirst.Text.Trim();
					string my_middle=TextAgentNameMiddle.Text.Trim();
					string my_last=TextAgentNameLast.Text.Trim();
					// The full advisor name is what DoOutput checks before printing.
					string my_full=PersonName.NameFull(my_first,my_middle,my_last);
					DataPerson["AgentNameFirst"]=my_first;
					DataPerson["AgentNameMiddle"]=my_middle;
					DataPerson["AgentNameLast"]=my_last;
					DataPerson["AgentName"]=my_full;
					DataPerson["AgentAgency"]=TextAgentAgency.Text.Trim();
					DataPerson["AgentAddress"]=TextAgentAddress.Text.Trim();
					DataPerson["AgentCity"]=TextAgentCity.Text.Trim();
					// This relies on DropFill in DoForm having filled the state drop and a state
					// being selected. The cast reads StateCode and StateName from that item.
					StateItem my_state=(StateItem)DropAgentState.SelectedItem;
					DataPerson["AgentStateCode"]=my_state.StateCode;
					DataPerson["AgentStateName"]=my_state.StateName;
					DataPerson["AgentZip"]=TextAgentZip.Text.Trim();
					DataPerson["AgentPhone"]=TextAgentPhone.Text.Trim();
					DataPerson["AgentEMail"]=TextAgentEMail.Text.Trim();
					DataPerson["AgentLicense"]=TextAgentLicense.Text.Trim();

					// Client
					my_first=TextClientNameFirst.Text.Trim();
					my_middle=TextClientNameMiddle.Text.Trim();
					my_last=TextClientNameLast.Text.Trim();
					my_full=PersonName.NameFull(my_first,my_middle,my_last);
					// The reversed name is the case store's Name column and the file key used by
					// StoreSave.
					string my_reverse=PersonName.NameFullReverse(my_first,my_middle,my_last);
					DataPerson["ClientNameFirst"]=my_first;
					DataPerson["ClientNameMiddle"]=my_middle;
					DataPerson["ClientNameLast"]=my_last;
					DataPerson["ClientName"]=my_full;
					DataPerson["ClientNameReverse"]=my_reverse;
					DataPerson["ClientAddress"]=TextClientAddress.Text.Trim();
					DataPerson["ClientCity"]=TextClientCity.Text.Trim();
					my_state=(StateItem)DropClientState.SelectedItem;
					DataPerson["ClientStateCode"]=my_state.StateCode;
					DataPerson["ClientStateName"]=my_state.StateName;
					DataPerson["ClientZip"]=TextClientZip.Text.Trim();
					DataPerson["ClientPhone"]=TextClientPhone.Text.Trim();
					DataPerson["ClientEMail"]=TextClientEMail.Text.Trim();

					// Client demographics
					if(CheckClientDOB.Checked)
					{
						// ClientDOB is written only when the birthdate box is checked.
						// PushDataPerson uses its presence to choose the birthdate over the age.
						DataPerson["ClientDOB"]=DateClientDOB.Value;
					}
					else
					{
						// When not muted, a date of birth is required. An age entered alone is
						// stored only on the muted paths, such as closing in New mode or Save as
						// Default.
						if(!mute) throw(new Validation("Enter the client's date of birth",TextClientAge));
					}
					// The age is stored on both paths, parsed from the text box.
					DataPerson["ClientAge"]=TextForm.GetInt32(TextClientAge.Text);

					if(RadioClientSexMale.Checked)
					{
						// 0 means male and 1 means female, matching the test in PushDataPerson.
						DataPerson["ClientSex"]=0;
					}
					else
					{
						DataPerson["ClientSex"]=1;
					}

					// Notes
					UTF8Encoding my_str=new UTF8Encoding();
					// Notes make a round trip through UTF-8 bytes.
					DataPerson["Notes"]=my_str.GetBytes(client_notes);
					break;
				}
			}
		}

		private void PushDataIn()
		{
			int calc_mode=DataIn.GetInt32("CalcMode");
			// The mode is clamped to 0..2 because PullDataIn indexes calc_mode_list with it. Any
			// other stored value falls back to Original Planholder.
			if(calc_mode<0 || calc_mode>2) calc_mode=0;
			switch(calc_mode)
			{
				case 0:
				{
					RadioModeOriginal.Checked=true;
					ResolveCalcMode(0);
					break;
				}
				case 1:
				{
					RadioModeSpouse.Checked=true;
					ResolveCalcMode(1);
					break;
				}
				case 2:
				{
					RadioModeNonSpouse.Checked=true;
					ResolveCalcMode(2);
					break;
				}
			}
			// ResolveCalcMode must run first, because values are loaded only into the panels that
			// the mode has just enabled.
			if(PanelOriginalDOB.Enabled) DateOriginalDOB.Value=DataIn.GetDateTime("OriginalDOB");
			if(PanelOriginalDOD.Enabled) DateOriginalDOD.Value=DataIn.GetDateTime("OriginalDOD");
			if(GroupSpouse.Enabled)
			{
				// UseSpouse is read only while the spouse group is enabled, which happens only in
				// mode 0.
				if(DataIn.GetBoolean("UseSpouse"))
				{
					RadioSpouseYes.Checked=true;
					// ResolveSpouseDOB is called directly, since a radio that is already checked
					// raises no event.
					ResolveSpouseDOB(true);
				}
				else
				{
					RadioSpouseNo.Checked=true;
					ResolveSpouseDOB(false);
				}
				if(PanelSpouseDOB.Enabled) DateSpouseDOB.Value=DataIn.GetDateTime("SpouseDOB");
			}

			string plan_type=DataIn.GetString("PlanType");
			// An unknown plan text selects IRA.
			SetPlanType(plan_type);
			TextPlanName.Text=DataIn.GetString("PlanName");
			int calc_year=DataIn.GetInt32("CalcYear");
			// The stored year is clamped to [year_min, year_max] before it becomes an index. A
			// missing year (0) therefore selects 2001.
			if(calc_year<year_min) calc_year=year_min;
			if(calc_year>year_max) calc_year=year_max;
			DropCalcYear.SelectedIndex=calc_year-year_min;
			// This box has no TextChanged handler, so writing it here does not invalidate
			// anything.
			TextAccountValue.Text=TextForm.SetDollar(DataIn.GetDecimal("AccountValue"),0);
		}

		private void PullDataIn(bool mute)
		{
			// DataIn is rebuilt on every pull. The beta stamp is imported first, and the keys
			// written afterward set their own values.
			DataIn.Reset();

			// Standard stamp
			DataIn.Import(BetaRelease);

			// Version Stamp
			DataIn["Version"]=VNum;

			// Proposal date
			DataIn["DateOfProposal"]=DateTime.Today;

			// Mode
			int calc_mode=0;
			// With no mode radio checked, the mode stays 0.
			if(RadioModeOriginal.Checked)
			{
				calc_mode=0;
			}
			else if(RadioModeSpouse.Checked)
			{
				calc_mode=1;
			}
			else if(RadioModeNonSpouse.Checked)
			{
				calc_mode=2;
			}
			DataIn["CalcMode"]=calc_mode;
			// The order must match the radio mapping above: 0 Original, 1 Spouse, 2 Non-Spouse.
			// The same text is shown as the Calculation column in the case store.
			string[] calc_mode_list={"Original Planholder","Surviving Spouse","Non-Spouse Beneficiary"};
			string calc_mode_text=calc_mode_list[calc_mode];
			DataIn["CalcModeText"]=calc_mode_text;

			// Dates are written only for the panels that the current mode enabled.
			if(PanelOriginalDOB.Enabled) DataIn["OriginalDOB"]=DateOriginalDOB.Value;
			if(PanelOriginalDOD.Enabled)
			{
				DataIn["OriginalDOD"]=DateOriginalDOD.Value;
				// Checked only when both dates apply, which is mode 1. A death before the birth is
				// rejected.
				if(PanelOriginalDOB.Enabled && DateOriginalDOD.Value<DateOriginalDOB.Value)
				{
					if(!mute) throw(new Validation("The original planholder's date of death must be\r\nafter the original planholder's date of birth",DateOriginalDOD));
				}
				// The death date must also not come before the client's birth. TheAge.DOB is the
				// client date, so this holds in modes 1 and 2.
				if(DateOriginalDOD.Value<TheAge.DOB)
				{
					if(!mute) throw(new Validation("The original planholder's date of death must be\r\nafter the client's date of birth",DateOriginalDOD));
				}
			}
			// The spouse fields exist only in mode 0.
			if(GroupSpouse.Enabled)
			{
				if(RadioSpouseYes.Checked)
				{
					DataIn["UseSpouse"]=true;
				}
				else
				{
					DataIn["UseSpouse"]=false;
				}
				if(PanelSpouseDOB.Enabled)
				{
					// The spouse must be born at least ten years after the client. For a client
					// born 15 Mar 1950, the earliest accepted spouse birthdate is 15 Mar 1960.
					if(DateSpouseDOB.Value<TheAge.DOB.AddYears(10))
					{
						if(!mute) throw(new Validation("The spouse must be at least ten years younger than the client",DateSpouseDOB));
					}
					DataIn["SpouseDOB"]=DateSpouseDOB.Value;
					// The spouse age is the age at last birthday as of today, not as of the
					// calculation year.
					DataIn["SpouseAge"]=PersonAge.CalcAgeLast(DateSpouseDOB.Value,DateTime.Today);
				}
			}

			// Plan
			string plan_type=GetPlanType();
			// A Roth IRA is rejected in modes 0 and 1. Only the Non-Spouse Beneficiary mode
			// accepts it.
			if(plan_type.IndexOf("Roth IRA")!=-1)
			{
				if(calc_mode==0 || calc_mode==1)
				{
					if(!mute) throw(new Validation("The RMD is not valid for a "+calc_mode_list[calc_mode]+" Roth IRA",DropPlanType));
				}
			}
			DataIn["PlanType"]=plan_type;
			// The plan name is stored untrimmed.
			DataIn["PlanName"]=TextPlanName.Text;

			// Calculation
			int calc_year=(int)DropCalcYear.SelectedItem;
			// Only the year is compared. A client born in Dec 1950 passes for calculation year
			// 1950.
			if(calc_year<TheAge.DOB.Year)
			{
				if(!mute) throw(new Validation("The calculation year must be on or after the client's birth",DropCalcYear));
			}
			switch(calc_mode)
			{
				case 1:
				case 2:
				{
					// For the beneficiary modes (1 and 2), the calculation year must come after
					// the year of death. A death on 1 Jun 2005 gives an earliest year of 2006.
					if(calc_year<DateOriginalDOD.Value.Year+1)
					{
						if(!mute) throw(new Validation("The calculation year must be at least one year after the orginal planholder's death",DropCalcYear));
					}
					break;
				}
			}
			DataIn["CalcYear"]=calc_year;
			decimal acct_val=TextForm.GetDecimal(TextAccountValue.Text);
			// Zero and negative values are rejected when not muted. When muted, AccountValue is
			// simply left out of DataIn.
			if(acct_val>0)
			{
				DataIn["AccountValue"]=acct_val;
			}
			else
			{
				if(!mute) throw(new Validation("Enter the account value",TextAccountValue));
			}
		}

		private void PushDataOptPrint()
		{
			// Page
			if(CheckPrintCover.Enabled)
			{
				// 0 unchecks the box and any other value checks it.
				if(DataOptPrint.GetInt32("PageCover")==0)
				{
					CheckPrintCover.Checked=false;
				}
				else
				{
					CheckPrintCover.Checked=true;
				}
			}
			if(CheckPrintReport.Enabled)
			{
				if(DataOptPrint.GetInt32("PageReport")==0)
				{
					CheckPrintReport.Checked=false;
				}
				else
				{
					CheckPrintReport.Checked=true;
				}
			}

			// Printer
			if(DropPrinter.Enabled)
			{
				// System default
				DropPrinter.SelectedItem=TheCanvas.DefaultPrinter;

				// Join default
				string my_printer=DataOptPrint.GetString("Printer");
				// The saved printer is matched case-insensitively. Without a match, the system
				// default chosen above stays selected.
				int list_size=DropPrinter.Items.Count;
				for(int i=0;i<list_size;i++)
				{
					if(string.Compare((string)DropPrinter.Items[i],my_printer,true)==0)
					{
						DropPrinter.SelectedIndex=i;
						break;
					}
				}
			}
		}

		private void PullDataOptPrint(bool mute)
		{
			// Both page flags are always written, as 0 or 1.
			DataOptPrint.Reset();

			// Page
			if(CheckPrintCover.Checked)
			{
				DataOptPrint["PageCover"]=1;
			}
			else
			{
				DataOptPrint["PageCover"]=0;
			}
			if(CheckPrintReport.Checked)
			{
				DataOptPrint["PageReport"]=1;
			}
			else
			{
				DataOptPrint["PageReport"]=0;
			}

			// Printer
			if(DropPrinter.Enabled)
			{
				// Printer is written only while the printer list is enabled.
				DataOptPrint["Printer"]=(string)DropPrinter.SelectedItem;
			}
		}

		#region Parameter control

		/// <summary>
		/// Gets the form caption.
		/// </summary>
		/// <returns></returns>
		private string GetFormCaption()
		{
			string my_result=string.Empty;

			// Generate caption
			if(BetaRelease.TestValue("StampInput"))	my_result+=BetaRelease.GetString("StampInput");
			// A StampInput of "Beta 2" gives "Beta 2 " plus NameProduct, then " - " + NameCompany
			// + " Edition" in the New and Scratch modes.
			if(my_result.Length>0) my_result+=" ";
			my_result+=NameProduct;
			switch(Mode)
			{
				case BaseFormMode.New:
				case BaseFormMode.Scratch:
				{
					my_result+=" - "+NameCompany+" Edition";
					break;
				}
			}

			return my_result;
		}

		/// <summary>
		/// Resolves the client date of birth.
		/// </summary>
		/// <param name="enabled">if set to <c>true</c> [enabled].</param>
		private void ResolveClientDOB(bool enabled)
		{
			// The date box and the age box are exclusive: one is enabled and the other disabled.
			bool use_dob=enabled;
			bool use_age=!enabled;
			// This acts only when the enabled state really changes. Repeat calls with the same
			// flag leave the date and age untouched.
			if(DateClientDOB.Enabled!=use_dob || TextClientAge.Enabled!=use_age)
			{
				DateClientDOB.Enabled=use_dob;
				TextClientAge.Enabled=use_age;
				if(!enabled)
				{
					// A format of blank spaces hides the date while the control is disabled. Age
					// is then entered in the text box instead.
					DateClientDOB.CustomFormat="          ";
					// Turning the date off makes the age text the source for TheAge.
					if(TheAge.Changed(TextForm.GetInt32(TextClientAge.Text))) return;
				}
				else
				{
					DateClientDOB.CustomFormat="MM/dd/yyyy";
					if(TheAge.Changed(DateClientDOB.Value))
					{
						// Turning the date on makes the date the source, and the age text follows
						// it when the age differs.
						TextClientAge.Text=TextForm.SetInteger(TheAge.AgeLast);
					}
				}
			}
		}

		/// <summary>
		/// Resolves the mode of the calc.
		/// </summary>
		/// <param name="mode">The mode.</param>
		private void ResolveCalcMode(int mode)
		{
			// Mode 0 enables only the spouse group, mode 1 both planholder dates, and mode 2 only
			// the date of death. A value outside 0 to 2 changes nothing.
			switch(mode)
			{
				case 0:
				{
					// Original Planholder
					ResolveOriginalDOB(false);
					ResolveOriginalDOD(false);
					ResolveSpouse(true);
					break;
				}
				case 1:
				{
					// Surviving Spouse
					ResolveOriginalDOB(true);
					ResolveOriginalDOD(true);
					ResolveSpouse(false);
					break;
				}
				case 2:
				{
					// Non-Spouse Beneficiary
					ResolveOriginalDOB(false);
					ResolveOriginalDOD(true);
					ResolveSpouse(false);
					break;
				}
			}
		}

		/// <summary>
		/// Resolves the original DOB.
		/// </summary>
		/// <param name="enabled">if set to <c>true</c> [enabled].</param>
		private void ResolveOriginalDOB(bool enabled)
		{
			// This acts only on a change of state. When enabled, the date is seeded with the
			// client's birthdate; when disabled, it is blanked and reset to today.
			if(PanelOriginalDOB.Enabled!=enabled)
			{
				if(enabled)
				{
					PanelOriginalDOB.Enabled=true;
					// The planholder's birthdate starts as the client's birthdate.
					DateOriginalDOB.Value=TheAge.DOB;
					DateOriginalDOB.CustomFormat="MM/dd/yyyy";
				}
				else
				{
					DateOriginalDOB.CustomFormat="          ";
					DateOriginalDOB.Value=DateTime.Today;
					PanelOriginalDOB.Enabled=false;
				}
			}
		}

		/// <summary>
		/// Resolves the original DOD.
		/// </summary>
		/// <param name="enabled">if set to <c>true</c> [enabled].</param>
		private void ResolveOriginalDOD(bool enabled)
		{
			if(PanelOriginalDOD.Enabled!=enabled)
			{
				if(enabled)
				{
					PanelOriginalDOD.Enabled=true;
					// The date of death starts at today.
					DateOriginalDOD.Value=DateTime.Today;
					DateOriginalDOD.CustomFormat="MM/dd/yyyy";
				}
				else
				{
					DateOriginalDOD.CustomFormat="          ";
					DateOriginalDOD.Value=DateTime.Today;
					PanelOriginalDOD.Enabled=false;
				}
			}
		}

		/// <summary>
		/// Resolves the spouse.
		/// </summary>
		/// <param name="enabled">if set to <c>true</c> [enabled].</param>
		private void ResolveSpouse(bool enabled)
		{
			// This acts only on a change of state. Enabling defaults to No; disabling clears both
			// radios, and PullDataIn then skips UseSpouse because the group is disabled.
			if(GroupSpouse.Enabled!=enabled)
			{
				if(enabled)
				{
					GroupSpouse.Enabled=true;
					RadioSpouseNo.Checked=true;
					ResolveSpouseDOB(false);
				}
				else
				{
					ResolveSpouseDOB(false);
					RadioSpouseNo.Checked=false;
					RadioSpouseYes.Checked=false;
					GroupSpouse.Enabled=false;
				}
			}
		}

		/// <summary>
		/// Resolves the spouse DOB.
		/// </summary>
		/// <param name="enabled">if set to <c>true</c> [enabled].</param>
		private void ResolveSpouseDOB(bool enabled)
		{
			if(PanelSpouseDOB.Enabled!=enabled)
			{
				if(enabled)
				{
					PanelSpouseDOB.Enabled=true;
					// The spouse birthdate starts as the client's, which fails the ten-year check
					// in PullDataIn until it is changed.
					DateSpouseDOB.Value=TheAge.DOB;
					DateSpouseDOB.CustomFormat="MM/dd/yyyy";
				}
				else
				{
					DateSpouseDOB.CustomFormat="          ";
					DateSpouseDOB.Value=DateTime.Today;
					PanelSpouseDOB.Enabled=false;
				}
			}
		}

		/// <summary>
		/// Gets the type of the plan.
		/// </summary>
		/// <returns></returns>
		private string GetPlanType()
		{
			string my_result=string.Empty;

			// Returns an empty string when nothing is selected, which never matches "Roth IRA".
			if(DropPlanType.SelectedIndex!=-1)
			{
				my_result=DropPlanType.SelectedItem.ToString();
			}
			
			return my_result;
		}

		/// <summary>
		/// Sets the type of the plan.
		/// </summary>
		/// <param name="type">The type.</param>
		private void SetPlanType(string type)
		{
			// Is the plan on the list (if so select it)
			int choice=0;
			// An unmatched or empty type selects index 0, which is "IRA". A saved type that is not
			// in the list is therefore stored back as IRA.
			int list_size=DropPlanType.Items.Count;
			for(int i=0;i<list_size;i++)
			{
				if(string.Compare(type.Trim(),DropPlanType.Items[i].ToString().Trim(),true)==0)
				{
					choice=i;
					break;
				}
			}
			DropPlanType.SelectedIndex=choice;
		}

		/// <summary>
		/// This pulls and validates all inputs and then runs RMDCalc once. The result is cached
		/// until NoValue clears ValidValue.
		/// </summary>
		private bool DoValue()
		{
			// Evaluate
			if(!ValidValue)
			{
				// Computing marks the case dirty even if nothing was edited.
				QuoteDirty=true;
				// Wait screen
				Application.DoEvents();

				// Pull values
				bool pull_failed=false;
				try
				{
					// Pull data
					PullDataDescribe(false);
					PullDataPerson(false);
					PullDataIn(false);
				}
				catch(Validation e)
				{
					// A validation failure skips the calculation below, and ValidValue stays false.
					pull_failed=true;
					// The exception carries the tab and the control to show with the message.
					TabMain.SelectedTab=e.TheTab;
					e.TheControl.Focus();
					MessageBox.Show(e.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				}

				if(!pull_failed)
				{
					// Format and calculate report
					Cursor=Cursors.WaitCursor;
					if(p_mode==ProxyMode.Service)
					{
						// Both paths receive DataPerson, DataIn and DataOut under the RMDCalc
						// name. Only the transport differs.
						BaseCalcLoad.Service(this,p_setup,ServiceURL,ServiceTimeout,ServiceGate,ServiceKey,"RMDCalc",DataPerson,DataIn,DataOut,"Values");
					}
					else
					{
						BaseCalcLoad.Invoke(RPath,"RMDCalc",DataPerson,DataIn,DataOut,"Values");
					}
					// ValidValue is set only once the calculation call has returned.
					ValidValue=true;
					Cursor=Cursors.Default;
				}
			}

			return ValidValue;
		}

		/// <summary>
		/// DoValue runs first, so an invalid calculation never reaches printing. Advisor name,
		/// company and client name are required only in the New and Scratch modes.
		/// </summary>
		private bool DoOutput()
		{
			// Evaluate
			if(!ValidOutput && DoValue())
			{
				QuoteDirty=true;
				// Wait screen
				Application.DoEvents();

				// Pull output
				bool pull_failed=false;
				try
				{
					switch(Mode)
					{
						case BaseFormMode.New:
						case BaseFormMode.Scratch:
						{
							// User validation
							if(DataPerson.GetString("AgentName").Length==0)
							{
								// These checks read DataPerson as DoValue pulled it, so they see
								// the trimmed names.
								throw(new Validation("Enter the advisor name",TextAgentNameFirst));
							}
							if(DataPerson.GetString("AgentAgency").Length==0)
							{
								throw(new Validation("Enter the advisor company",TextAgentAgency));
							}
							if(DataPerson.GetString("ClientName").Length==0)
							{
								throw(new Validation("Enter the client name",TextClientNameFirst));
							}
							break;
						}
					}

					// Pull data
					PullDataOptPrint(false);
				}
				catch(Validation e)
				{
					// As in DoValue, a validation failure leaves the canvas as it was, and ValidOutput
					// stays false.
					pull_failed=true;
					TabMain.SelectedTab=e.TheTab;
					e.TheControl.Focus();
					MessageBox.Show(e.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				}

				if(!pull_failed)
				{
					// Wait cursor
					Cursor=Cursors.WaitCursor;

					// Prepare canvas
					string c_printer=DataOptPrint.GetString("Printer");
					// The canvas is cleared for the chosen printer before any page is formatted.
					TheCanvas.Reset(c_printer);

					// Format output
					if(DataOptPrint.GetInt32("PageCover")==1 || DataOptPrint.GetInt32("PageReport")==1)
					{
						if(p_mode==ProxyMode.Service)
						{
							BasePrintLoad.Service(this,p_setup,ServiceURL,ServiceTimeout,ServiceGate,ServiceKey,"RMDPrint","TIFF",DataPerson,DataIn,DataOut,DataOptPrint,TheCanvas);
						}
						else
						{
							BasePrintLoad.Invoke(RPath,"RMDPrint",DataPerson,DataIn,DataOut,DataOptPrint,TheCanvas);
						}
					}

					ValidOutput=true;
					Cursor=Cursors.Default;
				}
			}

			return ValidOutput;
		}

		/// <summary>
		/// The preview is built lazily from DoOutput, when the Preview tab is entered or a print
		/// option changes while it is visible.
		/// </summary>
		private bool DoPreview()
		{
			// Evaluate
			if(!ValidPreview && DoOutput())
			{
				// Wait screen
				Application.DoEvents();

				// Canvas dpi
				int dpi=PreviewPrint.PixelPerInch(TheCanvas.PageMaxWidth/1440m);
				TheCanvas.DrawResolution=dpi;

				// Draw form
				TheCanvas.ToPreview(PreviewPrint);

				ValidPreview=true;
			}
			return ValidPreview;
		}

		/// <summary>
		/// Removes the value.
		/// </summary>
		private void NoValue()
		{
			// Any input change clears the cached value. NoOutput and NoPreview cascade from it, so
			// the canvas and preview can never outlive the inputs they were built from.
			QuoteDirty=true;
			if(ValidValue)
			{
				ValidValue=false;
				NoOutput();
			}
		}
		
		/// <summary>
		/// Removes the output.
		/// </summary>
		private void NoOutput()
		{
			// Print-option changes enter the chain here, so the calculation is kept and only the
			// canvas is rebuilt.
			QuoteDirty=true;
			if(ValidOutput)
			{
				ValidOutput=false;
				TheCanvas.Reset(string.Empty);
				NoPreview();
			}
		}

		/// <summary>
		/// Removes the preview.
		/// </summary>
		private void NoPreview()
		{
			if(ValidPreview)
			{
				ValidPreview=false;
				PreviewPrint.Reset();
			}
		}

		#endregion

		#region Font Size

		/// <summary>
		/// Gets the size of the font.
		/// </summary>
		/// <returns></returns>
		private int GetFontSize()
		{
			return this.font_size;
		}

		/// <summary>
		/// Gets the scale factor for a font size.
		/// </summary>
		/// <param name="f_size">The font size.</param>
		/// <returns></returns>
		private float GetFontFactor(int f_size)
		{
			// FontSize.Factor turns a size index into the factor used by the sizer and the child
			// dialogs.
			return FontSize.Factor(f_size);
		}

		/// <summary>
		/// Sets the size of the font.
		/// </summary>
		/// <param name="f_size">The font size.</param>
		private void FontSizeChange(int f_size)
		{
			// The new index is applied to the menu, then the layout, then the settings file.
			this.font_size=f_size;

			// Set menu
			FontSizeMenu();

			//Resolve sizes
			ResolveSizer();

			// Save setting
			Init.TokenSet("FontSize",font_size);
		}

		/// <summary>
		/// Checks the active font size in the menu.
		/// </summary>
		private void FontSizeMenu()
		{
			int list_size=MainViewSize.MenuItems.Count;
			for(int i=0;i<list_size;i++)
			{
				// The menu index equals the font size, 0 to 4, matching the MainViewSize click
				// handlers.
				if(i==font_size)
				{
					MainViewSize.MenuItems[i].Checked=true;
				}
				else
				{
					MainViewSize.MenuItems[i].Checked=false;
				}
			}
		}

		/// <summary>
		/// Resolves the size of the sizer.
		/// </summary>
		private void ResolveSizer()
		{
			// Resolve
			float factor=GetFontFactor(GetFontSize());
			// Both sizer calls take the same factor.
			TheSizer.Update(factor);
			TheSizer.FormMin(factor);
		}

		#endregion

		#region Event handlers

		private void RMDForm_Load(object sender, System.EventArgs e)
		{
			// Sizes are resolved before the stored form settings are applied. RMDForm_Closing
			// writes them back through Init.FormSave.
			ResolveSizer();
			Init.FormLoad(this);
		}

		private void RMDForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			switch(Mode)
			{
				// Closing in New mode always saves the current inputs as the default case, muted
				// so that incomplete input is still stored.
				case BaseFormMode.New:
				{
					PullDataDescribe(true);
					PullDataPerson(true);
					PullDataIn(true);
					PullDataOptPrint(true);
					StoreSaveDefault();
					break;
				}
				case BaseFormMode.Outside:
				{
					// Closing with OK in Outside mode requires valid output. It also requires a
					// description when that page is shown; otherwise the close is cancelled.
					if(DialogResult==DialogResult.OK)
					{
						// Force a save
						if(DoOutput())
						{
							// DataDescribe comes from the DoValue run inside DoOutput, or from an
							// earlier run that no edit has invalidated since.
							if(TabMain.TabPages.Contains(PageDescription) && DataDescribe.GetString("Description").Length==0)
							{
								TabMain.SelectedTab=PageDescription;
								TextDescription.Focus();
								MessageBox.Show("Enter a description","Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
								e.Cancel=true;
							}
						}
						else
						{
							e.Cancel=true;
						}
					}
					break;
				}
				case BaseFormMode.Scratch:
				{
					// Closing in Scratch mode prompts to save unsaved changes. Cancel or a failed
					// save keeps the form open.
					if(!StoreResolve())
					{
						e.Cancel=true;
					}
					break;
				}
			}

			// Smart save
			if(!e.Cancel) Init.FormSave(this);
		}

		private void RMDForm_Activated(object sender, System.EventArgs e)
		{
			// Auto tutorial
			if(Init.Exists("AutoTutorial"))
			{
				// The token is cleared after the first activation, so the tutorial shows once for
				// each startup that set it.
				if(Init.GetBoolean("AutoTutorial")) ShowTutorial();
				Init.TokenClear("AutoTutorial");
			}
		}

		private void MainFileNew_Click(object sender, System.EventArgs e)
		{
			// Scratch
			if(StoreResolve())
			{
				// New discards the working packets and loads the default case.
				StoreReset();
				StoreNew();
			}
		}

		private void MainFileOpen_Click(object sender, System.EventArgs e)
		{
			if(StoreResolve())
			{
				// StoreLoad keeps the current case if the selection is cancelled.
				StoreLoad();
			}
		}

		private void MainFileSave_Click(object sender, System.EventArgs e)
		{
			// The case is validated and calculated first. StoreSave's result is not used here.
			if(DoValue())
			{
				StoreSave();
			}
		}

		private void MainFileSaveDefault_Click(object sender, System.EventArgs e)
		{
			// Save as default
			PullDataDescribe(true);
			PullDataPerson(true);
			PullDataIn(true);
			PullDataOptPrint(true);
			StoreSaveDefault();
		}

		private void MainFileBackup_Click(object sender, System.EventArgs e)
		{
			// Backup and Restore are handed to the store together with the current font factor.
			TheStore.Backup(this,Init,GetFontFactor(GetFontSize()));
		}

		private void MainFileRestore_Click(object sender, System.EventArgs e)
		{
			TheStore.Restore(this,Init,GetFontFactor(GetFontSize()));
		}

		private void MainFileUpdate_Click(object sender, System.EventArgs e)
		{
			if(IsBetaUpgrade)
			{
				MessageBox.Show(this,"This beta version of the software cannot use internet update.","Beta Version",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			if(AppUpdate.UpdateAsk(this,GetFontFactor(GetFontSize()),p_setup,false)==DialogResult.Yes)
			{
				// Setting DialogResult closes the form. DoForm sees Retry and runs the update
				// after ShowDialog returns.
				DialogResult=DialogResult.Retry;
			}
		}

		private void MainFileExit_Click(object sender, System.EventArgs e)
		{
			// Exit closes with Cancel. In Scratch mode, RMDForm_Closing still asks about unsaved
			// changes.
			DialogResult=DialogResult.Cancel;
		}

		private void MainViewSizeSmallest_Click(object sender, System.EventArgs e)
		{
			// Each size item passes its menu index, from 0 for Smallest to 4 for Largest.
			FontSizeChange(0);
		}

		private void MainViewSizeSmall_Click(object sender, System.EventArgs e)
		{
			FontSizeChange(1);
		}

		private void MainViewSizeMedium_Click(object sender, System.EventArgs e)
		{
			FontSizeChange(2);
		}

		private void MainViewSizeLarge_Click(object sender, System.EventArgs e)
		{
			FontSizeChange(3);
		}

		private void MainViewSizeLargest_Click(object sender, System.EventArgs e)
		{
			FontSizeChange(4);
		}

		private void MainHelpContents_Click(object sender, System.EventArgs e)
		{
			ShowHelpFile(string.Empty);
		}

		private void MainHelpTutorial_Click(object sender, System.EventArgs e)
		{
			ShowTutorial();
		}

		private void MainHelpAbout_Click(object sender, System.EventArgs e)
		{
			// About
			string credreg_code=CRecord.code;
			string credreg_on=CRecord.date_on;
			string credreg_off=CRecord.date_off;
			FormAbout f_about=new FormAbout(RName,credreg_code,credreg_on,credreg_off,UpdateNext,CompanyLink);
			f_about.Text="About "+NameProduct;
			f_about.ShowDialog(this);
		}

		private void TabMain_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Eat event as needed
			if(!IsHandleCreated) return;

			// clear wait cursor
			Application.DoEvents();

			// Only entering the Preview tab does any work. It builds whichever stages of the chain
			// are stale.
			switch(TabMain.SelectedTab.Name)
			{
				case "PagePreview":
				{
					DoPreview();
					break;
				}
			}
		}

		private void TextAgentNameFirst_TextChanged(object sender, System.EventArgs e)
		{
			// Each input handler only invalidates. The calculation runs again when preview, save
			// or OK needs it.
			NoValue();
		}
		
		private void TextAgentNameMiddle_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void TextAgentNameLast_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void TextAgentAgency_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void TextAgentAddress_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void TextAgentCity_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void DropAgentState_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void TextAgentZip_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void TextAgentPhone_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void TextAgentEMail_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void TextAgentLicense_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void TextClientNameFirst_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void TextClientNameMiddle_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void TextClientNameLast_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void TextClientAddress_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void TextClientCity_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void DropClientState_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// TheState must track the client state for PushDataPerson and the Description page.
			TheState.Changed((StateItem)DropClientState.SelectedItem);
			NoValue();
		}
		
		private void TextClientZip_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void TextClientPhone_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void TextClientEMail_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void CheckClientDOB_CheckedChanged(object sender, System.EventArgs e)
		{
			// The date and age boxes are switched before the value is invalidated.
			ResolveClientDOB(CheckClientDOB.Checked);
			NoValue();
		}

		private void DateClientDOB_ValueChanged(object sender, System.EventArgs e)
		{
			// A date change only invalidates here; TheAge follows on Leave.
			NoValue();
		}

		private void DateClientDOB_Leave(object sender, System.EventArgs e)
		{
			// Leaving the date box updates the age text only when the age actually changed.
			if(TheAge.Changed(DateClientDOB.Value))
			{
				TextClientAge.Text=TextForm.SetInteger(TheAge.AgeLast);
			}
		}

		private void TextClientAge_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}

		private void TextClientAge_Leave(object sender, System.EventArgs e)
		{
			// Leaving the age box normalizes the text to an integer before TheAge is updated.
			// Non-numeric text is normalized through TextForm.GetInt32.
			TextClientAge.Text=TextForm.SetInteger(TextForm.GetInt32(TextClientAge.Text));
			// TheAge takes the normalized age.
			TheAge.Changed(TextForm.GetInt32(TextClientAge.Text));
		}
		
		private void RadioClientSexMale_CheckedChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void RadioClientSexFemale_CheckedChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void PushNotes_Click(object sender, System.EventArgs e)
		{
			// Edit notes
			FormEditNotes note_editor=new FormEditNotes(GetFontFactor(GetFontSize()));
			// The editor shares settings and font size with this form.
			note_editor.Init.Parent=Init;
			note_editor.TextNotes.Text=client_notes;
			if(note_editor.ShowDialog(this)==DialogResult.OK)
			{
				client_notes=note_editor.TextNotes.Text;
				// Notes change only on OK, which also invalidates the cached value.
				NoValue();
			}
		}

		private void TextDescription_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}
		
		private void RadioModeOriginal_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both the unchecking and the checking radio fire this event. Only the newly checked
			// one resolves the mode, but both invalidate.
			if(RadioModeOriginal.Checked) ResolveCalcMode(0);
			NoValue();
		}
		
		private void RadioModeSpouse_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RadioModeSpouse.Checked) ResolveCalcMode(1);
			NoValue();
		}
		
		private void RadioModeNonSpouse_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RadioModeNonSpouse.Checked) ResolveCalcMode(2);
			NoValue();
		}

		private void DateOriginalDOB_ValueChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}

		private void DateOriginalDOD_ValueChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}

		private void RadioSpouseNo_CheckedChanged(object sender, System.EventArgs e)
		{
			// Checking No hides the spouse date. Checking Yes shows it, starting from the client's
			// birthdate.
			if(RadioSpouseNo.Checked) ResolveSpouseDOB(false);
			NoValue();
		}

		private void RadioSpouseYes_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RadioSpouseYes.Checked) ResolveSpouseDOB(true);
			NoValue();
		}

		private void DateSpouseDOB_ValueChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}

		private void DropPlanType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}

		private void TextPlanName_TextChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}

		private void DropCalcYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			NoValue();
		}

		private void TextAccountValue_Enter(object sender, System.EventArgs e)
		{
			// The formatted text is saved in Tag before the box is shown as a plain number. On
			// Leave the reformatted text is compared with it. This box has no TextChanged handler,
			// so that comparison is the only way an edit invalidates the results.
			TextAccountValue.Tag=TextAccountValue.Text;
			// The box then shows the bare number for editing.
			TextAccountValue.Text=TextForm.GetDecimal(TextAccountValue.Text).ToString();
		}

		private void TextAccountValue_Leave(object sender, System.EventArgs e)
		{
			// Negative entries are clamped to 0. Leaving the box with "-500" shows 0, which
			// PullDataIn then rejects because the value must be above 0.
			TextAccountValue.Text=TextForm.SetDollar(Math.Max(0,TextForm.GetDecimal(TextAccountValue.Text)),0);
			// Only a real change invalidates. Entering and leaving without editing yields the same
			// formatted text.
			if((string)TextAccountValue.Tag!=TextAccountValue.Text) NoValue();
		}

		private void CheckPrintCover_CheckedChanged(object sender, System.EventArgs e)
		{
			NoOutput();
			// The output is rebuilt at once only while the preview is on screen. Otherwise it
			// waits until the Preview tab is entered.
			if(PreviewPrint.Visible) DoPreview();
		}

		private void CheckPrintReport_CheckedChanged(object sender, System.EventArgs e)
		{
			// As with the cover option, the output is invalidated and rebuilt at once if the
			// preview is visible.
			NoOutput();
			if(PreviewPrint.Visible) DoPreview();
		}
		
		private void DropPrinter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			NoOutput();
			if(PreviewPrint.Visible) DoPreview();
		}

		private void PushPrint_Click(object sender, System.EventArgs e)
		{
			// Verify canvas
			if(TheCanvas.PageTotal==0)
			{
				MessageBox.Show("The output is empty.","Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}
			// Status() returning true means the printer cannot print, so printing is abandoned.
			if(TheCanvas.Status())
			{
				MessageBox.Show("The selected printer is offline, out of paper, or otherwise unavailable.\r\nPlease correct the problem or select a different printer.","Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}

			// Wait cursor
			Cursor=Cursors.WaitCursor;

			// Print
			TheCanvas.Print("RMD Report");

			// Restore cursor
			Cursor=Cursors.Default;
		}

		private void PushPDF_Click(object sender, System.EventArgs e)
		{
			// Verify canvas
			if(TheCanvas.PageTotal==0)
			{
				MessageBox.Show("The output is empty.","Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}

			// Create file save dialog
			SaveFileDialog file_save=new SaveFileDialog();
			// Only PDF files are offered in the save dialog.
			file_save.Filter="Adobe PDF Files (*.PDF)|*.PDF";
			// The last PDF path is remembered in the settings and offered again next time.
			file_save.FileName=Init.GetString("ExportPDF");
			// RestoreDirectory puts the working folder back after the dialog closes.
			file_save.RestoreDirectory=true;

			// Show
			if(file_save.ShowDialog(this)==DialogResult.OK)
			{
				// Save path
				Init.TokenSet("ExportPDF",file_save.FileName);

				// Wait screen
				Application.DoEvents();

				// Wait cursor
				Cursor=Cursors.WaitCursor;

				// Export
				try
				{
					// Any export error is reported with a single message, and the cursor is then
					// restored.
					TheCanvas.ExportToPDF(file_save.FileName);
				}
				catch
				{
					MessageBox.Show(this,"Cannot export to PDF (is the file being used by another process?)","Error",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}

				// Restore cursor
				Cursor=Cursors.Default;
			}
		}

		private void PreviewPrint_SizeChanged(object sender, System.EventArgs e)
		{
			// A minimized window reports a tiny preview size. Redrawing at that resolution is
			// skipped.
			if(WindowState==FormWindowState.Minimized) return;

			// Redraw as needed
			if(PreviewPrint.Visible)
			{
				int dpi=PreviewPrint.PixelPerInch(TheCanvas.PageMaxWidth/1440m);
				// Pages are redrawn only when the resolution actually changes, so small resizes at
				// the same dpi do nothing.
				if(TheCanvas.DrawResolution!=dpi)
				{
					// Update resolution
					TheCanvas.DrawResolution=dpi;

					// Draw current pages at resolution
					int list_size=TheCanvas.PageTotal;
					// Canvas pages are numbered from 1 and preview slots from 0, so slot i holds
					// page i+1.
					for(int i=0;i<list_size;i++) PreviewPrint[i]=TheCanvas.Draw(i+1);
				}
			}
			else
			{
				// Clear preview to save memory
				NoPreview();
			}
		}

		#endregion

		#region Credential form interface (credential registration)

		/// <summary>
		/// Executes and processes the credential form.
		/// </summary>
		/// <param name="the_parent">The parent.</param>
		/// <returns></returns>
		private DialogResult DoCredential(Form the_parent)
		{
			// None is returned when the Credential.Init resource cannot be read, and registration
			// is then skipped.
			DialogResult my_result=DialogResult.None;

			// Clear record
			CRecord.Clear();

			// Parse default values
			bool c_ok=false;
			// Registration settings come from the resource file, not from the user settings.
			ResLoad my_res=new ResLoad();
			InitFile c_ini=new InitFile();
			try
			{
				string c_ini_data=my_res.LoadString(RName+"|Credential.Init");
				c_ini.FileText(c_ini_data);
				c_ok=true;
			}
			catch
			{
			}

			// Create form
			if(c_ok)
			{
				// General
				string NameDatabase=c_ini.GetString(c_ini.TokenAssert("NameDatabase"));
				string NameTable=c_ini.GetString(c_ini.TokenAssert("NameTable"));

				// Local
				string NameField=c_ini.GetString("NameField");
				CRecord.Parse(NameField);
				int Trial=c_ini.GetInt32("Trial");
				bool Validate=c_ini.GetBoolean("Validate");
				string FormName=c_ini.GetString("FormName");
				string HelpMine=c_ini.GetString("Help");
				if(HelpMine.Length>0)
				{
					// A Help entry in the resource replaces the built-in activation text.
					CHelp=HelpMine;
				}
				else
				{
					CHelp="To change the information in any of the above disabled fields call:\r\n    TelnoVio, Inc.\r\n    (555) 010-0100"
						+"\r\n\r\nSelect the Help|About... menu for additional information.";
				}

				// Process
				try
				{
					// Register receives the record to fill, the trial and validate settings, the
					// user settings, the proxy, the state list and SubCredFormAction as its
					// callback.
					my_result=Credential.Register(ServiceURL,ServiceTimeout,ServiceGate,ServiceKey,UpdateBuild,
						NameDatabase,NameTable,Validate,RPath,FormName,the_parent,
						CRecord,Trial,Init,p_setup,s_list,
						new CallbackCredFormAction(SubCredFormAction));
					if(my_result==DialogResult.OK)
					{
						// Update lapse time
						try
						{
							// The lapse is taken from the credential's end date. A date that
							// cannot be parsed leaves the earlier value, initially 0.
							UpdateLapse=Convert.ToDateTime(CRecord.date_off).Ticks;
						}
						catch
						{
							// Left as-is
						}
					}
				}
				catch(Exception e)
				{
					// Any failure to register ends with Cancel. The error dialog may first
					// unregister and restart the program, or run an update.
					CredRegErr crerr=new CredRegErr(DisabledHead,DisabledBody,CRecord.code);
					switch(crerr.Message(the_parent,e.Message))
					{
						case CredRegErrFix.UnregSelf:
						{
							Credential.Unregister(ServiceGate,UpdateBuild);
							// A fresh copy is started after unregistering, so that registration
							// can run again.
							Process.Start(Application.ExecutablePath);
							break;
						}
						case CredRegErrFix.UpdateBuild:
						{
							if(DoInternetUpdate(the_parent))
							{
								UpdateLast=DateTime.Now.Ticks;
								AppUpdate.LastSet(ServiceGate,UpdateBuild,UpdateLast);
							}
							break;
						}
					}
					// Whatever fix the user chose, the caller gets Cancel.
					my_result=DialogResult.Cancel;
				}
			}

			return my_result;
		}

		/// <summary>
		/// Runs the internet update and refreshes the stored credentials.
		/// </summary>
		/// <returns></returns>
		private bool DoInternetUpdate(Form the_parent)
		{
			// Returns true only when AppUpdate.Invoke returns without throwing.
			bool my_result=false;

			// The credential guid is passed to the update service.
			string cred_guid=CRecord.guid;
			try
			{
				// The ledger markup that comes back may refresh the credential record.
				string my_ledger=AppUpdate.Invoke(the_parent,p_setup,ServiceURL,ServiceTimeout,ServiceGate,ServiceKey,UpdateBuild,RPath,cred_guid);
				try
				{
					// Ledger markup returned by the update refreshes the stored credential. Markup
					// that cannot be read is ignored, and the update still counts as done.
					if(CRecord.MarkupIn(my_ledger))
					{
						// Update the registry
						Credential.RegistryPut(ServiceGate,UpdateBuild,CRecord);
					}
				}
				catch
				{
					// No ledger data
				}
				my_result=true;
			}
			catch(Exception e)
			{
				// On failure the result stays false. Only the UnregSelf choice unregisters and
				// restarts the program.
				AppUpdateErr upderr=new AppUpdateErr(DisabledHead,DisabledBody,CRecord.code);
				AppUpdateErrFix upderr_result=upderr.Message(the_parent,e.Message);
				if(upderr_result==AppUpdateErrFix.UnregSelf)
				{
					Credential.Unregister(ServiceGate,UpdateBuild);
					Process.Start(Application.ExecutablePath);
				}
			}

			return my_result;
		}

		#endregion
	}
}
