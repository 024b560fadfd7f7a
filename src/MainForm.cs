/*
 * Runs a Windows Forms tool that opens a set of images and lets the user mark them up on four
 * tabs. Tab 0 defines rectangular regions of interest (ROIs), tab 1 counts particles by clicking
 * markers into six classes, tab 2 traces free-form outlines and measures their area, perimeter and
 * colour, and tab 3 samples colour inside fixed-size rectangles or ellipses. Mouse positions are
 * mapped back through the inverse zoom matrix, so points, paths and rectangles taken from the
 * mouse are stored in original image pixels, and the paint handler draws them through the forward
 * zoom matrix. Setting the fileNo property wraps the index, loads the image and repaints; each
 * Done button writes a text report and optionally a marked-up bitmap, clears all results and
 * advances. Colours, class names and label and shape settings come from Reg on load and go back on
 * closing, and lengths are shown in the unit whose per-pixel factor Reg.loadUnit returns.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Timers;

namespace TheCounter
{
	/// <summary>A particle counting class.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Nudge distance in image pixels for the keyboard moves and resizes on the ROI tab; it is
		/// negated for left, up and shrink.
		/// </summary>
		private const byte step=1;
		private System.Windows.Forms.MenuItem menuItemQuit;
		private System.Windows.Forms.MenuItem menuItemOpen;
		private System.Windows.Forms.MenuItem menuItemFrameColor;
		private System.Windows.Forms.ListBox listBoxROIs;
		private System.Windows.Forms.RadioButton radioButtonClass1;
		private System.Windows.Forms.RadioButton radioButtonClass3;
		private System.Windows.Forms.NumericUpDown numericUpDownShpHeight;
		private System.Windows.Forms.MenuItem menuItemTabReset;
		private System.Windows.Forms.RadioButton radioButtonEllipse;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuItem17;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.Button buttonNewROI;
		private System.Windows.Forms.RadioButton radioButtonRectangle;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.MenuItem menuItem26;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItemPrevious;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Button buttonRemoveROI;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.MenuItem menuItemReal;
		private System.Windows.Forms.MenuItem menuItemPrev;
		private System.Windows.Forms.Button buttonDone3;
		private System.Windows.Forms.Button buttonDone2;
		private System.Timers.Timer timer1;
		private System.Windows.Forms.MenuItem menuItem29;
		private System.Windows.Forms.MenuItem menuItemUnit;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.MenuItem menuItemROIColor;
		private System.Windows.Forms.MenuItem menuItem32;
		private System.Windows.Forms.MenuItem menuItem33;
		private System.Windows.Forms.MenuItem menuItem34;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ListBox listBoxMeasure;
		private System.Windows.Forms.MenuItem menuItem31;
		private System.Windows.Forms.MenuItem menuItemFit;
		private System.Windows.Forms.MenuItem menuItemLicense;
		private System.Windows.Forms.ListBox listBoxCount;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemZoomOut;
		private System.Windows.Forms.NumericUpDown numericUpDownFrameSize;
		private System.Windows.Forms.MenuItem menuItemNext;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel panelPreview;
		private System.Windows.Forms.Button buttonDone;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.ColorDialog colorDialog2;
		private System.Windows.Forms.ColorDialog colorDialog3;
		private System.Windows.Forms.ListBox listBoxColor;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.Label labelArea;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.NumericUpDown numericUpDownFrameAlpha;
		private System.Windows.Forms.MenuItem menuItemScreenShot;
		private System.Windows.Forms.MenuItem menuItem19;
		private System.Windows.Forms.MenuItem menuItemZoomIn;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.Button buttonClear2;
		private System.Windows.Forms.Button buttonClear3;
		private System.Windows.Forms.MenuItem menuItem18;
		private System.Windows.Forms.MenuItem menuItem21;
		private System.Windows.Forms.MenuItem menuItem20;
		private System.Windows.Forms.MenuItem menuItemHelp;
		private System.Windows.Forms.MenuItem menuItem22;
		private System.Windows.Forms.MenuItem menuItem24;
		private System.Windows.Forms.MenuItem menuItem27;
		private System.Windows.Forms.MenuItem menuItemNav;
		private System.Windows.Forms.MenuItem menuItem28;
		private System.Windows.Forms.MenuItem menuItem23;
		private System.Windows.Forms.MenuItem menuItem25;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.NumericUpDown numericUpDownShpWidth;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.RadioButton radioButtonClass4;
		private System.Windows.Forms.RadioButton radioButtonClass5;
		private System.Windows.Forms.RadioButton radioButtonClass6;
		private System.Windows.Forms.MenuItem menuItem30;
		private System.Windows.Forms.RadioButton radioButtonClass2;
		private System.Windows.Forms.TextBox textBoxClass3;
		private System.Windows.Forms.TextBox textBoxClass2;
		private System.Windows.Forms.TextBox textBoxClass1;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private System.Windows.Forms.TextBox textBoxClass6;
		private System.Windows.Forms.TextBox textBoxClass5;
		private System.Windows.Forms.TextBox textBoxClass4;
		private System.Windows.Forms.Label labelPerim;
		private System.Windows.Forms.Button buttonCentFit;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button buttonClear;

//internal global variables

		private string helpFile="TheCounter.chm";
		/// <summary>
		/// Current zoom factor behind the zoom property; 1.0 shows the image at its own pixel size
		/// and 2.0 doubles it.
		/// </summary>
		private float ratio=1.0f;
		/// <summary>
		/// Zoom before the latest assignment, compared with the new value so the picture box is
		/// resized only when the zoom really changed.
		/// </summary>
		private float oldR=1.0f;
		/// <summary>
		/// Rectangle given to each new ROI; every move or resize of the selected ROI copies its
		/// rectangle here, and it is loaded from and saved to Reg.
		/// </summary>
		private Rectangle defaultROI=new Rectangle();
		/// <summary>
		/// Shared by several tabs: the press point of an ROI drag on tab 0, the centre of the shape
		/// preview on tab 3, and the mouse position for the rubber-band line on tab 2, all in image
		/// pixels.
		/// </summary>
		private Point origin=new Point();
		/// <summary>
		/// Current end of the ROI drag on tab 0, reset to -1,-1 on each press and release.
		/// </summary>
		private Point last=new Point();
		/// <summary>
		/// Image being worked on; openImageFile disposes it before loading the next, and the
		/// measurements read pixels from it as a Bitmap.
		/// </summary>
		private Image baseImage;

		/// <summary>
		/// Index into openFileDialog1.FileNames of the shown image; -1 until the first selection
		/// loads, which MainFormLoad waits for.
		/// </summary>
		private int fileN=-1;
		/// <summary>
		/// Setting this index is what changes images: it records the travel direction, wraps
		/// out-of-range values to the other end, loads the file and repaints. With three files,
		/// setting 3 loads index 0 and setting -1 loads index 2. Code that must change the index
		/// without loading writes fileN directly, as loadPictures does.
		/// </summary>
		private int fileNo
		{//utilize file selection routine to return next picture
			get 
			{
				return this.fileN;
			}
			set
			{
				// wrap around the last or first picture
				// restart searching bottom-up
				if(value>this.fileN)
				{
					// The direction is judged on the raw value before wrapping, so going back from
					// index 0 is downward although it lands on the last file, and a value equal to
					// the current index also counts as downward. openImageFile scans in this
					// direction when a file fails to load.
					up=true;
				}
				else
				{
					up=false;
				}
				this.fileN=value;

				//encounter negativity
				if(this.fileN<0)
				{//wrap: continue with highest index:
					this.fileN=openFileDialog1.FileNames.GetLength(0)-1;
				}
				//encouter boundaries
				if(this.fileN>openFileDialog1.FileNames.GetLength(0)-1)
				{//wrap: continue with first index
					this.fileN=0;
				}
				//attempt to open files bottom-up on demand
				this.openImageFile();
				//update pic
				this.Refresh();
			}
		} 
		/// <summary>
		/// Scan direction for openImageFile after a failed load: true steps to higher indices,
		/// false to lower ones.
		/// </summary>
		private bool up=true;

		/// <summary>
		/// Setting the zoom clamps it and resizes the picture box; menus, wheel, fit, Center &amp;
		/// Fit and image loading all go through here. The floor is 0.01, and the ratio is then
		/// lowered in 0.01 steps until neither scaled side exceeds 10000 pixels.
		/// </summary>
		private float zoom
		{
			get 
			{
				return this.ratio;
			}
			set
			{
				this.oldR=this.ratio;

				this.ratio=value;
				if(this.ratio<0.01f)
				{//limit zoom=0.01 as lower boundary
					this.ratio=0.01f;
				}
				// For a 20000-pixel-wide image asked at 1.0, this loop runs about fifty times and
				// leaves the ratio near 0.5, so the box ends at most 10000 pixels wide.
				while(((this.baseImage.Width*this.ratio)>10000)||((this.baseImage.Height*this.ratio)>10000))
				{//limit size to 10^4 px
					this.ratio-=0.01f;
				}
				// When the ratio ends unchanged, the picture box and the scroll position are left
				// as they are.
				if(this.ratio!=this.oldR)
				{
					this.resizePictureBox();
				}
				this.allowZoom=true;
			}
		}
		private bool allowZoom=true;//zoom delta limited to one step per refresh
	
		/// <summary>
		/// True while the left button is held for an ROI drag or a shape preview; cleared on
		/// release, tab change, image load and whenever a left drag happens outside those two
		/// cases.
		/// </summary>
		private bool haveMouse=false;
		/// <summary>
		/// Marker positions for the six particle classes, one ArrayList of Points each, in image
		/// pixels; the Nth list pairs with textBoxClassN for its name and colour and
		/// radioButtonClassN for selection.
		/// </summary>
		private ArrayList class1=new ArrayList();
		private ArrayList class2=new ArrayList();
		private ArrayList class3=new ArrayList();
		private ArrayList class4=new ArrayList();
		private ArrayList class5=new ArrayList();
		private ArrayList class6=new ArrayList();
		/// <summary>
		/// Colour samples from the colour tab as sItem objects, numbered from 1 in list order.
		/// </summary>
		private ArrayList shapes=new ArrayList();
		/// <summary>
		/// Free-form outlines measured on the measure tab as mItem objects, numbered from 1 in the
		/// order added.
		/// </summary>
		private ArrayList mItems=new ArrayList();
		/// <summary>
		/// regionOfInterest objects in the same order as listBoxROIs, so the list's SelectedIndex
		/// indexes this list directly.
		/// </summary>
		private ArrayList rOIs=new ArrayList();
		/// <summary>
		/// Path under construction: the open outline on the measure tab or the single shape placed
		/// on the colour tab. measureItem and measureShape clone it and then reset it.
		/// </summary>
		private System.Drawing.Drawing2D.GraphicsPath gP=new System.Drawing.Drawing2D.GraphicsPath();
		/// <summary>
		/// False while an outline is being traced on the measure tab; the paint handler then draws
		/// a line from the path's last point to the mouse.
		/// </summary>
		private bool closed=true;
		private string physMem="";
		/// <summary>
		/// Wait window shown while measureItem or measureShape runs and closed in their finally
		/// blocks.
		/// </summary>
		private FormWait fw;
		private FormUnit fU;

//main region

		/// <summary>The main UI class
		/// </summary>
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// All painting happens in one buffered pass, which reduces flicker on the frequent
			// repaints during drags.
			this.SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
			this.UpdateStyles();
		}

		/// <summary>The main entry point for the application.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			Application.Run(new MainForm());
		}

		/// <summary>
		/// Builds and wires the controls. Settings the logic depends on: the tab pages are added in
		/// the order ROI, Count, Measure, Color, which is the SelectedIndex 0 to 3 the handlers
		/// switch on; pictureBox1 stretches its image to its own size, which resizePictureBox sets
		/// from the zoom; the timer fires every 5000 ms and is synchronised to the form so its
		/// handler runs on the UI thread; and one KeyPress handler serves both the form and the tab
		/// control.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources=new System.Resources.ResourceManager(typeof(MainForm));
			this.buttonClear=new System.Windows.Forms.Button();
			this.panel2=new System.Windows.Forms.Panel();
			this.buttonCentFit=new System.Windows.Forms.Button();
			this.labelPerim=new System.Windows.Forms.Label();
			this.textBoxClass4=new System.Windows.Forms.TextBox();
			this.textBoxClass5=new System.Windows.Forms.TextBox();
			this.textBoxClass6=new System.Windows.Forms.TextBox();
			this.menuItemAbout=new System.Windows.Forms.MenuItem();
			this.textBoxClass1=new System.Windows.Forms.TextBox();
			this.textBoxClass2=new System.Windows.Forms.TextBox();
			this.textBoxClass3=new System.Windows.Forms.TextBox();
			this.radioButtonClass2=new System.Windows.Forms.RadioButton();
			this.menuItem30=new System.Windows.Forms.MenuItem();
			this.radioButtonClass6=new System.Windows.Forms.RadioButton();
			this.radioButtonClass5=new System.Windows.Forms.RadioButton();
			this.radioButtonClass4=new System.Windows.Forms.RadioButton();
			this.menuItem8=new System.Windows.Forms.MenuItem();
			this.tabControl1=new System.Windows.Forms.TabControl();
			this.menuItem4=new System.Windows.Forms.MenuItem();
			this.menuItem5=new System.Windows.Forms.MenuItem();
			this.openFileDialog1=new System.Windows.Forms.OpenFileDialog();
			this.menuItem7=new System.Windows.Forms.MenuItem();
			this.numericUpDownShpWidth=new System.Windows.Forms.NumericUpDown();
			this.menuItem1=new System.Windows.Forms.MenuItem();
			this.menuItem2=new System.Windows.Forms.MenuItem();
			this.menuItem3=new System.Windows.Forms.MenuItem();
			this.menuItem25=new System.Windows.Forms.MenuItem();
			this.menuItem23=new System.Windows.Forms.MenuItem();
			this.menuItem28=new System.Windows.Forms.MenuItem();
			this.menuItemNav=new System.Windows.Forms.MenuItem();
			this.menuItem27=new System.Windows.Forms.MenuItem();
			this.menuItem24=new System.Windows.Forms.MenuItem();
			this.menuItem22=new System.Windows.Forms.MenuItem();
			this.menuItemHelp=new System.Windows.Forms.MenuItem();
			this.menuItem20=new System.Windows.Forms.MenuItem();
			this.menuItem21=new System.Windows.Forms.MenuItem();
			this.menuItem18=new System.Windows.Forms.MenuItem();
			this.buttonClear3=new System.Windows.Forms.Button();
			this.buttonClear2=new System.Windows.Forms.Button();
			this.menuItem9=new System.Windows.Forms.MenuItem();
			this.menuItemZoomIn=new System.Windows.Forms.MenuItem();
			this.menuItem19=new System.Windows.Forms.MenuItem();
			this.menuItemScreenShot=new System.Windows.Forms.MenuItem();
			this.numericUpDownFrameAlpha=new System.Windows.Forms.NumericUpDown();
			this.menuItem15=new System.Windows.Forms.MenuItem();
			this.panel1=new System.Windows.Forms.Panel();
			this.labelArea=new System.Windows.Forms.Label();
			this.menuItem16=new System.Windows.Forms.MenuItem();
			this.menuItem11=new System.Windows.Forms.MenuItem();
			this.menuItem10=new System.Windows.Forms.MenuItem();
			this.menuItem13=new System.Windows.Forms.MenuItem();
			this.listBoxColor=new System.Windows.Forms.ListBox();
			this.colorDialog3=new System.Windows.Forms.ColorDialog();
			this.colorDialog2=new System.Windows.Forms.ColorDialog();
			this.colorDialog1=new System.Windows.Forms.ColorDialog();
			this.buttonDone=new System.Windows.Forms.Button();
			this.panelPreview=new System.Windows.Forms.Panel();
			this.pictureBox1=new System.Windows.Forms.PictureBox();
			this.menuItemNext=new System.Windows.Forms.MenuItem();
			this.numericUpDownFrameSize=new System.Windows.Forms.NumericUpDown();
			this.menuItemZoomOut=new System.Windows.Forms.MenuItem();
			this.mainMenu1=new System.Windows.Forms.MainMenu();
			this.listBoxCount=new System.Windows.Forms.ListBox();
			this.menuItemLicense=new System.Windows.Forms.MenuItem();
			this.menuItemFit=new System.Windows.Forms.MenuItem();
			this.menuItem31=new System.Windows.Forms.MenuItem();
			this.listBoxMeasure=new System.Windows.Forms.ListBox();
			this.label4=new System.Windows.Forms.Label();
			this.menuItem34=new System.Windows.Forms.MenuItem();
			this.menuItem33=new System.Windows.Forms.MenuItem();
			this.menuItem32=new System.Windows.Forms.MenuItem();
			this.menuItemROIColor=new System.Windows.Forms.MenuItem();
			this.label1=new System.Windows.Forms.Label();
			this.label2=new System.Windows.Forms.Label();
			this.label3=new System.Windows.Forms.Label();
			this.menuItemUnit=new System.Windows.Forms.MenuItem();
			this.menuItem29=new System.Windows.Forms.MenuItem();
			this.timer1=new System.Timers.Timer();
			this.buttonDone2=new System.Windows.Forms.Button();
			this.buttonDone3=new System.Windows.Forms.Button();
			this.menuItemPrev=new System.Windows.Forms.MenuItem();
			this.menuItemReal=new System.Windows.Forms.MenuItem();
			this.tabPage4=new System.Windows.Forms.TabPage();
			this.tabPage2=new System.Windows.Forms.TabPage();
			this.tabPage3=new System.Windows.Forms.TabPage();
			this.buttonRemoveROI=new System.Windows.Forms.Button();
			this.tabPage1=new System.Windows.Forms.TabPage();
			this.menuItemPrevious=new System.Windows.Forms.MenuItem();
			this.menuItem6=new System.Windows.Forms.MenuItem();
			this.menuItem26=new System.Windows.Forms.MenuItem();
			this.groupBox1=new System.Windows.Forms.GroupBox();
			this.groupBox2=new System.Windows.Forms.GroupBox();
			this.groupBox3=new System.Windows.Forms.GroupBox();
			this.groupBox4=new System.Windows.Forms.GroupBox();
			this.groupBox5=new System.Windows.Forms.GroupBox();
			this.groupBox6=new System.Windows.Forms.GroupBox();
			this.groupBox7=new System.Windows.Forms.GroupBox();
			this.radioButtonRectangle=new System.Windows.Forms.RadioButton();
			this.buttonNewROI=new System.Windows.Forms.Button();
			this.menuItem14=new System.Windows.Forms.MenuItem();
			this.menuItem17=new System.Windows.Forms.MenuItem();
			this.menuItem12=new System.Windows.Forms.MenuItem();
			this.radioButtonEllipse=new System.Windows.Forms.RadioButton();
			this.menuItemTabReset=new System.Windows.Forms.MenuItem();
			this.numericUpDownShpHeight=new System.Windows.Forms.NumericUpDown();
			this.radioButtonClass3=new System.Windows.Forms.RadioButton();
			this.radioButtonClass1=new System.Windows.Forms.RadioButton();
			this.listBoxROIs=new System.Windows.Forms.ListBox();
			this.menuItemFrameColor=new System.Windows.Forms.MenuItem();
			this.menuItemOpen=new System.Windows.Forms.MenuItem();
			this.menuItemQuit=new System.Windows.Forms.MenuItem();
			this.panel2.SuspendLayout();
			this.tabControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownShpWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrameAlpha)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrameSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
			this.tabPage4.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownShpHeight)).BeginInit();
			this.SuspendLayout();
			// buttonClear
			this.buttonClear.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.buttonClear.Location=new System.Drawing.Point(25,307);
			this.buttonClear.Name="buttonClear";
			this.buttonClear.Size=new System.Drawing.Size(136,22);
			this.buttonClear.TabIndex=6;
			this.buttonClear.Text="Clear";
			this.buttonClear.Click+=new System.EventHandler(this.ButtonClearClick);
			// panel2
			this.panel2.AutoScroll=true;
			this.panel2.BackColor=System.Drawing.SystemColors.Control;
			this.panel2.BorderStyle=System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel2.Controls.Add(this.pictureBox1);
			this.panel2.Dock=System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location=new System.Drawing.Point(200,0);
			this.panel2.Name="panel2";
			this.panel2.Size=new System.Drawing.Size(288,688);
			this.panel2.TabIndex=1;
			this.panel2.MouseMove+=new System.Windows.Forms.MouseEventHandler(this.Panel2MouseMove);
			// buttonCentFit
			this.buttonCentFit.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.buttonCentFit.Location=new System.Drawing.Point(17,271);
			this.buttonCentFit.Name="buttonCentFit";
			this.buttonCentFit.Size=new System.Drawing.Size(152,22);
			this.buttonCentFit.TabIndex=4;
			this.buttonCentFit.Text="Center && Fit";
			this.buttonCentFit.Click+=new System.EventHandler(this.ButtonCentFitClick);
			// labelPerim
			this.labelPerim.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.labelPerim.Location=new System.Drawing.Point(16,104);
			this.labelPerim.Name="labelPerim";
			this.labelPerim.Size=new System.Drawing.Size(152,15);
			this.labelPerim.TabIndex=7;
			this.labelPerim.Text="perimeter: 0 Pixels";
			// textBoxClass4
			this.textBoxClass4.BackColor=System.Drawing.SystemColors.Control;
			this.textBoxClass4.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxClass4.Location=new System.Drawing.Point(24,116);
			this.textBoxClass4.Name="textBoxClass4";
			this.textBoxClass4.Size=new System.Drawing.Size(124,20);
			this.textBoxClass4.TabIndex=8;
			this.textBoxClass4.Text="Class4";
			this.textBoxClass4.DoubleClick+=new System.EventHandler(this.TextBoxClass4DoubleClick);
			// textBoxClass5
			this.textBoxClass5.BackColor=System.Drawing.SystemColors.Control;
			this.textBoxClass5.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxClass5.Location=new System.Drawing.Point(24,149);
			this.textBoxClass5.Name="textBoxClass5";
			this.textBoxClass5.Size=new System.Drawing.Size(124,20);
			this.textBoxClass5.TabIndex=9;
			this.textBoxClass5.Text="Class5";
			this.textBoxClass5.DoubleClick+=new System.EventHandler(this.TextBoxClass5DoubleClick);
			// textBoxClass6
			this.textBoxClass6.BackColor=System.Drawing.SystemColors.Control;
			this.textBoxClass6.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxClass6.Location=new System.Drawing.Point(24,181);
			this.textBoxClass6.Name="textBoxClass6";
			this.textBoxClass6.Size=new System.Drawing.Size(124,20);
			this.textBoxClass6.TabIndex=10;
			this.textBoxClass6.Text="Class6";
			this.textBoxClass6.DoubleClick+=new System.EventHandler(this.TextBoxClass6DoubleClick);
			// menuItemAbout
			this.menuItemAbout.Index=2;
			this.menuItemAbout.Shortcut=System.Windows.Forms.Shortcut.CtrlA;
			this.menuItemAbout.Text="&About...";
			this.menuItemAbout.Click+=new System.EventHandler(this.MenuItemAboutClick);
			// textBoxClass1
			this.textBoxClass1.BackColor=System.Drawing.SystemColors.Control;
			this.textBoxClass1.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxClass1.Location=new System.Drawing.Point(24,19);
			this.textBoxClass1.Name="textBoxClass1";
			this.textBoxClass1.Size=new System.Drawing.Size(124,20);
			this.textBoxClass1.TabIndex=1;
			this.textBoxClass1.Text="Class1";
			this.textBoxClass1.DoubleClick+=new System.EventHandler(this.TextBoxClass1DoubleClick);
			// textBoxClass2
			this.textBoxClass2.BackColor=System.Drawing.SystemColors.Control;
			this.textBoxClass2.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxClass2.Location=new System.Drawing.Point(24,51);
			this.textBoxClass2.Name="textBoxClass2";
			this.textBoxClass2.Size=new System.Drawing.Size(124,20);
			this.textBoxClass2.TabIndex=6;
			this.textBoxClass2.Text="Class2";
			this.textBoxClass2.DoubleClick+=new System.EventHandler(this.TextBoxClass2DoubleClick);
			// textBoxClass3
			this.textBoxClass3.BackColor=System.Drawing.SystemColors.Control;
			this.textBoxClass3.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxClass3.Location=new System.Drawing.Point(24,84);
			this.textBoxClass3.Name="textBoxClass3";
			this.textBoxClass3.Size=new System.Drawing.Size(124,20);
			this.textBoxClass3.TabIndex=7;
			this.textBoxClass3.Text="Class3";
			this.textBoxClass3.DoubleClick+=new System.EventHandler(this.TextBoxClass3DoubleClick);
			// radioButtonClass2
			this.radioButtonClass2.BackColor=System.Drawing.SystemColors.Control;
			this.radioButtonClass2.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.radioButtonClass2.ForeColor=System.Drawing.SystemColors.ControlText;
			this.radioButtonClass2.Location=new System.Drawing.Point(6,51);
			this.radioButtonClass2.Name="radioButtonClass2";
			this.radioButtonClass2.Size=new System.Drawing.Size(14,22);
			this.radioButtonClass2.TabIndex=1;
			// menuItem30
			this.menuItem30.Index=6;
			this.menuItem30.Text="-";
			// radioButtonClass6
			this.radioButtonClass6.BackColor=System.Drawing.SystemColors.Control;
			this.radioButtonClass6.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.radioButtonClass6.Location=new System.Drawing.Point(6,181);
			this.radioButtonClass6.Name="radioButtonClass6";
			this.radioButtonClass6.Size=new System.Drawing.Size(14,22);
			this.radioButtonClass6.TabIndex=5;
			// radioButtonClass5
			this.radioButtonClass5.BackColor=System.Drawing.SystemColors.Control;
			this.radioButtonClass5.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.radioButtonClass5.Location=new System.Drawing.Point(6,149);
			this.radioButtonClass5.Name="radioButtonClass5";
			this.radioButtonClass5.Size=new System.Drawing.Size(14,22);
			this.radioButtonClass5.TabIndex=4;
			// radioButtonClass4
			this.radioButtonClass4.BackColor=System.Drawing.SystemColors.Control;
			this.radioButtonClass4.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.radioButtonClass4.Location=new System.Drawing.Point(6,116);
			this.radioButtonClass4.Name="radioButtonClass4";
			this.radioButtonClass4.Size=new System.Drawing.Size(14,22);
			this.radioButtonClass4.TabIndex=3;
			// menuItem8
			this.menuItem8.Index=-1;
			this.menuItem8.Text="&Set Unit";
			// tabControl1
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Dock=System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Font=new System.Drawing.Font("Microsoft Sans Serif",8.25F,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
			this.tabControl1.ImeMode=System.Windows.Forms.ImeMode.On;
			this.tabControl1.Location=new System.Drawing.Point(0,0);
			this.tabControl1.Name="tabControl1";
			this.tabControl1.RightToLeft=System.Windows.Forms.RightToLeft.No;
			this.tabControl1.SelectedIndex=0;
			this.tabControl1.ShowToolTips=true;
			this.tabControl1.Size=new System.Drawing.Size(196,684);
			this.tabControl1.TabIndex=0;
			this.tabControl1.KeyPress+=new System.Windows.Forms.KeyPressEventHandler(this.MainFormKeyPress);
			this.tabControl1.SelectedIndexChanged+=new System.EventHandler(this.TabControl1SelectedIndexChanged);
			// menuItem4
			this.menuItem4.Index=3;
			this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemLicense,
				this.menuItemHelp,
				this.menuItemAbout});
			this.menuItem4.Text="&Help";
			// menuItem5
			this.menuItem5.Index=1;
			this.menuItem5.Text="-";
			// openFileDialog1
			this.openFileDialog1.Filter="IMAGES|*.BMP;*.JPG;*.JPEG;*.GIF;*.PNG;*.TIF;*.TIFF;*.WMF;*.EMF;*.EXIF;*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.tif;*.tiff;*.wmf;*.emf;*.exif|all files (*.*)|*.*";
			this.openFileDialog1.Multiselect=true;
			this.openFileDialog1.Title="Open Image...";
			// menuItem7
			this.menuItem7.Index=-1;
			this.menuItem7.Text="&Set Unit";
			// numericUpDownShpWidth
			this.numericUpDownShpWidth.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.numericUpDownShpWidth.Location=new System.Drawing.Point(15,36);
			this.numericUpDownShpWidth.Maximum=new decimal(new int[] {99999,0,0,0});
			this.numericUpDownShpWidth.Minimum=new decimal(new int[] {2,0,0,0});
			this.numericUpDownShpWidth.Name="numericUpDownShpWidth";
			this.numericUpDownShpWidth.Size=new System.Drawing.Size(80,20);
			this.numericUpDownShpWidth.TabIndex=2;
			this.numericUpDownShpWidth.Value=new decimal(new int[] {2,0,0,0});
			this.numericUpDownShpWidth.ValueChanged+=new System.EventHandler(this.ShapeChanged);
			// menuItem1
			this.menuItem1.Index=0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemOpen,
				this.menuItem3,
				this.menuItemQuit});
			this.menuItem1.Text="&File";
			// menuItem2
			this.menuItem2.Index=1;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemROIColor,
				this.menuItem5,
				this.menuItemZoomIn,
				this.menuItemZoomOut,
				this.menuItemReal,
				this.menuItemFit,
				this.menuItem30,
				this.menuItemUnit,
				this.menuItem32,
				this.menuItemScreenShot,
				this.menuItem33,
				this.menuItemFrameColor,
				this.menuItem34,
				this.menuItemTabReset});
			this.menuItem2.Text="&Settings";
			// menuItem3
			this.menuItem3.Index=1;
			this.menuItem3.Text="-";
			// menuItem25
			this.menuItem25.Index=-1;
			this.menuItem25.Text="&Set Unit";
			// menuItem23
			this.menuItem23.Index=-1;
			this.menuItem23.Text="&Set Unit";
			// menuItem28
			this.menuItem28.Index=-1;
			this.menuItem28.Text="&Set Unit";
			// menuItemNav
			this.menuItemNav.Index=2;
			this.menuItemNav.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemPrevious,
				this.menuItemNext});
			this.menuItemNav.Text="&Images";
			// menuItem27
			this.menuItem27.Index=-1;
			this.menuItem27.Text="&Set Unit";
			// menuItem24
			this.menuItem24.Index=-1;
			this.menuItem24.Text="&Set Unit";
			// menuItem22
			this.menuItem22.Index=-1;
			this.menuItem22.Text="&Set Unit";
			// menuItemHelp
			this.menuItemHelp.Index=1;
			this.menuItemHelp.Shortcut=System.Windows.Forms.Shortcut.F1;
			this.menuItemHelp.Text="&Help";
			this.menuItemHelp.Click+=new System.EventHandler(this.MenuItemHelpClick);
			// menuItem20
			this.menuItem20.Index=-1;
			this.menuItem20.Text="&Set Unit";
			// menuItem21
			this.menuItem21.Index=-1;
			this.menuItem21.Text="&Set Unit";
			// menuItem18
			this.menuItem18.Index=-1;
			this.menuItem18.Text="&Set Unit";
			// buttonClear3
			this.buttonClear3.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.buttonClear3.Location=new System.Drawing.Point(27,253);
			this.buttonClear3.Name="buttonClear3";
			this.buttonClear3.Size=new System.Drawing.Size(136,22);
			this.buttonClear3.TabIndex=2;
			this.buttonClear3.Text="Clear";
			this.buttonClear3.Click+=new System.EventHandler(this.ButtonClear3Click);
			// buttonClear2
			this.buttonClear2.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.buttonClear2.Location=new System.Drawing.Point(25,7);
			this.buttonClear2.Name="buttonClear2";
			this.buttonClear2.Size=new System.Drawing.Size(136,22);
			this.buttonClear2.TabIndex=4;
			this.buttonClear2.Text="Clear";
			this.buttonClear2.Click+=new System.EventHandler(this.ButtonClear2Click);
			// menuItem9
			this.menuItem9.Index=-1;
			this.menuItem9.Text="&Set Unit";
			// menuItemZoomIn
			this.menuItemZoomIn.Index=2;
			this.menuItemZoomIn.Shortcut=System.Windows.Forms.Shortcut.CtrlQ;
			this.menuItemZoomIn.Text="Zoom &in";
			this.menuItemZoomIn.Click+=new System.EventHandler(this.MenuItemZoomInClick);
			// menuItem19
			this.menuItem19.Index=-1;
			this.menuItem19.Text="&Set Unit";
			// menuItemScreenShot
			this.menuItemScreenShot.Index=9;
			this.menuItemScreenShot.RadioCheck=true;
			this.menuItemScreenShot.Text="&Take Screenshots";
			this.menuItemScreenShot.Click+=new System.EventHandler(this.MenuItemScreenShotClick);
			// numericUpDownFrameAlpha
			this.numericUpDownFrameAlpha.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.numericUpDownFrameAlpha.Location=new System.Drawing.Point(90,48);
			this.numericUpDownFrameAlpha.Maximum=new decimal(new int[] {255,0,0,0});
			this.numericUpDownFrameAlpha.Name="numericUpDownFrameAlpha";
			this.numericUpDownFrameAlpha.Size=new System.Drawing.Size(58,20);
			this.numericUpDownFrameAlpha.TabIndex=3;
			this.numericUpDownFrameAlpha.Value=new decimal(new int[] {127,0,0,0});
			this.numericUpDownFrameAlpha.ValueChanged+=new System.EventHandler(this.NumericUpDownFrameAlphaValueChanged);
			// menuItem15
			this.menuItem15.Index=-1;
			this.menuItem15.Text="&Set Unit";
			// panel1
			this.panel1.BorderStyle=System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.tabControl1);
			this.panel1.Dock=System.Windows.Forms.DockStyle.Left;
			this.panel1.Location=new System.Drawing.Point(0,0);
			this.panel1.Name="panel1";
			this.panel1.Size=new System.Drawing.Size(200,688);
			this.panel1.TabIndex=0;
			// labelArea
			this.labelArea.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.labelArea.Location=new System.Drawing.Point(16,89);
			this.labelArea.Name="labelArea";
			this.labelArea.Size=new System.Drawing.Size(152,15);
			this.labelArea.TabIndex=6;
			this.labelArea.Text="area: 0 Pixels";
			// menuItem16
			this.menuItem16.Index=-1;
			this.menuItem16.Text="&Set Unit";
			// menuItem11
			this.menuItem11.Index=-1;
			this.menuItem11.Text="&Set Unit";
			// menuItem10
			this.menuItem10.Index=-1;
			this.menuItem10.Text="&Set Unit";
			// menuItem13
			this.menuItem13.Index=-1;
			this.menuItem13.Text="&Set Unit";
			// listBoxColor
			this.listBoxColor.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.listBoxColor.Dock=System.Windows.Forms.DockStyle.Fill;
			this.listBoxColor.Location=new System.Drawing.Point(3,16);
			this.listBoxColor.Name="listBoxColor";
			this.listBoxColor.Size=new System.Drawing.Size(180,256);
			this.listBoxColor.TabIndex=0;
			// buttonDone
			this.buttonDone.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.buttonDone.Location=new System.Drawing.Point(25,337);
			this.buttonDone.Name="buttonDone";
			this.buttonDone.Size=new System.Drawing.Size(136,22);
			this.buttonDone.TabIndex=1;
			this.buttonDone.Text="Done";
			this.buttonDone.Click+=new System.EventHandler(this.ButtonDoneClick);
			// panelPreview
			this.panelPreview.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelPreview.Location=new System.Drawing.Point(40,128);
			this.panelPreview.Name="panelPreview";
			this.panelPreview.Size=new System.Drawing.Size(100,93);
			this.panelPreview.TabIndex=8;
			this.panelPreview.Paint+=new System.Windows.Forms.PaintEventHandler(this.PanelPreviewPaint);
			// pictureBox1
			this.pictureBox1.Cursor=System.Windows.Forms.Cursors.Cross;
			this.pictureBox1.Location=new System.Drawing.Point(0,0);
			this.pictureBox1.Name="pictureBox1";
			this.pictureBox1.Size=new System.Drawing.Size(292,588);
			this.pictureBox1.SizeMode=System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex=0;
			this.pictureBox1.TabStop=false;
			this.pictureBox1.Paint+=new System.Windows.Forms.PaintEventHandler(this.PictureBox1Paint);
			this.pictureBox1.MouseUp+=new System.Windows.Forms.MouseEventHandler(this.PictureBox1MouseUp);
			this.pictureBox1.MouseMove+=new System.Windows.Forms.MouseEventHandler(this.PictureBox1MouseMove);
			this.pictureBox1.MouseDown+=new System.Windows.Forms.MouseEventHandler(this.PictureBox1MouseDown);
			// menuItemNext
			this.menuItemNext.Index=1;
			this.menuItemNext.Shortcut=System.Windows.Forms.Shortcut.CtrlD;
			this.menuItemNext.Text="&Next Image";
			this.menuItemNext.Click+=new System.EventHandler(this.MenuItemNextClick);
			// numericUpDownFrameSize
			this.numericUpDownFrameSize.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.numericUpDownFrameSize.Location=new System.Drawing.Point(90,20);
			this.numericUpDownFrameSize.Name="numericUpDownFrameSize";
			this.numericUpDownFrameSize.Size=new System.Drawing.Size(58,20);
			this.numericUpDownFrameSize.TabIndex=0;
			this.numericUpDownFrameSize.Value=new decimal(new int[] {8,0,0,0});
			this.numericUpDownFrameSize.ValueChanged+=new System.EventHandler(this.NumericUpDownFrameSizeValueChanged);
			// menuItemZoomOut
			this.menuItemZoomOut.Index=3;
			this.menuItemZoomOut.Shortcut=System.Windows.Forms.Shortcut.CtrlW;
			this.menuItemZoomOut.Text="Zoom &out";
			this.menuItemZoomOut.Click+=new System.EventHandler(this.MenuItemZoomOutClick);
			// mainMenu1
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItem1,
				this.menuItem2,
				this.menuItemNav,
				this.menuItem4});
			// listBoxCount
			this.listBoxCount.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.listBoxCount.Dock=System.Windows.Forms.DockStyle.Fill;
			this.listBoxCount.Location=new System.Drawing.Point(3,16);
			this.listBoxCount.Name="listBoxCount";
			this.listBoxCount.Size=new System.Drawing.Size(168,223);
			this.listBoxCount.TabIndex=4;
			// menuItemLicense
			this.menuItemLicense.Index=0;
			this.menuItemLicense.Shortcut=System.Windows.Forms.Shortcut.CtrlL;
			this.menuItemLicense.Text="&License";
			this.menuItemLicense.Click+=new System.EventHandler(this.MenuItemLicenseClick);
			// menuItemFit
			this.menuItemFit.Index=5;
			this.menuItemFit.Shortcut=System.Windows.Forms.Shortcut.CtrlE;
			this.menuItemFit.Text="&Fit to viewport";
			this.menuItemFit.Click+=new System.EventHandler(this.MenuItemFitClick);
			// menuItem31
			this.menuItem31.Index=-1;
			this.menuItem31.Text="";
			// listBoxMeasure
			this.listBoxMeasure.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.listBoxMeasure.Dock=System.Windows.Forms.DockStyle.Fill;
			this.listBoxMeasure.Font=new System.Drawing.Font("Microsoft Sans Serif",8.25F,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
			this.listBoxMeasure.Location=new System.Drawing.Point(3,16);
			this.listBoxMeasure.Name="listBoxMeasure";
			this.listBoxMeasure.Size=new System.Drawing.Size(158,512);
			this.listBoxMeasure.TabIndex=0;
			// label4
			this.label4.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.label4.Location=new System.Drawing.Point(101,65);
			this.label4.Name="label4";
			this.label4.Size=new System.Drawing.Size(80,15);
			this.label4.TabIndex=5;
			this.label4.Text="height (pixels)";
			// menuItem34
			this.menuItem34.Index=12;
			this.menuItem34.Text="-";
			// menuItem33
			this.menuItem33.Index=10;
			this.menuItem33.Text="-";
			// menuItem32
			this.menuItem32.Index=8;
			this.menuItem32.Text="-";
			// menuItemROIColor
			this.menuItemROIColor.Index=0;
			this.menuItemROIColor.Text="&ROI color";
			this.menuItemROIColor.Click+=new System.EventHandler(this.MenuItemROIColorClick);
			// label1
			this.label1.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.label1.Location=new System.Drawing.Point(8,22);
			this.label1.Name="label1";
			this.label1.Size=new System.Drawing.Size(72,15);
			this.label1.TabIndex=1;
			this.label1.Text="label size";
			// label2
			this.label2.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.label2.Location=new System.Drawing.Point(8,47);
			this.label2.Name="label2";
			this.label2.Size=new System.Drawing.Size(69,15);
			this.label2.TabIndex=2;
			this.label2.Text="alpha";
			// label3
			this.label3.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.label3.Location=new System.Drawing.Point(101,39);
			this.label3.Name="label3";
			this.label3.Size=new System.Drawing.Size(72,15);
			this.label3.TabIndex=4;
			this.label3.Text="width (pixels)";
			// menuItemUnit
			this.menuItemUnit.Index=7;
			this.menuItemUnit.Text="&Set unit";
			this.menuItemUnit.Click+=new System.EventHandler(this.MenuItemUnitClick);
			// menuItem29
			this.menuItem29.Index=-1;
			this.menuItem29.Text="&Set Unit";
			// timer1
			this.timer1.Interval=5000;
			this.timer1.SynchronizingObject=this;
			this.timer1.Elapsed+=new System.Timers.ElapsedEventHandler(this.Timer1Elapsed);
			// buttonDone2
			this.buttonDone2.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.buttonDone2.Location=new System.Drawing.Point(25,45);
			this.buttonDone2.Name="buttonDone2";
			this.buttonDone2.Size=new System.Drawing.Size(136,22);
			this.buttonDone2.TabIndex=3;
			this.buttonDone2.Text="Done";
			this.buttonDone2.Click+=new System.EventHandler(this.ButtonDone2Click);
			// buttonDone3
			this.buttonDone3.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.buttonDone3.Location=new System.Drawing.Point(27,288);
			this.buttonDone3.Name="buttonDone3";
			this.buttonDone3.Size=new System.Drawing.Size(136,22);
			this.buttonDone3.TabIndex=3;
			this.buttonDone3.Text="Done";
			this.buttonDone3.Click+=new System.EventHandler(this.ButtonDone3Click);
			// menuItemPrev
			this.menuItemPrev.Index=-1;
			this.menuItemPrev.Text="";
			// menuItemReal
			this.menuItemReal.Index=4;
			this.menuItemReal.Shortcut=System.Windows.Forms.Shortcut.CtrlR;
			this.menuItemReal.Text="R&eal size";
			this.menuItemReal.Click+=new System.EventHandler(this.MenuItemRealClick);
			// tabPage4
			this.tabPage4.Controls.Add(this.buttonDone3);
			this.tabPage4.Controls.Add(this.buttonClear3);
			this.tabPage4.Controls.Add(this.groupBox7);
			this.tabPage4.Controls.Add(this.groupBox6);
			this.tabPage4.Location=new System.Drawing.Point(4,22);
			this.tabPage4.Name="tabPage4";
			this.tabPage4.Size=new System.Drawing.Size(188,658);
			this.tabPage4.TabIndex=3;
			this.tabPage4.Text="Color";
			// tabPage2
			this.tabPage2.Controls.Add(this.groupBox3);
			this.tabPage2.Controls.Add(this.buttonClear);
			this.tabPage2.Controls.Add(this.groupBox2);
			this.tabPage2.Controls.Add(this.buttonDone);
			this.tabPage2.Controls.Add(this.groupBox1);
			this.tabPage2.Location=new System.Drawing.Point(4,22);
			this.tabPage2.Name="tabPage2";
			this.tabPage2.Size=new System.Drawing.Size(188,658);
			this.tabPage2.TabIndex=1;
			this.tabPage2.Text="Count";
			this.tabPage2.ToolTipText="count Particles";
			// tabPage3
			this.tabPage3.Controls.Add(this.groupBox4);
			this.tabPage3.Controls.Add(this.buttonClear2);
			this.tabPage3.Controls.Add(this.buttonDone2);
			this.tabPage3.Location=new System.Drawing.Point(4,22);
			this.tabPage3.Name="tabPage3";
			this.tabPage3.Size=new System.Drawing.Size(188,658);
			this.tabPage3.TabIndex=2;
			this.tabPage3.Text="Measure";
			this.tabPage3.ToolTipText="measure Items";
			// buttonRemoveROI
			this.buttonRemoveROI.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.buttonRemoveROI.Location=new System.Drawing.Point(17,238);
			this.buttonRemoveROI.Name="buttonRemoveROI";
			this.buttonRemoveROI.Size=new System.Drawing.Size(152,22);
			this.buttonRemoveROI.TabIndex=2;
			this.buttonRemoveROI.Text="Remove ROI";
			this.buttonRemoveROI.Click+=new System.EventHandler(this.ButtonRemoveROIClick);
			// tabPage1
			this.tabPage1.Controls.Add(this.buttonCentFit);
			this.tabPage1.Controls.Add(this.groupBox5);
			this.tabPage1.Controls.Add(this.buttonRemoveROI);
			this.tabPage1.Controls.Add(this.buttonNewROI);
			this.tabPage1.Location=new System.Drawing.Point(4,22);
			this.tabPage1.Name="tabPage1";
			this.tabPage1.Size=new System.Drawing.Size(188,658);
			this.tabPage1.TabIndex=0;
			this.tabPage1.Text="ROI";
			this.tabPage1.ToolTipText="define Regions of interest";
			// menuItemPrevious
			this.menuItemPrevious.Index=0;
			this.menuItemPrevious.Shortcut=System.Windows.Forms.Shortcut.CtrlS;
			this.menuItemPrevious.Text="&Previous image";
			this.menuItemPrevious.Click+=new System.EventHandler(this.MenuItemPreviousClick);
			// menuItem6
			this.menuItem6.Index=-1;
			this.menuItem6.Text="&Set Unit";
			// menuItem26
			this.menuItem26.Index=-1;
			this.menuItem26.Text="&Set Unit";
			// groupBox1
			this.groupBox1.Controls.Add(this.textBoxClass6);
			this.groupBox1.Controls.Add(this.textBoxClass5);
			this.groupBox1.Controls.Add(this.textBoxClass4);
			this.groupBox1.Controls.Add(this.textBoxClass3);
			this.groupBox1.Controls.Add(this.textBoxClass2);
			this.groupBox1.Controls.Add(this.radioButtonClass6);
			this.groupBox1.Controls.Add(this.radioButtonClass5);
			this.groupBox1.Controls.Add(this.radioButtonClass4);
			this.groupBox1.Controls.Add(this.radioButtonClass3);
			this.groupBox1.Controls.Add(this.radioButtonClass2);
			this.groupBox1.Controls.Add(this.radioButtonClass1);
			this.groupBox1.Controls.Add(this.textBoxClass1);
			this.groupBox1.Location=new System.Drawing.Point(16,6);
			this.groupBox1.Name="groupBox1";
			this.groupBox1.Size=new System.Drawing.Size(156,209);
			this.groupBox1.TabIndex=0;
			this.groupBox1.TabStop=false;
			this.groupBox1.Text="particle classes";
			// groupBox2
			this.groupBox2.Controls.Add(this.numericUpDownFrameAlpha);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.numericUpDownFrameSize);
			this.groupBox2.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.groupBox2.Location=new System.Drawing.Point(17,221);
			this.groupBox2.Name="groupBox2";
			this.groupBox2.Size=new System.Drawing.Size(155,71);
			this.groupBox2.TabIndex=3;
			this.groupBox2.TabStop=false;
			this.groupBox2.Text="label properties";
			// groupBox3
			this.groupBox3.BackColor=System.Drawing.SystemColors.Control;
			this.groupBox3.Controls.Add(this.listBoxCount);
			this.groupBox3.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.groupBox3.ForeColor=System.Drawing.SystemColors.ControlText;
			this.groupBox3.Location=new System.Drawing.Point(7,368);
			this.groupBox3.Name="groupBox3";
			this.groupBox3.Size=new System.Drawing.Size(174,242);
			this.groupBox3.TabIndex=7;
			this.groupBox3.TabStop=false;
			this.groupBox3.Text="results";
			// groupBox4
			this.groupBox4.Controls.Add(this.listBoxMeasure);
			this.groupBox4.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.groupBox4.Location=new System.Drawing.Point(13,81);
			this.groupBox4.Name="groupBox4";
			this.groupBox4.Size=new System.Drawing.Size(164,531);
			this.groupBox4.TabIndex=5;
			this.groupBox4.TabStop=false;
			this.groupBox4.Text="results";
			// groupBox5
			this.groupBox5.Controls.Add(this.listBoxROIs);
			this.groupBox5.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.groupBox5.Location=new System.Drawing.Point(5,7);
			this.groupBox5.Name="groupBox5";
			this.groupBox5.Size=new System.Drawing.Size(178,179);
			this.groupBox5.TabIndex=3;
			this.groupBox5.TabStop=false;
			this.groupBox5.Text="Regions of interest";
			// groupBox6
			this.groupBox6.Controls.Add(this.panelPreview);
			this.groupBox6.Controls.Add(this.labelPerim);
			this.groupBox6.Controls.Add(this.labelArea);
			this.groupBox6.Controls.Add(this.label4);
			this.groupBox6.Controls.Add(this.label3);
			this.groupBox6.Controls.Add(this.numericUpDownShpHeight);
			this.groupBox6.Controls.Add(this.numericUpDownShpWidth);
			this.groupBox6.Controls.Add(this.radioButtonRectangle);
			this.groupBox6.Controls.Add(this.radioButtonEllipse);
			this.groupBox6.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.groupBox6.Location=new System.Drawing.Point(2,0);
			this.groupBox6.Name="groupBox6";
			this.groupBox6.Size=new System.Drawing.Size(184,230);
			this.groupBox6.TabIndex=0;
			this.groupBox6.TabStop=false;
			this.groupBox6.Text="shapes";
			// groupBox7
			this.groupBox7.Controls.Add(this.listBoxColor);
			this.groupBox7.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.groupBox7.Location=new System.Drawing.Point(1,340);
			this.groupBox7.Name="groupBox7";
			this.groupBox7.Size=new System.Drawing.Size(186,275);
			this.groupBox7.TabIndex=1;
			this.groupBox7.TabStop=false;
			this.groupBox7.Text="results";
			// radioButtonRectangle
			this.radioButtonRectangle.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.radioButtonRectangle.Location=new System.Drawing.Point(104,14);
			this.radioButtonRectangle.Name="radioButtonRectangle";
			this.radioButtonRectangle.Size=new System.Drawing.Size(72,22);
			this.radioButtonRectangle.TabIndex=1;
			this.radioButtonRectangle.Text="rectangle";
			this.radioButtonRectangle.CheckedChanged+=new System.EventHandler(this.ShapeChanged);
			// buttonNewROI
			this.buttonNewROI.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.buttonNewROI.Location=new System.Drawing.Point(17,204);
			this.buttonNewROI.Name="buttonNewROI";
			this.buttonNewROI.Size=new System.Drawing.Size(152,22);
			this.buttonNewROI.TabIndex=1;
			this.buttonNewROI.Text="New ROI";
			this.buttonNewROI.Click+=new System.EventHandler(this.ButtonNewROIClick);
			// menuItem14
			this.menuItem14.Index=-1;
			this.menuItem14.Text="&Set Unit";
			// menuItem17
			this.menuItem17.Index=-1;
			this.menuItem17.Text="&Set Unit";
			// menuItem12
			this.menuItem12.Index=-1;
			this.menuItem12.Text="&Set Unit";
			// radioButtonEllipse
			this.radioButtonEllipse.Checked=true;
			this.radioButtonEllipse.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.radioButtonEllipse.Location=new System.Drawing.Point(8,14);
			this.radioButtonEllipse.Name="radioButtonEllipse";
			this.radioButtonEllipse.Size=new System.Drawing.Size(72,22);
			this.radioButtonEllipse.TabIndex=0;
			this.radioButtonEllipse.TabStop=true;
			this.radioButtonEllipse.Text="ellipse";
			this.radioButtonEllipse.CheckedChanged+=new System.EventHandler(this.ShapeChanged);
			// menuItemTabReset
			this.menuItemTabReset.Checked=true;
			this.menuItemTabReset.Index=13;
			this.menuItemTabReset.RadioCheck=true;
			this.menuItemTabReset.Text="Reset Ta&b Position on load";
			this.menuItemTabReset.Click+=new System.EventHandler(this.MenuItemTabResetClick);
			// numericUpDownShpHeight
			this.numericUpDownShpHeight.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.numericUpDownShpHeight.Location=new System.Drawing.Point(15,63);
			this.numericUpDownShpHeight.Maximum=new decimal(new int[] {99999,0,0,0});
			this.numericUpDownShpHeight.Minimum=new decimal(new int[] {2,0,0,0});
			this.numericUpDownShpHeight.Name="numericUpDownShpHeight";
			this.numericUpDownShpHeight.Size=new System.Drawing.Size(80,20);
			this.numericUpDownShpHeight.TabIndex=3;
			this.numericUpDownShpHeight.Value=new decimal(new int[] {2,0,0,0});
			this.numericUpDownShpHeight.ValueChanged+=new System.EventHandler(this.ShapeChanged);
			// radioButtonClass3
			this.radioButtonClass3.BackColor=System.Drawing.SystemColors.Control;
			this.radioButtonClass3.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.radioButtonClass3.Location=new System.Drawing.Point(6,84);
			this.radioButtonClass3.Name="radioButtonClass3";
			this.radioButtonClass3.Size=new System.Drawing.Size(14,22);
			this.radioButtonClass3.TabIndex=2;
			// radioButtonClass1
			this.radioButtonClass1.BackColor=System.Drawing.SystemColors.Control;
			this.radioButtonClass1.Checked=true;
			this.radioButtonClass1.FlatStyle=System.Windows.Forms.FlatStyle.Popup;
			this.radioButtonClass1.ForeColor=System.Drawing.SystemColors.ControlText;
			this.radioButtonClass1.Location=new System.Drawing.Point(6,19);
			this.radioButtonClass1.Name="radioButtonClass1";
			this.radioButtonClass1.Size=new System.Drawing.Size(14,22);
			this.radioButtonClass1.TabIndex=0;
			this.radioButtonClass1.TabStop=true;
			// listBoxROIs
			this.listBoxROIs.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.listBoxROIs.Dock=System.Windows.Forms.DockStyle.Fill;
			this.listBoxROIs.HorizontalScrollbar=true;
			this.listBoxROIs.Location=new System.Drawing.Point(3,16);
			this.listBoxROIs.Name="listBoxROIs";
			this.listBoxROIs.Size=new System.Drawing.Size(172,158);
			this.listBoxROIs.TabIndex=0;
			this.listBoxROIs.KeyUp+=new System.Windows.Forms.KeyEventHandler(this.ListBoxROIsKeyUp);
			this.listBoxROIs.MouseUp+=new System.Windows.Forms.MouseEventHandler(this.ListBoxROIsMouseUp);
			// menuItemFrameColor
			this.menuItemFrameColor.Index=11;
			this.menuItemFrameColor.Text="Frame and shape &color";
			this.menuItemFrameColor.Click+=new System.EventHandler(this.MenuItemFrameColorClick);
			// menuItemOpen
			this.menuItemOpen.Index=0;
			this.menuItemOpen.Shortcut=System.Windows.Forms.Shortcut.CtrlO;
			this.menuItemOpen.Text="&Open";
			this.menuItemOpen.Click+=new System.EventHandler(this.MenuItemOpenClick);
			// menuItemQuit
			this.menuItemQuit.Index=2;
			this.menuItemQuit.Shortcut=System.Windows.Forms.Shortcut.AltF4;
			this.menuItemQuit.Text="&Quit";
			this.menuItemQuit.Click+=new System.EventHandler(this.MenuItemQuitClick);
			// MainForm
			this.AutoScaleBaseSize=new System.Drawing.Size(5,13);
			this.ClientSize=new System.Drawing.Size(488,688);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon=((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu=this.mainMenu1;
			this.Name="MainForm";
			this.Text="TheCounter";
			this.Closing+=new System.ComponentModel.CancelEventHandler(this.MainFormClosing);
			this.KeyPress+=new System.Windows.Forms.KeyPressEventHandler(this.MainFormKeyPress);
			this.Load+=new System.EventHandler(this.MainFormLoad);
			this.MouseWheel+=new System.Windows.Forms.MouseEventHandler(this.mouseWheel);
			this.panel2.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownShpWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrameAlpha)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrameSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();
			this.tabPage4.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownShpHeight)).EndInit();
			this.ResumeLayout(false);
		}

//region GUI-events
		/// <summary>Unit settings
		/// </summary>
		private void MenuItemUnitClick(object sender, System.EventArgs e)
		{
			
			// The unit holds a name, a per-pixel factor and a ruler length; the dialog starts from
			// the stored values.
			Reg.unit u=Reg.loadUnit();
			this.fU=new FormUnit(u.name,u.factor,u.ruler);//store in newly created instance
			fU.ShowDialog();
			// Every place that shows lengths calls Reg.loadUnit when it draws or formats, so
			// repainting and rebinding the three lists afterwards shows any unit the dialog
			// stored.
			this.pictureBox1.Refresh();
			this.listBoxCount.DataSource=this.countResults();
			this.listBoxMeasure.DataSource=this.itemResults();
			this.listBoxROIs.DataSource=this.enumROIs();
		}
	
		/// <summary>
		/// Wheel zoom changes the zoom by 4 percent of its current value per 120 units of delta.
		/// Delta is divided as an integer first, so -240 at zoom 1.0 gives 0.92, and a partial
		/// delta under 120 leaves the zoom unchanged.
		/// </summary>
		private void mouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.allowZoom)
			{
				this.allowZoom=false;
				this.zoom+=(e.Delta/120)*(0.04f*this.zoom);//zoom with a factor of 1.04f per notch
			}
		}
		/// <summary>Load previous pic
		/// </summary>
		private void MenuItemPreviousClick(object sender, System.EventArgs e)
		{
			// Goes through the fileNo setter, so index 0 wraps to the last file and the image
			// loads at once.
			this.fileNo-=1;
		}
		/// <summary>load next pic
		/// </summary>
		private void MenuItemNextClick(object sender, System.EventArgs e)
		{
			// Past the last file this wraps to index 0.
			this.fileNo+=1;
		}

		/// <summary>toggle screenshot option
		/// </summary>
		private void MenuItemScreenShotClick(object sender, System.EventArgs e)
		{
			this.menuItemScreenShot.Checked=!menuItemScreenShot.Checked;
		}

		private void MenuItemFrameColorClick(object sender, System.EventArgs e)
		{
			// colorDialog3 holds the colour for traced outlines, placed shapes, their number
			// labels and the shape preview, so both views are repainted.
			this.colorDialog3.ShowDialog();
			this.pictureBox1.Refresh();
			this.panelPreview.Refresh();
		}
	
		/// <summary>close app
		/// </summary>
		private void MenuItemQuitClick(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		/// <summary>user gets picfile selection dialog
		/// </summary>
		private void MenuItemOpenClick(object sender, System.EventArgs e)
		{
			this.loadPictures();			
		}

		/// <summary>changing the color of the Regions of interest and displayed results
		/// </summary>
		private void MenuItemROIColorClick(object sender, System.EventArgs e)
		{
			// colorDialog1 holds the colour of ROI frames, the ruler and the drag size label; it
			// is saved on closing.
			this.colorDialog1.ShowDialog();
			this.pictureBox1.Refresh();
		}


		private void MenuItemAboutClick(object sender, System.EventArgs e)
		{
			Form aboutBox=new FormAbout();
			aboutBox.ShowDialog();
		}
		
		/// <summary>Open the license form
		/// </summary>
		private void MenuItemLicenseClick(object sender, System.EventArgs e)
		{
			FormLicense licenseBox=new FormLicense();
			licenseBox.ShowDialog();

		}

		/// <summary>Open compiled help file.
		/// </summary>
		private void MenuItemHelpClick(object sender, System.EventArgs e)
		{
			// helpFile is replaced by the value from Reg on load.
			Help.ShowHelp(this,helpFile);
		}


	/// <summary>Zoom in
	/// </summary>
	private void MenuItemZoomInClick(object sender, System.EventArgs e)
	{
		// A step of 1 percent of the current value: 1.0 becomes 1.01.
		this.zoom+=0.01f*this.zoom;
	}

	/// <summary>Zoom out
	/// </summary>
	private void MenuItemZoomOutClick(object sender, System.EventArgs e)
	{
		// 1.0 becomes 0.99.
		this.zoom-=0.01f*this.zoom;
	}

	/// <summary>set zoom level to 1, i.e. originial image size
	/// </summary>
	private void MenuItemRealClick(object sender, System.EventArgs e)
	{
		this.zoom=1.0f;
	}
	
	/// <summary>calculate zoom level to fit image into current Panel (viewport)
	/// </summary>
	private void MenuItemFitClick(object sender, System.EventArgs e)
	{
		// Utilities.fitImage turns the image and viewport sizes into a zoom factor; the same call
		// auto-zooms each newly loaded image.
		this.zoom=Utilities.fitImage(this.baseImage.Size,this.panel2.Size);
	}

	private void MenuItemTabResetClick(object sender, System.EventArgs e)
	{
		this.menuItemTabReset.Checked=!this.menuItemTabReset.Checked;
	}

		/// <summary>clear count results
		/// </summary>
		private void ButtonClearClick(object sender, System.EventArgs e)
		{
			
			// Only the six marker lists and the count list are cleared; ROIs, outlines and shapes
			// stay.
			this.clearCountResults();
			GC.Collect();
			GC.WaitForPendingFinalizers();
			this.pictureBox1.Refresh();
		}


		/// <summary>write out textfile with the statistical results
		/// </summary>
		private void ButtonDoneClick(object sender, System.EventArgs e)
		{
			// The report goes next to the image under its full file name plus ".count.txt", so
			// a.png gives a.png.count.txt; an existing report is overwritten.
			using(StreamWriter sw=new StreamWriter(this.openFileDialog1.FileNames[this.fileNo]+".count.txt",false))//overwrite existing file
			{
				sw.WriteLine("Particle counting results for "+this.openFileDialog1.FileNames[this.fileNo]);
				sw.WriteLine("automatically created by TheCounter 2.1");
				sw.WriteLine("Copyright 2004/05 Sample Author");
				sw.WriteLine("");
				// The same lines as the Count list: totals per class, then a block per ROI.
				foreach(string line in this.countResults())
				{
					sw.WriteLine(line);
				}
				sw.WriteLine("");
				sw.WriteLine(DateTime.Now.ToShortDateString());
			}
			// The marked-up copy is written only when Take Screenshots is checked in the Settings
			// menu.
			if(this.menuItemScreenShot.Checked)
			{
				// Markers are drawn onto a full-resolution copy of the original image, independent of
				// the current zoom; the copy is 32-bit, so palette images and metafiles can be drawn on.
				Bitmap screenShot=new Bitmap(this.baseImage);
				Graphics g=Graphics.FromImage(screenShot);
				Color penCol=this.colorDialog1.Color;

				Pen p=new Pen(penCol,1);
				if(this.listBoxROIs.Items.Count>0)
				{
					p.DashStyle= System.Drawing.Drawing2D.DashStyle.Solid;	
				
					foreach(regionOfInterest roi in this.rOIs)
					{
						// ROI rectangles pass through Utilities.checkBounds against the image
						// before drawing, as in the paint handler.
						Rectangle roiRect=Utilities.checkBounds(this.baseImage,roi.rect);
						g.DrawRectangle(p,roiRect);
					}
				}
			
				// Markers use the class text box colour with the alpha from the label settings, so
				// the default 127 draws them about half transparent over the image.
				SolidBrush lFillCol= new SolidBrush(Color.FromArgb((int) this.numericUpDownFrameAlpha.Value,this.textBoxClass1.ForeColor));
				//draw result markers:
				foreach(Point pt in this.class1)
				{
					int size=(int) this.numericUpDownFrameSize.Value;
					// Markers are centred on the clicked point: with size 8 at (50,50) the square
					// spans 46 to 54 on each axis.
					Rectangle r=Utilities.checkBounds(this.baseImage,new Rectangle(pt.X-size/2,pt.Y-size/2,size,size));

						g.FillRectangle(lFillCol,r);

				}
				lFillCol= new SolidBrush(Color.FromArgb((int) this.numericUpDownFrameAlpha.Value,this.textBoxClass2.ForeColor));
				foreach(Point pt in this.class2)
				{
					int size=(int) this.numericUpDownFrameSize.Value;
					Rectangle r=Utilities.checkBounds(this.baseImage,new Rectangle(pt.X-size/2,pt.Y-size/2,size,size));

						g.FillRectangle(lFillCol,r);

				}
				lFillCol= new SolidBrush(Color.FromArgb((int) this.numericUpDownFrameAlpha.Value,this.textBoxClass3.ForeColor));
				foreach(Point pt in this.class3)
				{
					int size=(int)this.numericUpDownFrameSize.Value;
					Rectangle r=Utilities.checkBounds(this.baseImage,new Rectangle(pt.X-size/2,pt.Y-size/2,size,size));

						g.FillRectangle(lFillCol,r);

				}
				lFillCol= new SolidBrush(Color.FromArgb((int) this.numericUpDownFrameAlpha.Value,this.textBoxClass4.ForeColor));
				foreach(Point pt in this.class4)
				{
					int size=(int) this.numericUpDownFrameSize.Value;
					Rectangle r=Utilities.checkBounds(this.baseImage,new Rectangle(pt.X-size/2,pt.Y-size/2,size,size));

						g.FillRectangle(lFillCol,r);
					
				}
				lFillCol= new SolidBrush(Color.FromArgb((int) this.numericUpDownFrameAlpha.Value,this.textBoxClass5.ForeColor));
				foreach(Point pt in this.class5)
				{
					int size=(int)this.numericUpDownFrameSize.Value;
					Rectangle r=Utilities.checkBounds(this.baseImage,new Rectangle(pt.X-size/2,pt.Y-size/2,size,size));

						g.FillRectangle(lFillCol,r);
					
				}
				lFillCol= new SolidBrush(Color.FromArgb((int) this.numericUpDownFrameAlpha.Value,this.textBoxClass6.ForeColor));
				foreach(Point pt in this.class6)
				{
					int size=(int) this.numericUpDownFrameSize.Value;
					Rectangle r=Utilities.checkBounds(this.baseImage,new Rectangle(pt.X-size/2,pt.Y-size/2,size,size));
					
						g.FillRectangle(lFillCol,r);
					
				}
				//draw unit ruler:
				Reg.unit u=Reg.loadUnit();
				// The ruler length is in units and factor is units per pixel, so dividing gives
				// pixels: a ruler of 100 at factor 0.5 is drawn 200 pixels long.
				int ruler=(int) (u.ruler/u.factor);
				Rectangle rulerRect=new Rectangle(10,9,10+ruler,25);
				// The ruler is drawn only when Utilities.checkBounds hands the rectangle back
				// unchanged; otherwise it is left out.
				if(rulerRect==Utilities.checkBounds(this.baseImage,rulerRect))
				{
					p.Color=this.colorDialog1.Color;
					lFillCol.Color=p.Color;
					
					// Two end ticks and a bar, then the ruler length and unit name below; the same
					// drawing appears on screen and in each report bitmap.
					g.DrawLine(p,10,9,10,16);
					g.DrawLine(p,10+ruler,9,10+ruler,16);
					g.DrawLine(p,10,10,10+ruler,10);
					g.DrawString(u.ruler.ToString()+u.name.ToString(),new Font("Verdana",18f,GraphicsUnit.Pixel),lFillCol,new Point(10,15));
				}					
				// Saved as BMP beside the image under the image name plus ".count.bmp",
				// overwriting any earlier one.
				screenShot.Save(this.openFileDialog1.FileNames[this.fileNo]+".count.bmp",System.Drawing.Imaging.ImageFormat.Bmp);
				g.Dispose();
				lFillCol.Dispose();
				p.Dispose();
				screenShot.Dispose();
			}
			// All three result sets and the open path are cleared before the next image loads, so
			// markers from this image do not carry over; ROIs are kept.
			this.clearCountResults();
			this.gP.Reset();//clear old path
			this.clearItemResults();
			this.clearShapeResults();
			// Advancing through fileNo wraps after the last file and loads the next image.
			this.fileNo+=1;//load next pic
		}

		/// <summary>
		/// Same flow as the count report for the measure tab: writes ".measure.txt" from
		/// itemResults, optionally a ".measure.bmp" with each outline and its number, then clears
		/// every result set and advances.
		/// </summary>
		private void ButtonDone2Click(object sender, System.EventArgs e)
		{
			using(StreamWriter sw=new StreamWriter(this.openFileDialog1.FileNames[this.fileNo]+".measure.txt",false))
			{
				sw.WriteLine("Particle measurement results for "+this.openFileDialog1.FileNames[this.fileNo]);
				sw.WriteLine("automatically created by TheCounter 2.1");
				sw.WriteLine("Copyright 2004/05 Sample Author");
				sw.WriteLine("");
				foreach(string line in this.itemResults())
				{
					sw.WriteLine(line);
				}
				sw.WriteLine("");
				sw.WriteLine(DateTime.Now.ToShortDateString());
			}
			if(this.menuItemScreenShot.Checked)
			{
				Bitmap screenShot=new Bitmap(this.baseImage);
				Graphics g=Graphics.FromImage(screenShot);
				
				Color penCol=this.colorDialog1.Color;

				Pen p=new Pen(penCol,1);
				if(this.listBoxROIs.Items.Count>0)
				{
					p.DashStyle= System.Drawing.Drawing2D.DashStyle.Solid;	
				
					foreach(regionOfInterest roi in this.rOIs)
					{
						Rectangle roiRect=Utilities.checkBounds(this.baseImage,roi.rect);
						g.DrawRectangle(p,roiRect);
					}
				}
				p.Color=this.colorDialog3.Color;
				
				SolidBrush fB=new SolidBrush(p.Color);
				

				//draw labels:
				
				Reg.unit u=Reg.loadUnit();
				foreach(mItem item in this.mItems)
				{
					// Outlines are stored in image pixels, so they are drawn on the full-size copy
					// without scaling.
					g.DrawPath(p,item.gPath);
					Rectangle lRect=Rectangle.Truncate(item.gPath.GetBounds());
					// In the bitmap each number sits at the top-right corner of its outline's
					// bounds, while the screen puts it 20 pixels above the top-left corner.
					g.DrawString(item.No.ToString("000"),new Font("Verdana",18f,GraphicsUnit.Pixel),fB,new Point(lRect.Right,lRect.Top));
					
				}
				//draw unit ruler:
				int ruler=(int) (u.ruler/u.factor);
				Rectangle rulerRect=new Rectangle(10,9,10+ruler,25);
				if(rulerRect==Utilities.checkBounds(this.baseImage,rulerRect))
				{
					p.Color=this.colorDialog1.Color;
					fB.Color=p.Color;
					
					g.DrawLine(p,10,9,10,16);
					g.DrawLine(p,10+ruler,9,10+ruler,16);
					g.DrawLine(p,10,10,10+ruler,10);
					g.DrawString(u.ruler.ToString()+u.name.ToString(),new Font("Verdana",18f,GraphicsUnit.Pixel),fB,new Point(10,15));
				}					
				screenShot.Save(this.openFileDialog1.FileNames[this.fileNo]+".measure.bmp",System.Drawing.Imaging.ImageFormat.Bmp);
				g.Dispose();
				fB.Dispose();
				p.Dispose();
				screenShot.Dispose();
			}
			this.clearItemResults();
			this.gP.Reset();//clear old path
			this.clearCountResults();
			this.clearShapeResults();
			this.fileNo+=1;//load next pic
		}

		private void ButtonClear2Click(object sender, System.EventArgs e)
		{
			this.clearItemResults();
			this.gP.Reset();//clear old path
			GC.Collect();
			GC.WaitForPendingFinalizers();
			this.pictureBox1.Refresh();
			
		}
	
		/// <summary>
		/// Adds an ROI with the default rectangle and selects it.
		/// </summary>
		private void ButtonNewROIClick(object sender, System.EventArgs e)
		{
			this.newROI();
			this.pictureBox1.Refresh();
		}

		private void ButtonRemoveROIClick(object sender, System.EventArgs e)
		{
			// Nothing happens with an empty list; removeROI relies on a selected entry.
			if(this.listBoxROIs.Items.Count>0)
			{
				this.removeROI();
			}
		}

		private void ButtonClear3Click(object sender, System.EventArgs e)
		{
			this.clearShapeResults();
			this.gP.Reset();//clear old path
			GC.Collect();
			GC.WaitForPendingFinalizers();
			this.pictureBox1.Refresh();
			
		}

		/// <summary>
		/// Colour tab report: ".color.txt" from shapeResults and optionally ".color.bmp" with each
		/// shape and its number, then clears every result set and advances.
		/// </summary>
		private void ButtonDone3Click(object sender, System.EventArgs e)
		{
			using(StreamWriter sw=new StreamWriter(this.openFileDialog1.FileNames[this.fileNo]+".color.txt",false))
			{
				sw.WriteLine("Shape color measurement results for "+this.openFileDialog1.FileNames[this.fileNo]);
				sw.WriteLine("automatically created by TheCounter 2.1");
				sw.WriteLine("Copyright 2004/05 Sample Author");
				sw.WriteLine("");
				foreach(string line in this.shapeResults())
				{
					sw.WriteLine(line);
				}
				sw.WriteLine("");
				sw.WriteLine(DateTime.Now.ToShortDateString());
			}
			if(this.menuItemScreenShot.Checked)
			{
				
				Bitmap screenShot=new Bitmap(this.baseImage);
				Graphics g=Graphics.FromImage(screenShot);
				Color penCol=this.colorDialog1.Color;

				Pen p=new Pen(penCol,1);
				if(this.listBoxROIs.Items.Count>0)
				{
					p.DashStyle= System.Drawing.Drawing2D.DashStyle.Solid;	
				
					foreach(regionOfInterest roi in this.rOIs)
					{
						Rectangle roiRect=Utilities.checkBounds(this.baseImage,roi.rect);
						g.DrawRectangle(p,roiRect);
					}
				}
				p.Color=this.colorDialog3.Color;
				
				SolidBrush fB=new SolidBrush(p.Color);
				
				

				//draw labels:
				
				Reg.unit u=Reg.loadUnit();
				foreach(sItem item in this.shapes)
				{
					g.DrawPath(p,item.gPath);
					Rectangle lRect=Rectangle.Truncate(item.gPath.GetBounds());
					g.DrawString(item.No.ToString("000"),new Font("Verdana",18f,GraphicsUnit.Pixel),fB,new Point(lRect.Right,lRect.Top));
					
				}
				//draw unit ruler:
				int ruler=(int) (u.ruler/u.factor);
				Rectangle rulerRect=new Rectangle(10,9,10+ruler,25);
				if(rulerRect==Utilities.checkBounds(this.baseImage,rulerRect))
				{
					p.Color=this.colorDialog1.Color;
					fB.Color=p.Color;
					
					g.DrawLine(p,10,9,10,16);
					g.DrawLine(p,10+ruler,9,10+ruler,16);
					g.DrawLine(p,10,10,10+ruler,10);
					g.DrawString(u.ruler.ToString()+u.name.ToString(),new Font("Verdana",18f,GraphicsUnit.Pixel),fB,new Point(10,15));
				}					
				screenShot.Save(this.openFileDialog1.FileNames[this.fileNo]+".color.bmp",System.Drawing.Imaging.ImageFormat.Bmp);
				g.Dispose();
				fB.Dispose();
				p.Dispose();
				screenShot.Dispose();
			}
			this.clearShapeResults();
			this.gP.Reset();//clear old path
			this.clearCountResults();
			this.clearItemResults();
			this.fileNo+=1;//load next pic
		}

		/// <summary>Startup and program initializations
		/// </summary>
		private void MainFormLoad(object sender, System.EventArgs e)
		{
			// Startup maximises the window, then blocks until at least one image is chosen, and
			// only afterwards applies the stored settings.
			this.WindowState=FormWindowState.Maximized;
			this.panel2.AutoScrollMinSize=new Size(320,240);
			this.pictureBox1.Size=new Size(320,240);
			
			// fileNo stays -1 while the open dialog is cancelled, so the user is asked again until
			// a selection loads.
			while(this.fileNo<0)
			{ 
			//keep asking until at least one file has been chosen
				loadPictures();
			}

			// defaultROI becomes the rectangle of the first new ROI, and the ROI colour and help
			// file replace the designer defaults.
			this.defaultROI=Reg.loadDefROI();
			this.colorDialog1.Color=Reg.loadROIColor();
			this.helpFile=Reg.loadHelp();

			// The six stored classes fill the six name boxes in order, with each colour set as
			// text colour, which is the colour its markers use.
			Reg.particleClass[] cLs=Reg.loadClasses();
			this.textBoxClass1.Text=cLs[0].name;this.textBoxClass1.ForeColor=cLs[0].color;
			this.textBoxClass2.Text=cLs[1].name;this.textBoxClass2.ForeColor=cLs[1].color;
			this.textBoxClass3.Text=cLs[2].name;this.textBoxClass3.ForeColor=cLs[2].color;
			this.textBoxClass4.Text=cLs[3].name;this.textBoxClass4.ForeColor=cLs[3].color;
			this.textBoxClass5.Text=cLs[4].name;this.textBoxClass5.ForeColor=cLs[4].color;
			this.textBoxClass6.Text=cLs[5].name;this.textBoxClass6.ForeColor=cLs[5].color;

			// prop[0] is the marker size and prop[1] its alpha, in the order MainFormClosing
			// writes them.
			int[] prop=Reg.loadLabelProps();
			this.numericUpDownFrameSize.Value=prop[0];
			this.numericUpDownFrameAlpha.Value=prop[1];
			
			this.menuItemScreenShot.Checked=Reg.loadTakeScreen();
			this.menuItemTabReset.Checked=Reg.loadTabReset();
			
			this.colorDialog3.Color=Reg.loadLabelColor();
			 // shp[0] is 0 for ellipse and any other value for rectangle; shp[1] and shp[2] are
			 // width and height in pixels, as MainFormClosing writes them.
			 int[] shp=Reg.loadShape();
			if(shp[0]==0)
			{
				this.radioButtonEllipse.Checked=true;
			}
			else
			{
				this.radioButtonRectangle.Checked=true;
			}
			this.numericUpDownShpWidth.Value=shp[1];
			this.numericUpDownShpHeight.Value=shp[2];
			
		}
		/// <summary>Save all user settings to the registry
		/// </summary>
		private void MainFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Writes the user settings back to Reg in the layouts MainFormLoad reads: default ROI,
			// both colours, six class names and colours, label size and alpha, the two menu checks
			// and the shape kind and size.
			Reg.saveDefROI(this.defaultROI);
			Reg.saveROIColor(this.colorDialog1.Color);
			Reg.particleClass[] cLs=new Reg.particleClass[6];
				cLs[0].name=this.textBoxClass1.Text;cLs[0].color=this.textBoxClass1.ForeColor;
				cLs[1].name=this.textBoxClass2.Text; cLs[1].color=this.textBoxClass2.ForeColor;
				cLs[2].name=this.textBoxClass3.Text; cLs[2].color=this.textBoxClass3.ForeColor;
				cLs[3].name=this.textBoxClass4.Text; cLs[3].color=this.textBoxClass4.ForeColor;
				cLs[4].name=this.textBoxClass5.Text; cLs[4].color=this.textBoxClass5.ForeColor;
				cLs[5].name=this.textBoxClass6.Text; cLs[5].color=this.textBoxClass6.ForeColor;
			Reg.saveClasses(cLs);
			
			int[] prop={(int) this.numericUpDownFrameSize.Value, (int) this.numericUpDownFrameAlpha.Value};
			Reg.saveLabelProps(prop);

			Reg.saveTakeScreen(this.menuItemScreenShot.Checked);
			Reg.saveTabReset(this.menuItemTabReset.Checked);

			Reg.saveLabelColor(this.colorDialog3.Color);
			// The shape kind starts as 0 for ellipse and becomes 1 only when rectangle is checked.
			int[] shp={0,(int) this.numericUpDownShpWidth.Value, (int)this.numericUpDownShpHeight.Value};
			if(this.radioButtonRectangle.Checked)
			{
				shp[0]=1;
			}
			Reg.saveShape(shp);

			gP.Dispose();
		}



		/// <summary>
		/// Keyboard control for the ROI tab: the digit keys move the selected ROI one step like a
		/// keypad (7 up-left, 8 up, 9 up-right, 4 left, 6 right, 1 down-left, 2 down, 3 down-right)
		/// and * / + - change its size. Other tabs ignore keys but still repaint.
		/// </summary>
		private void MainFormKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			//check for current selection:
			switch(this.tabControl1.SelectedIndex)
			{
				case 0://ROI management:
					if(this.listBoxROIs.Items.Count>0)
					{
						//tab "ROI";process control sequence for the selected ROI:
						switch(e.KeyChar)
						{
							// With step 1, '*' makes a 100-pixel-wide ROI 101 wide and '/' makes
							// it 99; the top-left corner stays put.
							case '*':
								this.resizeROI(step,0);//grow width one pixel
								break;
							case '/':
								this.resizeROI(-step,0);//shrink width one pixel
								break;
							case '+':
								this.resizeROI(0,step);//grow height one pixel
								break;
							case '-':
								this.resizeROI(0,-step);//shrink height one pixel
								break;
							case '7':
								this.moveROI(-step,-step);
								break;
							case '8':
								this.moveROI(0,-step);
								break;
							case '9':
								this.moveROI(step,-step);
								break;
							case '6':
								this.moveROI(step,0);
								break;
							case '3':
								this.moveROI(step,step);
								break;
							case '2':
								this.moveROI(0,step);
								break;
							case '1':
								this.moveROI(-step,step);
								break;
							case '4':
								this.moveROI(-step,0);
								break;
							default:
								break;
						}
					}
					else
					{
						// Any key on the ROI tab with no ROIs at all brings up the warning
						// instead.
						this.warnNoROI();
					}
					break;
				case 1://counting obects:
			
					break;
				default://do nothing
					break;
			}
			// Repainting on every key shows the moved or resized ROI at once.
			this.pictureBox1.Refresh();
		}

		private void ListBoxROIsKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.pictureBox1.Refresh();
		}

		private void ListBoxROIsMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.pictureBox1.Refresh();	
		}

		/// <summary>
		/// Mouse release does the main work on each tab. Left button: tab 0 finishes the ROI drag,
		/// tab 1 adds a marker, tab 2 adds a vertex, tab 3 places and measures a shape. Right
		/// button: tab 0 moves the ROI to the click, tab 1 removes markers, tab 2 starts or closes
		/// an outline, tab 3 removes a shape.
		/// </summary>
		private void PictureBox1MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Converts the click to image pixels first, so everything stored below is independent
			// of the zoom.
			e=this.rebuild(e);
			switch(e.Button)
			{
			case MouseButtons.Left:
				switch(this.tabControl1.SelectedIndex)
				{
					case 0://ROI's
						if(this.haveMouse)
						{
							// The ROI spans the press and release points as drawSelectionRect shows
							// it: left and top from the smaller coordinates, whatever the drag
							// direction.
							Rectangle r=new Rectangle(Math.Min(this.origin.X,e.X),Math.Min(this.origin.Y,e.Y),Math.Abs(e.X-this.origin.X),Math.Abs(e.Y-this.origin.Y));
							// The drag replaces the selected ROI's rectangle; a drag with no ROI
							// selected has already cleared haveMouse in PictureBox1MouseMove, so
							// then nothing changes here.
							this.resizeROI(r);
						}
						// Resetting both points to -1 marks that no drag is in progress.
						this.haveMouse=false;//end ROI drawing
						this.last.X=-1;this.last.Y=-1;
						this.origin.X=-1;this.origin.Y=-1;
						break;
					case 1://counting agglomerates:
						this.addLabel(e);
						break;
					case 2://measurement
						Point pt=new Point(e.X,e.Y);
						// A zero-length line at the click appends the point to the open figure, so
						// the path gains a segment from the previous vertex to here; a left click
						// with no open outline starts one the same way.
						this.gP.AddLine(pt,new Point(e.X,e.Y));//add line with same initial point -->identical: finish path
						this.closed=false;
						break;
					case 3://color measurement
						// gP holds one shape at a time: it is cleared, the new shape is centred on
						// the click, and measureShape takes it.
						this.gP.Reset();
						if(this.radioButtonRectangle.Checked)
						{
							// The half sizes are truncated, so a 5 by 3 shape clicked at (20,20)
							// spans x 18 to 23 and y 19 to 22.
							this.gP.AddRectangle(new Rectangle(e.X-(int)(this.numericUpDownShpWidth.Value/2),e.Y-(int)(this.numericUpDownShpHeight.Value/2),(int)this.numericUpDownShpWidth.Value,(int)this.numericUpDownShpHeight.Value));
						}
						else
						{
							this.gP.AddEllipse(new Rectangle(e.X-(int)(this.numericUpDownShpWidth.Value/2),e.Y-(int)(this.numericUpDownShpHeight.Value/2),(int)this.numericUpDownShpWidth.Value,(int)this.numericUpDownShpHeight.Value));
						}
						this.gP.CloseAllFigures();
						this.haveMouse=false;
						
						// The picture box is disabled during the measurement so it takes no
						// further clicks while measureShape pumps messages with DoEvents.
						this.pictureBox1.Enabled=false;
						this.measureShape();
						this.pictureBox1.Enabled=true;
						
						this.listBoxColor.DataSource=this.shapeResults();
						// Selecting the last entry scrolls the result list to the newest lines.
						this.listBoxColor.SelectedIndex=this.listBoxColor.Items.Count-1;
						break;
				}
				break;
			case MouseButtons.Right:
				switch(this.tabControl1.SelectedIndex)
				{
					case 0://ROI's
						// Right-click places the selected ROI's top-left corner at the clicked
						// pixel.
						this.moveROI(e);	
						break;
					case 1://counting agglomerates
						this.removeLabel(e);
						break;
					case 2://measurement
						// Closing needs more than four path points and an open outline; otherwise
						// this click adds a point instead.
						if((this.gP.PointCount>4)&&(this.closed==false))//two lines at least required
						{
							this.gP.CloseAllFigures();//stop path and
							this.closed=true;//eventually colose path
							this.pictureBox1.Enabled=false;
								this.measureItem();
							this.pictureBox1.Enabled=true;

							this.listBoxMeasure.DataSource=this.itemResults();
							this.listBoxMeasure.SelectedIndex=this.listBoxMeasure.Items.Count-1;
						}
						else
						{
							// A right-click that cannot close the outline adds the clicked point
							// to the path and opens tracing, which is how a new outline begins.
							Point pt=new Point(e.X,e.Y);
							this.gP.AddLine(pt,new Point(e.X,e.Y));
							//create new path: start with specified inital point--next stroke will be drawn with OnPaint
							this.closed=false;
						}
						break;
					case 3://color measurement
						// The loop keeps the last shape whose area contains the click, so with
						// overlapping shapes the one added latest is removed; if none contains it,
						// the placeholder is not in the list and Remove leaves the list unchanged.
						sItem r=new sItem();
						foreach(sItem mI in this.shapes)
						{
							if(mI.gPath.IsVisible(e.X,e.Y))
							{
								r=mI;
							}
						}//selected mItem is:
						this.shapes.Remove(r);
						// Remaining shapes are renumbered 1, 2, 3 in list order, so removing shape
						// 2 of 3 turns shape 3 into 2.
						int no=1;
						foreach(sItem mI in this.shapes)
						{
							mI.No=no;
							no++;
						}
						this.listBoxColor.DataSource=this.shapeResults();
						this.pictureBox1.Refresh();
						break;
				}
				break;
			}
			this.pictureBox1.Refresh();
		}

		/// <summary>
		/// A left press starts a drag: the press point is remembered and last is reset so no end
		/// point exists yet.
		/// </summary>
		private void PictureBox1MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			e=this.rebuild(e);
			switch(e.Button)
			{
				case MouseButtons.Left:
					this.haveMouse=true;
					this.origin.X=e.X;this.origin.Y=e.Y;
					this.last.X=-1;this.last.Y=-1;
					break;
				default://do nothing
					break;
			}
		}

		/// <summary>
		/// Tracks drags and the rubber band. On tab 0 with an ROI selected a held left button moves
		/// the drag end, on tab 3 it moves the shape preview centre, and any other left drag
		/// cancels haveMouse. Separately, while an outline is open on tab 2, origin follows the
		/// mouse.
		/// </summary>
		private void PictureBox1MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			e=this.rebuild(e);
			switch(e.Button)
			{
				case MouseButtons.Left:
					if((this.listBoxROIs.SelectedIndex>=0)&&(this.tabControl1.SelectedIndex==0))
					{
						Point p=new Point(e.X,e.Y);
						if(this.haveMouse)
						{
							this.last=p;
							this.pictureBox1.Refresh();
						}
					}
					else if(this.tabControl1.SelectedIndex==3)
					{
						if(this.haveMouse==true)
						{
							this.origin=new Point(e.X,e.Y);
							this.pictureBox1.Refresh();
						}
					}
					else
					{
						this.haveMouse=false;
					}
					break;
				default://do nothing
					break;
			}
			// Runs whatever the button state, so the line to the mouse follows the pointer between
			// clicks.
			if((this.tabControl1.SelectedIndex==2)&&(this.closed==false))
			{
				this.origin=new Point(e.X,e.Y);
				this.pictureBox1.Refresh();
			}
		}
		private void Panel2MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Moving over the image panel gives it the focus.
			this.panel2.Focus();
		}

		private void TabControl1SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Any tab change drops a drag in progress, then the list of the new tab is rebuilt
			// from the stored results.
			this.haveMouse=false;
			if(this.tabControl1.SelectedIndex==3)
			{
				this.listBoxColor.DataSource=this.shapeResults();
				this.pictureBox1.Refresh();
			}
			if(this.tabControl1.SelectedIndex==2)
			{
				this.listBoxMeasure.DataSource=this.itemResults();
				this.pictureBox1.Refresh();
			}
			if(this.tabControl1.SelectedIndex==1)
			{
				this.listBoxCount.DataSource=this.countResults();
				this.pictureBox1.Refresh();
			}
		}

		private void TextBoxClass1DoubleClick(object sender, System.EventArgs e)
		{
			// The dialog opens on the class's current colour, and its result becomes the class
			// colour used for that class's markers from the next repaint.
			this.colorDialog2.Color=this.textBoxClass1.ForeColor;
			this.colorDialog2.ShowDialog();
			this.textBoxClass1.ForeColor=this.colorDialog2.Color;
		}
		private void TextBoxClass2DoubleClick(object sender, System.EventArgs e)
		{
			this.colorDialog2.Color=this.textBoxClass2.ForeColor;
			this.colorDialog2.ShowDialog();
			this.textBoxClass2.ForeColor=this.colorDialog2.Color;
		}
		private void TextBoxClass3DoubleClick(object sender, System.EventArgs e)
		{
			this.colorDialog2.Color=this.textBoxClass3.ForeColor;
			this.colorDialog2.ShowDialog();
			this.textBoxClass3.ForeColor=this.colorDialog2.Color;
		}
		private void TextBoxClass4DoubleClick(object sender, System.EventArgs e)
		{
			this.colorDialog2.Color=this.textBoxClass4.ForeColor;
			this.colorDialog2.ShowDialog();
			this.textBoxClass4.ForeColor=this.colorDialog2.Color;
		}
		private void TextBoxClass5DoubleClick(object sender, System.EventArgs e)
		{
			this.colorDialog2.Color=this.textBoxClass5.ForeColor;
			this.colorDialog2.ShowDialog();
			this.textBoxClass5.ForeColor=this.colorDialog2.Color;
		}
		private void TextBoxClass6DoubleClick(object sender, System.EventArgs e)
		{
			this.colorDialog2.Color=this.textBoxClass6.ForeColor;
			this.colorDialog2.ShowDialog();
			this.textBoxClass6.ForeColor=this.colorDialog2.Color;
		}

		private void NumericUpDownFrameSizeValueChanged(object sender, System.EventArgs e)
		{
			this.pictureBox1.Refresh();
		}
		private void NumericUpDownFrameAlphaValueChanged(object sender, System.EventArgs e)
		{
			this.pictureBox1.Refresh();
		}

		/// <summary>
		/// Shared by the ellipse and rectangle buttons and the width and height boxes: repaints
		/// both views and recomputes the area and perimeter labels in the current unit.
		/// </summary>
		private void ShapeChanged(object sender, System.EventArgs e)
		{
			this.pictureBox1.Refresh();
			this.panelPreview.Refresh();
			Reg.unit u=Reg.loadUnit();
			if(this.radioButtonRectangle.Checked)
			{
				// Rectangle area is width times height and perimeter twice their sum, each scaled
				// by factor: 10 by 4 pixels at factor 0.5 gives 10.00 unit^2 and 14.00 units.
				double area=Convert.ToDouble(this.numericUpDownShpHeight.Value)*u.factor*Convert.ToDouble(this.numericUpDownShpWidth.Value)*u.factor;
				this.labelArea.Text="area:\t\t"+area.ToString("F2")+u.name+"^2";
				double peri=2*Convert.ToDouble(this.numericUpDownShpHeight.Value)+2*Convert.ToDouble(this.numericUpDownShpWidth.Value);
				this.labelPerim.Text="perimeter:\t"+(peri*u.factor).ToString("F2")+u.name;

			}
			else
			{
				double height=Convert.ToDouble(this.numericUpDownShpHeight.Value);
				double width=Convert.ToDouble(this.numericUpDownShpWidth.Value);

				// Ellipse area is pi times the two half axes: 10 by 4 pixels at factor 1 gives
				// about 31.42.
				double area=(Math.PI)*((height/2)*u.factor)*((width/2)*u.factor);
				this.labelArea.Text="area:\t\t"+area.ToString("F2")+u.name+"^2";
				// Ramanujan's perimeter approximation pi/2*(3(w+h) - sqrt((3w+h)(w+3h))) on full
				// axes; a circle of diameter 10 gives pi*10, about 31.42, its exact circumference,
				// and 100 x 2 px about 199.62.
				double peri=(Math.PI/2)*(3*(height*u.factor+width*u.factor)-Math.Sqrt((3*height*u.factor+width*u.factor)*(height*u.factor+3*width*u.factor)));
				this.labelPerim.Text="perimeter:\t"+peri.ToString("F2")+u.name;

			}
		}
		/// <summary>
		/// Refreshes the title with zoom, image and the file name after the last backslash, so
		/// dir\a.png shows a.png; openImageFile stops the timer while it loads.
		/// </summary>
		private void Timer1Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			//show some miscellaneous info in form title
			this.Text=Utilities.showAttrib(this.zoom,this.baseImage,this.openFileDialog1.FileNames[this.fileNo].Remove(0,this.openFileDialog1.FileNames[this.fileNo].LastIndexOf(@"\")+1))+physMem;
		}

		private void ButtonCentFitClick(object sender, System.EventArgs e)
		{
			//center on roi and fit into viewport
			if((this.listBoxROIs.SelectedIndex>-1)&&(this.rOIs!=null))
			{
				// The zoom is chosen so the selected ROI plus a small margin fills the viewport,
				// then the view scrolls to the ROI's top-left corner.
				regionOfInterest roi=this.rOIs[this.listBoxROIs.SelectedIndex] as regionOfInterest;

				// The ROI is enlarged by 3.1 percent to leave a margin: 400 by 300 becomes 412 by
				// 309.
				Rectangle rect=new Rectangle(roi.rect.X,roi.rect.Y,(int) (1.031*roi.rect.Width),(int) (1.031*roi.rect.Height));
				this.zoom=Utilities.fitImage(rect.Size,this.panel2.Size);
				// Scroll offsets are in screen pixels, so the ROI corner is multiplied by the new
				// zoom: x 100 at zoom 2.5 scrolls to 250.
				this.panel2.AutoScrollPosition=new Point((int) (rect.X*this.zoom),(int) (rect.Y*this.zoom));
			}
		}

//region utilites

		/// <summary>Returns a collater of all formatted ROI properties.
		/// </summary>
		private ArrayList enumROIs()
		{
			// Builds the ROI list text with sizes converted to units: ROI number 1 of 200 by 100
			// pixels at factor 0.5 with unit mm reads ROI-1 [100.00X50.00mm].
			ArrayList al=new ArrayList();
			Reg.unit u=Reg.loadUnit();

			foreach(regionOfInterest roi in this.rOIs)
			{
				al.Add(@"ROI-"+roi.no.ToString()+" ["+(roi.rect.Width*u.factor).ToString("F2")+"X"+(roi.rect.Height*u.factor).ToString("F2")+u.name+"]");
			}

			return al;
		}

		/// <summary>Adds a new regionOfInteresr object to the list and
		/// initializes it with default values.
		/// </summary>
		private void newROI()
		{
			regionOfInterest roi=new regionOfInterest();
			// The number follows the list length, so the third ROI added gets 3.
			roi.no=this.rOIs.Count+1;
			roi.rect=this.defaultROI;
			// defaultROI may come from Reg or from an edit on another image, so it is passed
			// through checkBounds against the current one.
			roi.rect=Utilities.checkBounds(this.baseImage,roi.rect);

			this.rOIs.Add(roi);

			//update listbox entries
			this.listBoxROIs.DataSource=this.enumROIs();
			// roi.no minus one equals the new last index, which selects the ROI just added.
			this.listBoxROIs.SelectedIndex=roi.no-1;
		}

		/// <summary>removes the regionOfInteresr object to the list.
		/// </summary>
		private void removeROI()
		{
			// Uses the selected index; ButtonRemoveROIClick calls this only with a non-empty list.
			int ind=this.listBoxROIs.SelectedIndex;
			this.rOIs.RemoveAt(ind);

			this.listBoxROIs.DataSource=this.enumROIs();
			// The selection stays at the same position or moves to the new last entry: removing
			// index 2 of 3 selects index 1, and an emptied list gives -1.
			this.listBoxROIs.SelectedIndex=Math.Min(this.listBoxROIs.Items.Count-1,ind);
			this.pictureBox1.Refresh();
		}

		//ROI movement overloads:
		/// <summary>Moves the currently selected regionOfInterest.
		/// </summary>
		private void moveROI(int deltaX, int deltaY)
		{
			// A move shifts the rectangle, passes it through checkBounds and makes it the default
			// for new ROIs; the list text is not rebuilt as the position does not appear in it.
			if(this.listBoxROIs.SelectedIndex>=0)
			{
				regionOfInterest roi=this.rOIs[this.listBoxROIs.SelectedIndex] as regionOfInterest;

				int last=this.listBoxROIs.SelectedIndex;

				roi.rect.X+=deltaX;
				roi.rect.Y+=deltaY;

				roi.rect=Utilities.checkBounds(this.baseImage,roi.rect);

				this.rOIs[this.listBoxROIs.SelectedIndex]=roi;
				// The last edited rectangle becomes the template for the next New ROI and is saved
				// on closing.
				this.defaultROI=roi.rect;

				// Reassigning the selection keeps the same ROI selected after the update.
				listBoxROIs.SelectedIndex=last;
			}
			else
			{
				this.warnNoROI();
			}
		}

		/// <summary>Moves the currently selected regionOfInterest.
		/// </summary>
		private void moveROI(MouseEventArgs e)
		{
			if(this.listBoxROIs.SelectedIndex>=0)
			{
				regionOfInterest roi=this.rOIs[this.listBoxROIs.SelectedIndex] as regionOfInterest;
				Rectangle r=roi.rect;

				// The offset from the ROI's corner to the click moves the corner onto the click:
				// an ROI at (10,10) clicked at (50,30) moves by 40 and 20.
				int deltaX=e.X-r.X;
				int deltaY=e.Y-r.Y;
				this.moveROI(deltaX,deltaY);
			}
			else
			{
				this.warnNoROI();
			}
		}

		/// <summary>Resizes the currently selected regionOfInterest.
		/// </summary>
		private void resizeROI(int deltaX, int deltaY)
		{
			if(this.listBoxROIs.SelectedIndex>=0)
			{
				regionOfInterest roi=this.rOIs[this.listBoxROIs.SelectedIndex] as regionOfInterest;

				int last=this.listBoxROIs.SelectedIndex;

				// Width and height change while the top-left corner stays; the result then passes
				// through checkBounds.
				roi.rect.Width+=deltaX;
				roi.rect.Height+=deltaY;

				roi.rect=Utilities.checkBounds(this.baseImage,roi.rect);
				this.rOIs[this.listBoxROIs.SelectedIndex]=roi;
				this.defaultROI=roi.rect;

				// The list text shows the size, so it is rebuilt; rebinding can move the
				// selection, so the saved index is restored.
				listBoxROIs.DataSource=this.enumROIs();
				listBoxROIs.SelectedIndex=last;
			}
			else
			{
				this.warnNoROI();
			}
		}
		private void resizeROI(System.Drawing.Rectangle newRect)
		{
			if(this.listBoxROIs.SelectedIndex>=0)
			{
				regionOfInterest roi=this.rOIs[this.listBoxROIs.SelectedIndex] as regionOfInterest;

				int last=this.listBoxROIs.SelectedIndex;

				// The drag rectangle replaces position and size in one step.
				roi.rect=newRect;

				roi.rect=Utilities.checkBounds(this.baseImage,roi.rect);
				this.rOIs[this.listBoxROIs.SelectedIndex]=roi;
				this.defaultROI=roi.rect;
				listBoxROIs.DataSource=this.enumROIs();
				listBoxROIs.SelectedIndex=last;
			}
			else
			{
				this.warnNoROI();
			}
		}

		/// <summary>
		/// Shows the open dialog; on OK it loads the first chosen file through fileNo and starts
		/// the title timer, on Cancel it keeps the previous index.
		/// </summary>
		private void loadPictures()
		{
			// The dialog holds the chosen files before it returns, and the window repaints
			// meanwhile; until then the title reads the first file, which both lists hold.
			int no=this.fileN;
			this.fileN=Math.Min(no,0);
			if(this.openFileDialog1.ShowDialog()==DialogResult.OK)
			{
				// Because fileN is 0 or -1 here, a first load counts as upward and a reopen as
				// downward for the scan in openImageFile.
				this.fileNo=0;
				this.timer1.Enabled=true;
			}
			else
			{
				// On Cancel the index from before the dialog comes back, including -1 at startup,
				// which keeps MainFormLoad asking.
				this.fileN=no;
				this.pictureBox1.Refresh();//title as before
			}
		}

		/// <summary>
		/// Loads the current fileNo image, or on failure scans in the last travel direction until
		/// some file loads; if no selected file loads, it asks for other files until one does.
		/// </summary>
		private void openImageFile()
		{
			//reset class selection:
			this.radioButtonClass1.Checked=true;
			// Each load resets the class selection to class 1 and drops any drag.
			this.haveMouse=false;
			if(this.baseImage!=null)
			{
				// The previous image is disposed before loading the next one, and a collection is
				// forced so its memory is reclaimed before the new bitmap is allocated; nothing
				// may paint it meanwhile, as the error message below lets the window repaint.
				this.pictureBox1.Image=null;
				this.baseImage.Dispose();
				this.baseImage=null;
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			Image pic=null;
			this.timer1.Enabled=false;//do not interfere while loading
			try
			{
				//load file numbered index of current "File"
				pic=Image.FromFile(this.openFileDialog1.FileNames[this.fileNo]);
			}
			catch(Exception ex)
			{
				MessageBox.Show("An Error ocurred while attempting to load this image.\n"
					+"Probably the image file is corrupt.\n"
					+"Next image file has been loaded.","Error",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
				pic=null;
				// The scan starts from the failed index and stops when it comes back to it, so
				// each other file is tried once in the direction given by up.
				int start=this.fileN;
				while(pic==null)
				{//scan for next valid picture
					// With four files, failing on index 1 while moving up tries 2, 3 and 0; moving
					// down tries 0, 3 and 2.
					if(up)
					{
						fileN++;
					}
					else
					{
						fileN--;
					}
					if(this.fileN<0)
					{//wrap: continue with highest index:
						this.fileN=openFileDialog1.FileNames.GetLength(0)-1;
					}
					if(this.fileN>openFileDialog1.FileNames.GetLength(0)-1)
					{//wrap: continue with first index
						this.fileN=0;
					}
					if(this.fileN==start)
					{//none loads: ask for other files, as at the start
						// With no loadable file the user is asked for another selection until an
						// image is in place; the nested load has already set zoom and picture, so
						// returning here skips the rest.
						while(this.baseImage==null)
						{
							this.loadPictures();
						}
						return;
					}
					try
					{
						//attempt do import
						pic=Image.FromFile(this.openFileDialog1.FileNames[this.fileNo]);
					}
					catch(Exception e)
					{
						pic=null;//don't interrupt while loading..
					}

				}
				
			}
			//refresh current image
			this.baseImage=pic.Clone() as Image;//prepare reallife dispose()
			// The loaded image is cloned and the loaded instance disposed, so the working image is
			// a separate object from the one FromFile returned.
			pic.Dispose();
			if(this.menuItemTabReset.Checked)
			{
				// With Reset Tab Position checked, each new image starts on the ROI tab.
				this.tabControl1.SelectedIndex=0;//first tab page is ROI page
			}

			// Setting zoom resizes the picture box before the image is assigned; the setter reads
			// baseImage, which is already set.
			this.zoom=Utilities.fitImage(this.baseImage.Size,this.panel2.Size);//autozoom.

			// Assigning the image last makes the picture box show it at the new size.
			this.pictureBox1.Image=this.baseImage;//assign the new bitmap as the viewport image			
			this.timer1.Enabled=true;//release lock while loading
		}



		/// <summary>
		/// Draws the ROI being dragged: the rectangle between the two points in either drag
		/// direction, dash-dot-dotted in the ROI colour, labelled with its width and height in
		/// units at its top-left corner.
		/// </summary>
		private void drawSelectionRect(System.Drawing.Point p1,System.Drawing.Point p2, System.Drawing.Graphics g)
		{
			System.Drawing.Rectangle rect=new Rectangle();
			
			//calculate current ROI x and y position:
			if(p1.X<p2.X)
			{
				rect.X=p1.X;
				rect.Width=p2.X-p1.X;
			}
			else
			{
				rect.X=p2.X;
				rect.Width=p1.X-p2.X;
			}
			if(p1.Y<p2.Y)
			{
				rect.Y=p1.Y;
				rect.Height=p2.Y-p1.Y;
			}
			else
			{
				rect.Y=p2.Y;
				rect.Height=p1.Y-p2.Y;
			}
			//paint control elements on top of pic
			Color pColor=this.colorDialog1.Color;
			System.Drawing.Pen wPen=new Pen(pColor,1.0f);	
			wPen.DashStyle=System.Drawing.Drawing2D.DashStyle.DashDotDot;

			SolidBrush sB=new SolidBrush(pColor);
			g.DrawRectangle(wPen,rect);
			Reg.unit u=Reg.loadUnit();
			//label the area with size in original scale:
			g.DrawString(((rect.Width*u.factor)).ToString("F1")+"X"+((rect.Height*u.factor)).ToString("F1"),new Font("Verdana",18f,GraphicsUnit.Pixel),sB,rect.Location);


			wPen.Dispose();
			sB.Dispose();
		}
	
		/// <summary>
		/// Rubber band from the last point of the open outline to p, dash-dot-dotted in the shape
		/// colour.
		/// </summary>
		private void drawFreeFormLine(System.Drawing.Graphics g, Point p)
		{
			Color pColor=this.colorDialog3.Color;
			System.Drawing.Pen wPen=new Pen(pColor,1.0f);	
			wPen.DashStyle=System.Drawing.Drawing2D.DashStyle.DashDotDot;
			g.DrawLine(wPen,this.gP.GetLastPoint(),new PointF(p.X,p.Y));
			wPen.Dispose();
		}

		/// <summary>
		/// Paints the overlays for the active tab on top of the stretched image. The graphics are
		/// scaled by the zoom, so everything is drawn in image pixels: a point at (50,25) appears
		/// at (100,50) at zoom 2. Each paint also rebuilds the title and draws the ruler when it
		/// fits.
		/// </summary>
		private void PictureBox1Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Matrix prForm=this.mx();
			e.Graphics.Transform=prForm;//set transform ==draw zoomed for accuracy of pixel
			Rectangle roiRect=new Rectangle();
			
			//calculate displayed color and pen size for this instance:
			Color pColor=this.colorDialog1.Color;
			System.Drawing.Pen wPen=new Pen(pColor,1.0f);
			SolidBrush sB=new SolidBrush(wPen.Color);
			Reg.unit u=Reg.loadUnit();
			if(this.baseImage!=null)
			{//write title and ruler:
				// The title is rebuilt here on every paint as well as by the timer.
				this.Text=Utilities.showAttrib(this.zoom,this.baseImage,this.openFileDialog1.FileNames[this.fileNo].Remove(0,this.openFileDialog1.FileNames[this.fileNo].LastIndexOf(@"\")+1))+physMem;
				
				int ruler=(int) (u.ruler/u.factor);
				Rectangle rulerRect=new Rectangle(10,9,10+ruler,25);
				if(rulerRect==Utilities.checkBounds(this.baseImage,rulerRect))
				{
					e.Graphics.DrawLine(wPen,10,9,10,16);
					e.Graphics.DrawLine(wPen,10+ruler,9,10+ruler,16);
					e.Graphics.DrawLine(wPen,10,10,10+ruler,10);
					Font rFont=new Font("Verdana",18f,GraphicsUnit.Pixel);
					e.Graphics.DrawString(u.ruler.ToString()+u.name.ToString(),rFont,sB ,new Point(10,15));
					rFont.Dispose();
				}
				switch(this.tabControl1.SelectedIndex)
				{ 

					case 0:
						//while dealing with ROI properties, draw rectangles
						if(this.rOIs.Count>0)
						{
							for(int i=0;i<this.rOIs.Count;i++)
							{
								// The selected ROI is hidden while a drag redraws it, so only the
								// selection rectangle shows; otherwise it is drawn dashed and the
								// others solid.
								if(!((this.listBoxROIs.SelectedIndex==i)&&(this.haveMouse)))
								{//display currently unselected ROI's only
									if(this.listBoxROIs.SelectedIndex==i)
									{//differentiate rectangles:
										wPen.DashStyle=System.Drawing.Drawing2D.DashStyle.Dash;
									}
									else
									{
										wPen.DashStyle=System.Drawing.Drawing2D.DashStyle.Solid;
									}
									roiRect=Utilities.checkBounds(this.baseImage,(this.rOIs[i] as regionOfInterest).rect);//use temp variable=avoid null refs
									e.Graphics.DrawRectangle(wPen,roiRect);		
								}
							}
						}
						if(this.haveMouse)
						{//paint visible selection rectangle:
							// origin is the press point and last the current drag end.
							drawSelectionRect(this.origin,this.last,e.Graphics);
						}
						break;
					case 1://counter
						//draw result markers
						if(this.rOIs.Count>0)
						{
							for(int i=0;i<this.rOIs.Count;i++)
							{
								wPen.DashStyle=System.Drawing.Drawing2D.DashStyle.Solid;
								roiRect=Utilities.checkBounds(this.baseImage,(this.rOIs[i] as regionOfInterest).rect);
								e.Graphics.DrawRectangle(wPen,roiRect);
							}
						}
						
						//draw distinct markers for each region
						SolidBrush lFillCol= new SolidBrush(Color.FromArgb((int) this.numericUpDownFrameAlpha.Value,this.textBoxClass1.ForeColor));
						
						// Markers are filled squares of the label size centred on each point, in
						// the class colour at the label alpha, with one brush per class disposed
						// after its loop.
						foreach(Point p in this.class1)
						{
							int size=(int) this.numericUpDownFrameSize.Value;
							Rectangle r=Utilities.checkBounds(this.baseImage,new Rectangle(p.X-size/2,p.Y-size/2,size,size));
							
							e.Graphics.FillRectangle(lFillCol,r);
							
						}
						lFillCol.Dispose();
						lFillCol= new SolidBrush(Color.FromArgb((int) this.numericUpDownFrameAlpha.Value,this.textBoxClass2.ForeColor));
						foreach(Point p in this.class2)
						{
							int size=(int) this.numericUpDownFrameSize.Value;
							Rectangle r=Utilities.checkBounds(this.baseImage,new Rectangle(p.X-size/2,p.Y-size/2,size,size));

							e.Graphics.FillRectangle(lFillCol,r);

						}
						lFillCol.Dispose();
						lFillCol= new SolidBrush(Color.FromArgb((int) this.numericUpDownFrameAlpha.Value,this.textBoxClass3.ForeColor));
						foreach(Point p in this.class3)
						{
							int size=(int) this.numericUpDownFrameSize.Value;
							Rectangle r=Utilities.checkBounds(this.baseImage,new Rectangle(p.X-size/2,p.Y-size/2,size,size));
							e.Graphics.FillRectangle(lFillCol,r);

						}
						lFillCol.Dispose();
						lFillCol= new SolidBrush(Color.FromArgb((int) this.numericUpDownFrameAlpha.Value,this.textBoxClass4.ForeColor));
						foreach(Point p in this.class4)
						{
							int size=(int) this.numericUpDownFrameSize.Value;
							Rectangle r=Utilities.checkBounds(this.baseImage,new Rectangle(p.X-size/2,p.Y-size/2,size,size));
							e.Graphics.FillRectangle(lFillCol,r);
							
						}
						lFillCol.Dispose();
						lFillCol= new SolidBrush(Color.FromArgb((int) this.numericUpDownFrameAlpha.Value,this.textBoxClass5.ForeColor));
						foreach(Point p in this.class5)
						{
							int size=(int) this.numericUpDownFrameSize.Value;
							Rectangle r=Utilities.checkBounds(this.baseImage,new Rectangle(p.X-size/2,p.Y-size/2,size,size));
							e.Graphics.FillRectangle(lFillCol,r);
							
						}
						lFillCol.Dispose();
						lFillCol= new SolidBrush(Color.FromArgb((int) this.numericUpDownFrameAlpha.Value,this.textBoxClass6.ForeColor));
						foreach(Point p in this.class6)
						{
							int size=(int) this.numericUpDownFrameSize.Value;
							Rectangle r=Utilities.checkBounds(this.baseImage,new Rectangle(p.X-size/2,p.Y-size/2,size,size));
							e.Graphics.FillRectangle(lFillCol,r);
							
						}
						lFillCol.Dispose();
						break;	
					case 2://free measurement
						if(this.rOIs.Count>0)
						{
							for(int i=0;i<this.rOIs.Count;i++)
							{
								wPen.DashStyle=System.Drawing.Drawing2D.DashStyle.Solid;
								roiRect=Utilities.checkBounds(this.baseImage,(this.rOIs[i] as regionOfInterest).rect);
								e.Graphics.DrawRectangle(wPen,roiRect);
							}
						}
						// Outlines and numbers use the shape colour; numbers sit 20 pixels above
						// each outline's top-left corner.
						wPen.Color=this.colorDialog3.Color;
	
						//draw labels:
						foreach(mItem item in this.mItems)
						{
							e.Graphics.DrawPath(wPen,item.gPath);
							SolidBrush lBrush=new SolidBrush(wPen.Color);
							Font lFont=new Font("Verdana",18f,GraphicsUnit.Pixel);
							Rectangle lRect=Rectangle.Truncate(item.gPath.GetBounds());
							e.Graphics.DrawString(item.No.ToString("000"),lFont,lBrush,new Point(lRect.Left,lRect.Top-20));
							lBrush.Dispose();
							lFont.Dispose();
						}
						//draw path as currently set up:
						e.Graphics.DrawPath(wPen,this.gP);
						if(this.closed==false)
						{
							// While tracing, the path so far is drawn above and a line runs from
							// its last point to the mouse position held in origin.
							this.drawFreeFormLine(e.Graphics,this.origin);
						}
						break;
					case 3://Color measurement
						if(this.rOIs.Count>0)
						{
							for(int i=0;i<this.rOIs.Count;i++)
							{
								wPen.DashStyle=System.Drawing.Drawing2D.DashStyle.Solid;
								roiRect=Utilities.checkBounds(this.baseImage,(this.rOIs[i] as regionOfInterest).rect);
								e.Graphics.DrawRectangle(wPen,roiRect);
							}
						}
						// While the left button is held, the shape to be placed follows the mouse,
						// dashed, with the same truncated half-size centring as the placed shape.
						if(this.haveMouse)
						{
							wPen.Color=this.colorDialog3.Color;
							wPen.DashStyle=System.Drawing.Drawing2D.DashStyle.Dash;
							
							if(this.radioButtonEllipse.Checked)
							{
								e.Graphics.DrawEllipse(wPen,this.origin.X-(int)(this.numericUpDownShpWidth.Value/2),this.origin.Y-(int)(this.numericUpDownShpHeight.Value/2),(int)this.numericUpDownShpWidth.Value,(int)this.numericUpDownShpHeight.Value);
							}
							else
							{
								e.Graphics.DrawRectangle(wPen,this.origin.X-(int)(this.numericUpDownShpWidth.Value/2),this.origin.Y-(int)(this.numericUpDownShpHeight.Value/2),(int)this.numericUpDownShpWidth.Value,(int)this.numericUpDownShpHeight.Value);
							}
						}
						wPen.Color=this.colorDialog3.Color;
						wPen.DashStyle=System.Drawing.Drawing2D.DashStyle.Solid;
						//draw labels:
						foreach(sItem item in this.shapes)
						{
							e.Graphics.DrawPath(wPen,item.gPath);
							SolidBrush lBrush=new SolidBrush(wPen.Color);
							Font lFont=new Font("Verdana",18f,GraphicsUnit.Pixel);
							Rectangle lRect=Rectangle.Truncate(item.gPath.GetBounds());
							e.Graphics.DrawString(item.No.ToString("000"),lFont,lBrush,new Point(lRect.Left,lRect.Top-20));
							lBrush.Dispose();
							lFont.Dispose();
						}
						break;
				}
			}
			wPen.Dispose();
			sB.Dispose();
			prForm.Dispose();
		}

		/// <summary>
		/// Preview of the shape settings at the current zoom, centred in the panel, with its size
		/// in units at the top left and a faint "Preview" watermark.
		/// </summary>
		private void PanelPreviewPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Pen p=new Pen(this.colorDialog3.Color);
			Reg.unit u=Reg.loadUnit();
			if(this.radioButtonEllipse.Checked)
			{
				// The preview is centred on the panel, on its width and its height, and scales the
				// shape by the current zoom.
				e.Graphics.DrawEllipse(p,this.panelPreview.ClientSize.Width/2-(int)(this.numericUpDownShpWidth.Value/2)*this.zoom,this.panelPreview.ClientSize.Height/2-(int)(this.numericUpDownShpHeight.Value/2)*this.zoom,(int) this.numericUpDownShpWidth.Value*this.zoom, (int) this.numericUpDownShpHeight.Value*this.zoom);
			}
			else
			{
				e.Graphics.DrawRectangle(p,this.panelPreview.ClientSize.Width/2-(int)(this.numericUpDownShpWidth.Value/2)*this.zoom,this.panelPreview.ClientSize.Height/2-(int)(this.numericUpDownShpHeight.Value/2)*this.zoom,(int) this.numericUpDownShpWidth.Value*this.zoom, (int) this.numericUpDownShpHeight.Value*this.zoom);
			}
			SolidBrush sB=new SolidBrush(p.Color);
			e.Graphics.DrawString(((int) this.numericUpDownShpWidth.Value*u.factor).ToString("F1")+"X"+((int) this.numericUpDownShpHeight.Value*u.factor).ToString("F1")+u.name,new Font("Verdana",18f,GraphicsUnit.Pixel),sB,0,0);
			// Alpha 32 of 255 makes the watermark text about 12 percent opaque.
			sB.Color=Color.FromArgb(32,p.Color.R,p.Color.G,p.Color.B);
			e.Graphics.DrawString("Preview",new Font("Verdana",23f,GraphicsUnit.Pixel),sB,0,28);
			p.Dispose();
			sB.Dispose();
		}

		private void warnNoROI()
		{
			MessageBox.Show("\tPlease select a Region of interest you would like to manipulate first!\n"+
				" If you did not create a Region of interest yet please do so by clicking the 'New ROI' button!",
				"No ROI selected",MessageBoxButtons.OK,MessageBoxIcon.Warning);
		}

		private void warnNoROI2()
		{
			MessageBox.Show("There is no region of interest available!"+
				" To start auto detection at least one valid region of interest is required.\n"+
				"\t Please create one by pressing the 'New ROI' button on the 'Regions of interest' tab!",
				"No ROI available",MessageBoxButtons.OK,MessageBoxIcon.Warning);
		}


		/// <summary>
		/// Builds the count report as lines: a Total block with one line per non-empty class, then
		/// for each ROI a block counting the markers of each non-empty class that fall in it.
		/// Counts are four digits with a tab before the class name, e.g. 0012.
		/// </summary>
		private ArrayList countResults()
		{
			ArrayList results=new ArrayList();
			int instances=0;
			// A marker counts for an ROI when the size by size square with its top-left at the
			// marker point intersects the ROI rectangle.
			Size s=new Size((int) this.numericUpDownFrameSize.Value,(int) this.numericUpDownFrameSize.Value);
			results.Add("Total:");
			if(this.class1.Count>0)
			{
				results.Add(this.class1.Count.ToString("0000")+@"	"+this.textBoxClass1.Text);
			}
			if(this.class2.Count>0)
			{
				results.Add(this.class2.Count.ToString("0000")+@"	"+this.textBoxClass2.Text);
			}
			if(this.class3.Count>0)
			{
				results.Add(this.class3.Count.ToString("0000")+@"	"+this.textBoxClass3.Text);
			}
			if(this.class4.Count>0)
			{
				results.Add(this.class4.Count.ToString("0000")+@"	"+this.textBoxClass4.Text);
			}
			if(this.class5.Count>0)
			{
				results.Add(this.class5.Count.ToString("0000")+@"	"+this.textBoxClass5.Text);
			}
			if(this.class6.Count>0)
			{
				results.Add(this.class6.Count.ToString("0000")+@"	"+this.textBoxClass6.Text);
			}
			//check particles against ROIs:
			results.Add("");
			// Loops over the list entries, which match rOIs index for index.
			for(int a=0;a<this.listBoxROIs.Items.Count;a++)
			{
				// Each block is headed with the ROI number shown in the ROI list.
				results.Add("ROI-"+(this.rOIs[a] as regionOfInterest).no.ToString()+":");
				if(this.class1.Count>0)
				{
					instances=0;
					foreach(Point p in this.class1)
					{
						// With size 8 and an ROI at (100,100,50,50), a marker at (95,95) covers 95
						// to 103 and counts, while one at (90,90) ends at 98 and does not.
						if((this.rOIs[a] as regionOfInterest).rect.IntersectsWith(new Rectangle(p,s)))
						{
							instances++;
						}
					}
					results.Add(instances.ToString("0000")+@"	"+this.textBoxClass1.Text);
				}
				if(this.class2.Count>0)
				{
					instances=0;
					foreach(Point p in this.class2)
					{
						if((this.rOIs[a] as regionOfInterest).rect.IntersectsWith(new Rectangle(p,s)))
						{
							instances++;
						}
					}
					results.Add(instances.ToString("0000")+@"	"+this.textBoxClass2.Text);
				}
				if(this.class3.Count>0)
				{
					instances=0;
					foreach(Point p in this.class3)
					{
						if((this.rOIs[a] as regionOfInterest).rect.IntersectsWith(new Rectangle(p,s)))
						{
							instances++;
						}
					}
					results.Add(instances.ToString("0000")+@"	"+this.textBoxClass3.Text);
				}
				if(this.class4.Count>0)
				{
					instances=0;
					foreach(Point p in this.class4)
					{
						if((this.rOIs[a] as regionOfInterest).rect.IntersectsWith(new Rectangle(p,s)))
						{
							instances++;
						}
					}
					results.Add(instances.ToString("0000")+@"	"+this.textBoxClass4.Text);
				}
				if(this.class5.Count>0)
				{
					instances=0;
					foreach(Point p in this.class5)
					{
						if((this.rOIs[a] as regionOfInterest).rect.IntersectsWith(new Rectangle(p,s)))
						{
							instances++;
						}
					}
					results.Add(instances.ToString("0000")+@"	"+this.textBoxClass5.Text);
				}
				if(this.class6.Count>0)
				{
					instances=0;
					foreach(Point p in this.class6)
					{
						if((this.rOIs[a] as regionOfInterest).rect.IntersectsWith(new Rectangle(p,s)))
						{
							instances++;
						}
					}
					results.Add(instances.ToString("0000")+@"	"+this.textBoxClass6.Text);
				}
				results.Add("");
			}
			return results;
		}

		/// <summary>
		/// Measures the outline just closed in gP. Area comes from the region's scan rectangles,
		/// perimeter from the distances between path points, and mean, median and standard
		/// deviation of each colour channel from every pixel inside. The new mItem is added and gP
		/// reset in the finally block even when a step fails.
		/// </summary>
		private void measureItem()
		{
			this.fw=new FormWait("Calculating, please wait...");
			fw.Show();
			fw.Refresh();
			// Activating the main form after showing the wait window brings the main window back
			// to the front for the measurement.
			this.Activate();

			Reg.unit u=Reg.loadUnit();
			mItem item=new mItem();
			item.gPath=(this.gP.Clone()) as System.Drawing.Drawing2D.GraphicsPath;
			item.No=this.mItems.Count+1;
			ArrayList reds=new ArrayList();
			ArrayList greens=new ArrayList();
			ArrayList blues=new ArrayList();
			// The region turns the outline into whole scan rectangles of pixels; both the area and
			// the pixel sampling use them.
			Region lRegion=new Region(item.gPath);//use for indetermination of included pixels
			item.area=0.0;

			try
			{
				foreach(RectangleF r in lRegion.GetRegionScans(new System.Drawing.Drawing2D.Matrix()))
				{
					System.Windows.Forms.Application.DoEvents();
					// Area counts pixels scaled twice by factor: a 10 by 20 pixel scan at factor
					// 0.5 adds 50 unit^2.
					item.area+=(r.Width*u.factor)*(r.Height*u.factor);
				}
				item.perimeter=0.0;
				PointF oldPt=new PointF(0.0f,0.0f);
				PointF[] ps=item.gPath.PathPoints;
				// Starting from the last point adds the closing segment from the end back to the
				// start.
				for(int j=0;j<ps.GetLength(0);j++)
				{
					System.Windows.Forms.Application.DoEvents();
					if(j==0)
					{
						// Points (0,0), (3,0) and (3,4) give 5 + 3 + 4 = 12 at factor 1.
						oldPt=item.gPath.GetLastPoint();
					}
					item.perimeter+=Math.Sqrt(Math.Pow(Math.Abs(oldPt.X-ps[j].X)*u.factor,2)+Math.Pow(Math.Abs(oldPt.Y-ps[j].Y)*u.factor,2));
					oldPt=ps[j];
				}
				item.meanCol=Color.Black;item.medianCol=Color.Black;item.sdCol=Color.Black;//initialize with dummys=black as excempting color
				Color tempCol;
				decimal mR=0;decimal mG=0; decimal mB=0;
				
				foreach(RectangleF r in lRegion.GetRegionScans(new System.Drawing.Drawing2D.Matrix()))
				{
					Rectangle tempRect=Rectangle.Truncate(r);
			
					for(int y=0;y<tempRect.Height;y++)
					{
						for(int x=0;x<tempRect.Width;x++)
						{
							System.Windows.Forms.Application.DoEvents();
							tempCol=(this.baseImage as Bitmap).GetPixel(tempRect.X+x,tempRect.Y+y);
							// Each channel byte is boxed into its ArrayList; the casts to byte
							// below unbox them, which needs that exact type.
							reds.Add(tempCol.R);
							mR+=tempCol.R;
							greens.Add(tempCol.G);
							mG+=tempCol.G;
							blues.Add(tempCol.B);
							mB+=tempCol.B;
						}
					}
				}
				// Sorting each channel separately gives a median per channel, so the median colour
				// need not occur in the outline.
				reds.Sort();
				System.Windows.Forms.Application.DoEvents();
				greens.Sort();
				System.Windows.Forms.Application.DoEvents();
				blues.Sort();
				System.Windows.Forms.Application.DoEvents();
				// Odd counts take the middle entry; even counts average the two middle ones and
				// truncate, so reds 10, 20, 30, 41 give (20 + 30) / 2 = 25.
				if(reds.Count%2==1)
				{
					byte R=(byte) reds[(reds.Count-1)/2];
					byte G=(byte) greens[(greens.Count-1)/2];
					byte B=(byte) blues[(blues.Count-1)/2];
					item.medianCol=Color.FromArgb(R,G,B);
				}
				else
				{
					// The two bytes add as int, so 255 + 255 = 510 halves to 255 without overflow.
					byte R=(byte)(((byte)reds[reds.Count/2]+((byte)reds[reds.Count/2-1]))/2);
					byte G=(byte)(((byte)greens[greens.Count/2]+((byte)greens[greens.Count/2-1]))/2);
					byte B=(byte)(((byte)blues[blues.Count/2]+((byte)blues[blues.Count/2-1]))/2);
					item.medianCol=Color.FromArgb(R,G,B);
				}
				
				// Means divide the decimal sums and truncate to byte: a sum of 101 over 2 pixels
				// gives 50.
				byte RR=(byte)(mR/reds.Count);
				byte GG=(byte)(mG/greens.Count);
				byte BB=(byte)(mB/blues.Count);
				item.meanCol=Color.FromArgb(RR,GG,BB);
				
				// Standard deviation divides by the pixel count, not count minus one, around the
				// truncated mean: values 10 and 20 give mean 15 and deviation 5.
				decimal sR=0;
				decimal sG=0;
				decimal sB=0;
				foreach(byte b in reds)
				{
					sR+=(decimal) Math.Pow(b-item.meanCol.R,2);
					System.Windows.Forms.Application.DoEvents();
				}
				foreach(byte b in greens)
				{
					sG+=(decimal) Math.Pow(b-item.meanCol.G,2);
					System.Windows.Forms.Application.DoEvents();
				}
				foreach(byte b in blues)
				{
					sB+=(decimal) Math.Pow(b-item.meanCol.B,2);
					System.Windows.Forms.Application.DoEvents();
				}
				RR=(byte) Math.Sqrt((double) (sR/reds.Count));
				GG=(byte) Math.Sqrt((double) (sG/greens.Count));
				BB=(byte) Math.Sqrt((double) (sB/blues.Count));
				item.sdCol=Color.FromArgb(RR,GG,BB);

			}
			catch(Exception e)
			{
				// An ArgumentOutOfRangeException is rethrown to the caller after the finally block
				// runs; any other exception is shown and the item keeps the values reached so far.
				if(e.GetType().FullName!= "System.ArgumentOutOfRangeException")//don't handle RegionData-loops:
				{
					MessageBox.Show(e.Message,e.GetType().ToString(),MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
				}
				else
				{
					throw(e);
				}
			}
			finally
			{
				// The item is stored even after a failure, so numbering continues with the next
				// outline.
				this.mItems.Add(item);//add this path to the pool for possible further measurements.
				this.gP.Reset();//clear old path
				fw.Close();
				lRegion.Dispose();
				reds.Clear();
				greens.Clear();
				blues.Clear();
			}
		}

		/// <summary>
		/// Builds the measure report: when items exist, a TOTAL block with the mean of the items'
		/// mean colours and the mean, standard deviation and median of area and perimeter, then a
		/// brace-delimited block per item with its area, perimeter and colour statistics.
		/// </summary>
		private ArrayList itemResults()
		{
			ArrayList results=new ArrayList();
			Reg.unit u=Reg.loadUnit();

			if(this.mItems.Count>0)
			{//calculate total mean and standard deviation:
				ArrayList lAreas= new ArrayList();
				ArrayList lPeri= new ArrayList();
				double sumR=0;//sums of the items' mean colours
				double sumG=0;
				double sumB=0;
				decimal sumArea=0;
				decimal sumPeri=0;
				foreach(mItem mI in this.mItems)
				{
					sumArea+=(decimal) mI.area;
					lAreas.Add(mI.area);
					sumPeri+=(decimal) mI.perimeter;
					lPeri.Add(mI.perimeter);
					
					sumR+=mI.meanCol.R;
					sumG+=mI.meanCol.G;
					sumB+=mI.meanCol.B;
				}
				// Sums are accumulated as decimal and divided by the item count for the overall
				// means.
				double A=(double) (sumArea/this.mItems.Count);	
				double P=(double) (sumPeri/this.mItems.Count);
				//calculate median values of the all values:
				lAreas.Sort();System.Windows.Forms.Application.DoEvents();
				double M_A=0;
				if(lAreas.Count%2==1)
				{
					M_A=(double) lAreas[(lAreas.Count-1)/2];
				}
				else
				{
					// For an even count the median averages indices Count/2 and (Count-1)/2: areas
					// 1, 2, 3, 10 give (3 + 2) / 2 = 2.5.
					M_A=(((double) lAreas[lAreas.Count/2])+((double) lAreas[(lAreas.Count-1)/2]))/2;
				}
				lPeri.Sort();System.Windows.Forms.Application.DoEvents();
				double M_P=0;
				if(lPeri.Count%2==1)
				{
					M_P=(double) lPeri[(lPeri.Count-1)/2];
				}
				else
				{
					M_P=(((double) lPeri[lPeri.Count/2])+((double) lPeri[(lPeri.Count-1)/2]))/2;
				}
				//calculate standard deviation of all values:
				sumArea=0;
				sumPeri=0;
				foreach(double d in lAreas)
				{
					sumArea+=(decimal) System.Math.Pow(d-A,2);
					System.Windows.Forms.Application.DoEvents();
				}
				// Population standard deviation across items, the same form as within an item.
				double SdA=System.Math.Sqrt((double) (sumArea/lAreas.Count));
				foreach(double d in lPeri)
				{
					sumPeri+=(decimal) System.Math.Pow(d-P,2);
					System.Windows.Forms.Application.DoEvents();
				}
				double SdP=System.Math.Sqrt((double) (sumPeri/lPeri.Count));
	
				// The overall colour is the mean of the per-item means, truncated to int, not a
				// mean over all pixels.
				int R=(int) (sumR/this.mItems.Count);//calc mean of all mean values
				int G=(int) (sumG/this.mItems.Count);
				int Bl=(int) (sumB/this.mItems.Count);

				Color meanCol=Color.FromArgb(R,G,Bl);
				results.Add("===================");
				results.Add("TOTAL:");
				results.Add("RGB-Color");
				results.Add(" "+meanCol.R.ToString("000")+"-"+meanCol.G.ToString("000")+"-"+meanCol.B.ToString("000"));
				results.Add("(mean of the mean)");
				results.Add("");

				results.Add("Area");
				results.Add("mean	:"+A.ToString("F2"));
				results.Add("s.d.	:"+SdA.ToString("F2"));
				results.Add("median	:"+M_A.ToString("F2"));
				results.Add("");

				results.Add("Perimeter");
				results.Add("mean	:"+P.ToString("F2"));
				results.Add("s.d.	:"+SdP.ToString("F2"));
				results.Add("median	:"+M_P.ToString("F2"));
				results.Add("===================");
				results.Add("");

				//reclaim memory:
				lAreas.Clear();
				lPeri.Clear();
			}
			foreach(mItem item in this.mItems)
			{
				results.Add("{");
				results.Add("ITEM-"+item.No.ToString("000")+":");
				results.Add("Area	: "+item.area.ToString("F2")+" "+u.name+"^2");
				results.Add("Perimeter	: "+item.perimeter.ToString("F2")+" "+u.name);
				results.Add("");
				results.Add("RGB-Color");
				results.Add("mean	: "+item.meanCol.R.ToString("000")+"-"+item.meanCol.G.ToString("000")+"-"+item.meanCol.B.ToString("000"));
				results.Add("s.d.	: "+item.sdCol.R.ToString("000")+"-"+item.sdCol.G.ToString("000")+"-"+item.sdCol.B.ToString("000"));
				results.Add("median	: "+item.medianCol.R.ToString("000")+"-"+item.medianCol.G.ToString("000")+"-"+item.medianCol.B.ToString("000"));
				results.Add("}");
				results.Add("");
			}
			return results;
		}


		/// <summary>
		/// Colour statistics for the shape in gP, computed the same way as in measureItem but
		/// without area or perimeter.
		/// </summary>
		private void measureShape()
		{
			this.fw=new FormWait("Calculating, please wait...");
			fw.Show();
			fw.Refresh();
			this.Activate();

			sItem item=new sItem();
			item.gPath=(this.gP.Clone()) as System.Drawing.Drawing2D.GraphicsPath;
			item.No=this.shapes.Count+1;
			ArrayList reds=new ArrayList();
			ArrayList greens=new ArrayList();
			ArrayList blues=new ArrayList();
			Region lRegion=new Region(item.gPath);//use for indetermination of included pixels
			// A shape that runs off the image samples only the pixels inside it.
			lRegion.Intersect(new Rectangle(0,0,this.baseImage.Width,this.baseImage.Height));
			
			try
			{
				item.meanCol=Color.Black;item.medianCol=Color.Black;item.sdCol=Color.Black;//initialize with dummys=black as excempting color
				Color tempCol;
				decimal mR=0;decimal mG=0; decimal mB=0;
				
				foreach(RectangleF r in lRegion.GetRegionScans(new System.Drawing.Drawing2D.Matrix()))
				{
					Rectangle tempRect=Rectangle.Truncate(r);
			
					for(int y=0;y<tempRect.Height;y++)
					{
						for(int x=0;x<tempRect.Width;x++)
						{
							System.Windows.Forms.Application.DoEvents();
							tempCol=(this.baseImage as Bitmap).GetPixel(tempRect.X+x,tempRect.Y+y);
							reds.Add(tempCol.R);
							mR+=tempCol.R;
							greens.Add(tempCol.G);
							mG+=tempCol.G;
							blues.Add(tempCol.B);
							mB+=tempCol.B;
						}
					}
				}
				reds.Sort();
				System.Windows.Forms.Application.DoEvents();
				greens.Sort();
				System.Windows.Forms.Application.DoEvents();
				blues.Sort();
				System.Windows.Forms.Application.DoEvents();
				//probably not the fastest possible implementation!
				if(reds.Count%2==1)
				{
					byte R=(byte) reds[(reds.Count-1)/2];
					byte G=(byte) greens[(greens.Count-1)/2];
					byte B=(byte) blues[(blues.Count-1)/2];
					item.medianCol=Color.FromArgb(R,G,B);
				}
				else
				{
					byte R=(byte)(((byte)reds[reds.Count/2]+((byte)reds[reds.Count/2-1]))/2);
					byte G=(byte)(((byte)greens[greens.Count/2]+((byte)greens[greens.Count/2-1]))/2);
					byte B=(byte)(((byte)blues[blues.Count/2]+((byte)blues[blues.Count/2-1]))/2);
					item.medianCol=Color.FromArgb(R,G,B);
				}
				
				byte RR=(byte)(mR/reds.Count);
				byte GG=(byte)(mG/greens.Count);
				byte BB=(byte)(mB/blues.Count);
				item.meanCol=Color.FromArgb(RR,GG,BB);
				
				decimal sR=0;
				decimal sG=0;
				decimal sB=0;
				foreach(byte b in reds)
				{
					sR+=(decimal) Math.Pow(b-item.meanCol.R,2);
					System.Windows.Forms.Application.DoEvents();
				}
				foreach(byte b in greens)
				{
					sG+=(decimal) Math.Pow(b-item.meanCol.G,2);
					System.Windows.Forms.Application.DoEvents();
				}
				foreach(byte b in blues)
				{
					sB+=(decimal) Math.Pow(b-item.meanCol.B,2);
					System.Windows.Forms.Application.DoEvents();
				}
				RR=(byte) Math.Sqrt((double) (sR/reds.Count));
				GG=(byte) Math.Sqrt((double) (sG/greens.Count));
				BB=(byte) Math.Sqrt((double) (sB/blues.Count));
				item.sdCol=Color.FromArgb(RR,GG,BB);

			}
			catch(Exception e)
			{
				if(e.GetType().FullName!= "System.ArgumentOutOfRangeException")//don't handle RegionData-loops:
				{
					MessageBox.Show(e.Message,e.GetType().ToString(),MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
				}
				else
				{
					throw(e);
				}
			}
			finally
			{
				// As in measureItem, the shape is stored and gP reset even when a step failed.
				this.shapes.Add(item);//add this path to the pool for possible further measurements.
				this.gP.Reset();//clear old path
				fw.Close();
				lRegion.Dispose();
				reds.Clear();
				greens.Clear();
				blues.Clear();
			}
		}

		/// <summary>
		/// Shape report: a TOTAL block with the mean of the shapes' mean colours when any exist,
		/// then one block per shape with its mean, standard deviation and median colour as
		/// three-digit channels, e.g. 012-200-045.
		/// </summary>
		private ArrayList shapeResults()
		{
			ArrayList results=new ArrayList();
			
			if(this.shapes.Count>0)
			{//calculate total mean and standard deviation:
				double sumR=0;//sums of the items' mean colours
				double sumG=0;
				double sumB=0;
				foreach(sItem mI in this.shapes)
				{
					
					sumR+=mI.meanCol.R;
					sumG+=mI.meanCol.G;
					sumB+=mI.meanCol.B;
				}
				int R=(int) (sumR/this.shapes.Count);//calc mean of all values
				int G=(int) (sumG/this.shapes.Count);
				int Bl=(int) (sumB/this.shapes.Count);

				Color meanCol=Color.FromArgb(R,G,Bl);
				
				results.Add("===================");
				results.Add("TOTAL:");
				results.Add("RGB-Color");
				results.Add(" "+meanCol.R.ToString("000")+"-"+meanCol.G.ToString("000")+"-"+meanCol.B.ToString("000"));
				results.Add("(mean of the mean)");
				results.Add("===================");
				results.Add("");
			}
			foreach(sItem item in this.shapes)
			{
				results.Add("{");
				results.Add("SHAPE-"+item.No.ToString("000")+":");
				results.Add("RGB-Color");
				results.Add("mean	: "+item.meanCol.R.ToString("000")+"-"+item.meanCol.G.ToString("000")+"-"+item.meanCol.B.ToString("000"));
				results.Add("s.d.	: "+item.sdCol.R.ToString("000")+"-"+item.sdCol.G.ToString("000")+"-"+item.sdCol.B.ToString("000"));
				results.Add("median	: "+item.medianCol.R.ToString("000")+"-"+item.medianCol.G.ToString("000")+"-"+item.medianCol.B.ToString("000"));
				results.Add("}");
				results.Add("");
			}
			return results;
		}

		/// <summary>
		/// Each clear method empties one result set and unbinds its list box; the Done buttons call
		/// all three.
		/// </summary>
		private void clearCountResults()
		{
			this.class1.Clear();
			this.class2.Clear();
			this.class3.Clear();
			this.class4.Clear();
			this.class5.Clear();
			this.class6.Clear();
	
			// Setting the DataSource to null empties the displayed list without building a new
			// results list.
			this.listBoxCount.DataSource=null;		
		}
		private void clearItemResults()
		{
			this.mItems.Clear();
			this.listBoxMeasure.DataSource=null;
		}
		private void clearShapeResults()
		{
			this.shapes.Clear();
			this.listBoxColor.DataSource=null;
		}

		/// <summary>
		/// Removes every marker of any class near the click and refreshes the count list. The click
		/// spans an 8 by 8 square from the point, and a marker is hit when that square meets the
		/// size by size square with its top-left at the marker.
		/// </summary>
		private void removeLabel(System.Windows.Forms.MouseEventArgs e)
		{
			int size=(int) this.numericUpDownFrameSize.Value;
			// With size 8, a click at (50,50) covers 50 to 58 and removes a marker at (45,45),
			// whose square covers 45 to 53.
			Rectangle r=new Rectangle(e.X,e.Y,8,8);
			
			// Looping over an array copy lets Remove change the list inside the loop; Remove
			// deletes the first equal point, and each duplicate in the copy removes one more, so
			// every hit duplicate goes.
			foreach(Point p in this.class1.ToArray())
			{
				if(r.IntersectsWith(new Rectangle(p.X,p.Y,size,size)))
				{
					this.class1.Remove(p);
				}
			}
			foreach(Point p in this.class2.ToArray())
			{
				if(r.IntersectsWith(new Rectangle(p.X,p.Y,size,size)))
				{
					this.class2.Remove(p);
				}
			}
			foreach(Point p in this.class3.ToArray())
			{
				if(r.IntersectsWith(new Rectangle(p.X,p.Y,size,size)))
				{
					this.class3.Remove(p);
				}
			}
			foreach(Point p in this.class4.ToArray())
			{
				if(r.IntersectsWith(new Rectangle(p.X,p.Y,size,size)))
				{
					this.class4.Remove(p);
				}
			}
			foreach(Point p in this.class5.ToArray())
			{
				if(r.IntersectsWith(new Rectangle(p.X,p.Y,size,size)))
				{
					this.class5.Remove(p);
				}
			}
			foreach(Point p in this.class6.ToArray())
			{
				if(r.IntersectsWith(new Rectangle(p.X,p.Y,size,size)))
				{
					this.class6.Remove(p);
				}
			}
			
			this.pictureBox1.Refresh();
			this.listBoxCount.DataSource=this.countResults();
			this.listBoxCount.SelectedIndex=listBoxCount.Items.Count-1;
		}

		/// <summary>
		/// Adds the click point to the class whose radio button is checked, then rebinds the count
		/// list and selects its last line.
		/// </summary>
		private void addLabel(System.Windows.Forms.MouseEventArgs e)
		{			
			Point p=new Point(e.X,e.Y);
			if(this.radioButtonClass1.Checked)
			{
				this.class1.Add(p);
			}
			if(this.radioButtonClass2.Checked)
			{
				this.class2.Add(p);
			}
			if(this.radioButtonClass3.Checked)
			{
				this.class3.Add(p);
			}
			if(this.radioButtonClass4.Checked)
			{
				this.class4.Add(p);
			}
			if(this.radioButtonClass5.Checked)
			{
				this.class5.Add(p);
			}
			if(this.radioButtonClass6.Checked)
			{
				this.class6.Add(p);
			}
			this.listBoxCount.DataSource=this.countResults();
			this.listBoxCount.SelectedIndex=listBoxCount.Items.Count-1;
		}

		/// <summary>
		/// Scale-only matrix for the current zoom with no translation; the panel scrolls the
		/// picture box itself.
		/// </summary>
		private Matrix mx()
		{
			return new Matrix(this.zoom,0f,0f,this.zoom,0f,0f);
		}

		private Point retrace(MouseEventArgs e)
		{
			return this.retrace(new Point(e.X,e.Y));
		}

		/// <summary>
		/// The inverted zoom matrix maps picture box pixels back to image pixels: (100,50) at zoom
		/// 2 gives (50,25). The point is converted in place through a one-element array.
		/// </summary>
		private Point retrace(Point pt)
		{
			Matrix m=this.mx();
			m.Invert();
			Point[] pts={pt};
			m.TransformPoints(pts);
			m.Dispose();
			return pts[0];
		}

		/// <summary>
		/// Resizes the picture box to the zoomed image and keeps the same relative scroll position.
		/// </summary>
		private void resizePictureBox()
		{
			this.pictureBox1.SuspendLayout();
			this.panel2.SuspendLayout();

			PointF tPt;
			Point ptt=this.panel2.AutoScrollPosition;
			// AutoScrollPosition reads back negative, so it is negated and divided by the old
			// size: 250 pixels into a 1000-pixel box is 0.25, which becomes 500 in a 2000-pixel
			// box.
			tPt=new PointF((float) (-ptt.X)/(float) this.pictureBox1.Width,(float) (-this.panel2.AutoScrollPosition.Y)/(float) this.pictureBox1.Height);
	
			this.pictureBox1.Size=new Size((int) (this.zoom*this.baseImage.Width),(int) (this.zoom*this.baseImage.Height));

			this.panel2.AutoScrollMinSize=this.pictureBox1.Size;
						
			this.panel2.AutoScrollPosition=new Point((int) (tPt.X*this.panel2.AutoScrollMinSize.Width),(int) (tPt.Y*this.panel2.AutoScrollMinSize.Height));

			this.panel2.ResumeLayout();
			this.pictureBox1.ResumeLayout();
		}

		/// <summary>
		/// Copies the mouse event with its position converted to image pixels; button, click count
		/// and wheel delta stay the same.
		/// </summary>
		private MouseEventArgs rebuild(MouseEventArgs e)
		{
			return new MouseEventArgs(e.Button,e.Clicks,this.retrace(e).X,this.retrace(e).Y,e.Delta);
		}

//label generation management
		/// <summary>A color-measured shape.
		/// </summary>
		public class sItem
		{
			/// <summary>
			/// Path of the placed shape in image pixels, used for hit testing, drawing and the
			/// label position.
			/// </summary>
			public System.Drawing.Drawing2D.GraphicsPath gPath;
			/// <summary>
			/// Number shown beside the shape, kept equal to its list position plus one.
			/// </summary>
			public int No;
			public Color meanCol;
			public Color sdCol;
			public Color medianCol;
		}

		/// <summary>A measured free-form item.
		/// </summary>
		public class mItem
		{
			/// <summary>
			/// Closed outline in image pixels, cloned from gP.
			/// </summary>
			public System.Drawing.Drawing2D.GraphicsPath gPath;
			public int No;
			/// <summary>
			/// Perimeter in units and area in unit^2 at the time of measuring; a later unit change
			/// does not recompute them.
			/// </summary>
			public double perimeter;
			public double area;
			public Color meanCol;
			public Color sdCol;
			public Color medianCol;
		}
		/// <summary>A small structure to hold relevant data
		/// </summary>
		public class regionOfInterest
		{
			/// <summary>
			/// Number shown as ROI-n in lists and reports, set to the list count plus one on
			/// creation.
			/// </summary>
			public int no;
			/// <summary>
			/// Rectangle in image pixels.
			/// </summary>
			public Rectangle rect;
		}
	}
}
