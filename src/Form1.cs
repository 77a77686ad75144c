/*
 * Runs a single-window Windows Forms tool for writing a timecoded text log against a running
 * clock, with the form itself holding all of the state. A one-second timer turns the wall-clock
 * time since logging began, plus a minutes-and-seconds offset, into the shared counter. The
 * template buttons, the two hand-entry rows and their Enter keys all read that counter and append
 * a line to the Log box. The caption of LogStart is the only record of whether logging is stopped,
 * running or paused, and every write path checks it. Saving writes the Log text to a file chosen
 * through a dialog, and the template texts, seconds offset and checkbox are kept in application
 * settings between runs.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using static System.Math;

namespace Dogagan_Note
{
	/// <summary>
	/// The main window, whose controls come from InitializeComponent and whose logging, saving,
	/// undo and settings handling all live in this class.
	/// </summary>
	public class Form1 : Form
	{
		/// <summary>
		/// Container that owns the menu and the timer, so that Dispose releases them together.
		/// </summary>
		private IContainer components;
		[AccessedThroughProperty("Log")]
		private TextBox _Log;
		[AccessedThroughProperty("Label2")]
		private Label _Label2;
		[AccessedThroughProperty("LogStart")]
		private Button _LogStart;
		[AccessedThroughProperty("MainMenu1")]
		private MainMenu _MainMenu1;
		[AccessedThroughProperty("MenuItem1")]
		private MenuItem _MenuItem1;
		[AccessedThroughProperty("MenuItem2")]
		private MenuItem _MenuItem2;
		[AccessedThroughProperty("MenuItem3")]
		private MenuItem _MenuItem3;
		[AccessedThroughProperty("GroupBox1")]
		private GroupBox _GroupBox1;
		[AccessedThroughProperty("Button7")]
		private Button _Button7;
		[AccessedThroughProperty("TextBox6")]
		private TextBox _TextBox6;
		[AccessedThroughProperty("Button6")]
		private Button _Button6;
		[AccessedThroughProperty("TextBox5")]
		private TextBox _TextBox5;
		[AccessedThroughProperty("Button5")]
		private Button _Button5;
		[AccessedThroughProperty("TextBox4")]
		private TextBox _TextBox4;
		[AccessedThroughProperty("Button4")]
		private Button _Button4;
		[AccessedThroughProperty("TextBox3")]
		private TextBox _TextBox3;
		[AccessedThroughProperty("Button3")]
		private Button _Button3;
		[AccessedThroughProperty("TextBox2")]
		private TextBox _TextBox2;
		[AccessedThroughProperty("Button2")]
		private Button _Button2;
		[AccessedThroughProperty("TextBox1")]
		private TextBox _TextBox1;
		[AccessedThroughProperty("GroupBox2")]
		private GroupBox _GroupBox2;
		[AccessedThroughProperty("Label3")]
		private Label _Label3;
		[AccessedThroughProperty("Label1")]
		private Label _Label1;
		[AccessedThroughProperty("Button1")]
		private Button _Button1;
		[AccessedThroughProperty("SaveFileDialog1")]
		private SaveFileDialog _SaveFileDialog1;
		[AccessedThroughProperty("OpenFileDialog1")]
		private OpenFileDialog _OpenFileDialog1;
		[AccessedThroughProperty("MenuItem5")]
		private MenuItem _MenuItem5;
		[AccessedThroughProperty("MenuItem6")]
		private MenuItem _MenuItem6;
		[AccessedThroughProperty("Timer1")]
		private Timer _Timer1;
		[AccessedThroughProperty("Button8")]
		private Button _Button8;
		[AccessedThroughProperty("CB_VSA")]
		private CheckBox _CB_VSA;
		[AccessedThroughProperty("Offset")]
		private NumericUpDown _Offset;
		[AccessedThroughProperty("Button9")]
		private Button _Button9;
		[AccessedThroughProperty("Button10")]
		private Button _Button10;
		[AccessedThroughProperty("Label4")]
		private Label _Label4;
		[AccessedThroughProperty("Label5")]
		private Label _Label5;
		[AccessedThroughProperty("Memo1")]
		private TextBox _Memo1;
		[AccessedThroughProperty("Lockon_value2")]
		private TextBox _Lockon_value2;
		[AccessedThroughProperty("Memo2")]
		private TextBox _Memo2;
		[AccessedThroughProperty("Lockon_value1")]
		private TextBox _Lockon_value1;
		[AccessedThroughProperty("LogStop")]
		private Button _LogStop;
		[AccessedThroughProperty("MenuItem4")]
		private MenuItem _MenuItem4;
		[AccessedThroughProperty("MenuItem7")]
		private MenuItem _MenuItem7;
		[AccessedThroughProperty("Label6")]
		private Label _Label6;
		[AccessedThroughProperty("Offset_min")]
		private NumericUpDown _Offset_min;
		[AccessedThroughProperty("Lbl_Counter")]
		private Label _Lbl_Counter;
		/// <summary>
		/// Wall-clock moment that Timer1_Tick measures elapsed time from. It is set on start, and
		/// again on resume only when the sync checkbox is ticked.
		/// </summary>
		private DateTime logstarttime;
		private DateTime curtime;
		/// <summary>
		/// True when Log holds nothing unsaved. set_dirty clears it and SaveLog sets it.
		/// Form1_Closing uses it to decide whether the window may close.
		/// </summary>
		private bool saved;
		/// <summary>
		/// Path of the log file, or the placeholder name while no file has been chosen. SaveLog
		/// compares against that same literal, so the two must stay identical.
		/// </summary>
		private string filename;
		/// <summary>
		/// Elapsed seconds plus the offset, recomputed on every tick. It is the single source of
		/// every timecode written into the log.
		/// </summary>
		private int counter;
		private int hour;
		private int min;
		private int sec;
		private TimeSpan counter_span;
		/// <summary>
		/// Copy of Log.Text taken just before the last append. Only one step of undo is kept.
		/// </summary>
		private string undobuffer;

		[STAThread]
		public static void Main()
		{
			// Starts the message loop on the form instance supplied by My.MyProject.Forms.Form1.
			// Closing that instance ends the run.
			Application.Run(My.MyProject.Forms.Form1);
		}

		/// <summary>
		/// Handlers are attached before InitializeComponent so they are in place before the Load
		/// event fires. saved starts true, so an empty new log never triggers the unsaved-data
		/// prompt.
		/// </summary>
		public Form1()
		{
			Closing += Form1_Closing;
			Load += Form1_Load;
			saved = true;
			filename = "名称未設定";
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each control property follows the same pattern: the setter unhooks the handler from the
		/// old control and hooks it to the new one. Assigning a control therefore moves its event
		/// wiring with it, and the Synchronized setter locks the form instance while doing so.
		/// </summary>
		internal virtual TextBox Log
		{
			get
			{
				return _Log;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = Log_TextChanged;
				if (_Log != null)
				{
					_Log.TextChanged -= value2;
				}
				_Log = value;
				if (_Log != null)
				{
					_Log.TextChanged += value2;
				}
			}
		}

		internal virtual Label Label2
		{
			get
			{
				return _Label2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label2 = value;
			}
		}

		internal virtual Button LogStart
		{
			get
			{
				return _LogStart;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = LogStart_Click;
				if (_LogStart != null)
				{
					_LogStart.Click -= value2;
				}
				_LogStart = value;
				if (_LogStart != null)
				{
					_LogStart.Click += value2;
				}
			}
		}

		internal virtual MainMenu MainMenu1
		{
			get
			{
				return _MainMenu1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_MainMenu1 = value;
			}
		}

		internal virtual MenuItem MenuItem1
		{
			get
			{
				return _MenuItem1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_MenuItem1 = value;
			}
		}

		internal virtual MenuItem MenuItem2
		{
			get
			{
				return _MenuItem2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = MenuItem2_Click;
				if (_MenuItem2 != null)
				{
					_MenuItem2.Click -= value2;
				}
				_MenuItem2 = value;
				if (_MenuItem2 != null)
				{
					_MenuItem2.Click += value2;
				}
			}
		}

		internal virtual MenuItem MenuItem3
		{
			get
			{
				return _MenuItem3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = MenuItem3_Click;
				if (_MenuItem3 != null)
				{
					_MenuItem3.Click -= value2;
				}
				_MenuItem3 = value;
				if (_MenuItem3 != null)
				{
					_MenuItem3.Click += value2;
				}
			}
		}

		internal virtual GroupBox GroupBox1
		{
			get
			{
				return _GroupBox1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_GroupBox1 = value;
			}
		}

		internal virtual Button Button7
		{
			get
			{
				return _Button7;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = Button7_Click;
				if (_Button7 != null)
				{
					_Button7.Click -= value2;
				}
				_Button7 = value;
				if (_Button7 != null)
				{
					_Button7.Click += value2;
				}
			}
		}

		internal virtual TextBox TextBox6
		{
			get
			{
				return _TextBox6;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				KeyPressEventHandler value2 = TextBox6_KeyPress;
				// All six template boxes share TextBox1_TextChanged for TextChanged, while each
				// box has its own KeyPress handler.
				EventHandler value3 = TextBox1_TextChanged;
				if (_TextBox6 != null)
				{
					_TextBox6.KeyPress -= value2;
					_TextBox6.TextChanged -= value3;
				}
				_TextBox6 = value;
				if (_TextBox6 != null)
				{
					_TextBox6.KeyPress += value2;
					_TextBox6.TextChanged += value3;
				}
			}
		}

		internal virtual Button Button6
		{
			get
			{
				return _Button6;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = Button6_Click;
				if (_Button6 != null)
				{
					_Button6.Click -= value2;
				}
				_Button6 = value;
				if (_Button6 != null)
				{
					_Button6.Click += value2;
				}
			}
		}

		internal virtual TextBox TextBox5
		{
			get
			{
				return _TextBox5;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				KeyPressEventHandler value2 = TextBox5_KeyPress;
				EventHandler value3 = TextBox1_TextChanged;
				if (_TextBox5 != null)
				{
					_TextBox5.KeyPress -= value2;
					_TextBox5.TextChanged -= value3;
				}
				_TextBox5 = value;
				if (_TextBox5 != null)
				{
					_TextBox5.KeyPress += value2;
					_TextBox5.TextChanged += value3;
				}
			}
		}

		internal virtual Button Button5
		{
			get
			{
				return _Button5;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = Button5_Click;
				if (_Button5 != null)
				{
					_Button5.Click -= value2;
				}
				_Button5 = value;
				if (_Button5 != null)
				{
					_Button5.Click += value2;
				}
			}
		}

		internal virtual TextBox TextBox4
		{
			get
			{
				return _TextBox4;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				KeyPressEventHandler value2 = TextBox4_KeyPress;
				EventHandler value3 = TextBox1_TextChanged;
				if (_TextBox4 != null)
				{
					_TextBox4.KeyPress -= value2;
					_TextBox4.TextChanged -= value3;
				}
				_TextBox4 = value;
				if (_TextBox4 != null)
				{
					_TextBox4.KeyPress += value2;
					_TextBox4.TextChanged += value3;
				}
			}
		}

		internal virtual Button Button4
		{
			get
			{
				return _Button4;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = Button4_Click;
				if (_Button4 != null)
				{
					_Button4.Click -= value2;
				}
				_Button4 = value;
				if (_Button4 != null)
				{
					_Button4.Click += value2;
				}
			}
		}

		internal virtual TextBox TextBox3
		{
			get
			{
				return _TextBox3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				KeyPressEventHandler value2 = TextBox3_KeyPress;
				EventHandler value3 = TextBox1_TextChanged;
				if (_TextBox3 != null)
				{
					_TextBox3.KeyPress -= value2;
					_TextBox3.TextChanged -= value3;
				}
				_TextBox3 = value;
				if (_TextBox3 != null)
				{
					_TextBox3.KeyPress += value2;
					_TextBox3.TextChanged += value3;
				}
			}
		}

		internal virtual Button Button3
		{
			get
			{
				return _Button3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = Button3_Click;
				if (_Button3 != null)
				{
					_Button3.Click -= value2;
				}
				_Button3 = value;
				if (_Button3 != null)
				{
					_Button3.Click += value2;
				}
			}
		}

		internal virtual TextBox TextBox2
		{
			get
			{
				return _TextBox2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				KeyPressEventHandler value2 = TextBox2_KeyPress;
				EventHandler value3 = TextBox1_TextChanged;
				if (_TextBox2 != null)
				{
					_TextBox2.KeyPress -= value2;
					_TextBox2.TextChanged -= value3;
				}
				_TextBox2 = value;
				if (_TextBox2 != null)
				{
					_TextBox2.KeyPress += value2;
					_TextBox2.TextChanged += value3;
				}
			}
		}

		internal virtual Button Button2
		{
			get
			{
				return _Button2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = Button2_Click;
				if (_Button2 != null)
				{
					_Button2.Click -= value2;
				}
				_Button2 = value;
				if (_Button2 != null)
				{
					_Button2.Click += value2;
				}
			}
		}

		internal virtual TextBox TextBox1
		{
			get
			{
				return _TextBox1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				KeyPressEventHandler value2 = TextBox1_KeyPress;
				EventHandler value3 = TextBox1_TextChanged;
				if (_TextBox1 != null)
				{
					_TextBox1.KeyPress -= value2;
					_TextBox1.TextChanged -= value3;
				}
				_TextBox1 = value;
				if (_TextBox1 != null)
				{
					_TextBox1.KeyPress += value2;
					_TextBox1.TextChanged += value3;
				}
			}
		}

		internal virtual GroupBox GroupBox2
		{
			get
			{
				return _GroupBox2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_GroupBox2 = value;
			}
		}

		internal virtual Label Label3
		{
			get
			{
				return _Label3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label3 = value;
			}
		}

		internal virtual Label Label1
		{
			get
			{
				return _Label1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label1 = value;
			}
		}

		internal virtual Button Button1
		{
			get
			{
				return _Button1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = Button1_Click;
				if (_Button1 != null)
				{
					_Button1.Click -= value2;
				}
				_Button1 = value;
				if (_Button1 != null)
				{
					_Button1.Click += value2;
				}
			}
		}

		internal virtual SaveFileDialog SaveFileDialog1
		{
			get
			{
				return _SaveFileDialog1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_SaveFileDialog1 = value;
			}
		}

		internal virtual OpenFileDialog OpenFileDialog1
		{
			get
			{
				return _OpenFileDialog1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_OpenFileDialog1 = value;
			}
		}

		internal virtual MenuItem MenuItem5
		{
			get
			{
				return _MenuItem5;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = MenuItem5_Click;
				if (_MenuItem5 != null)
				{
					_MenuItem5.Click -= value2;
				}
				_MenuItem5 = value;
				if (_MenuItem5 != null)
				{
					_MenuItem5.Click += value2;
				}
			}
		}

		internal virtual MenuItem MenuItem6
		{
			get
			{
				return _MenuItem6;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_MenuItem6 = value;
			}
		}

		internal virtual Timer Timer1
		{
			get
			{
				return _Timer1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = Timer1_Tick;
				if (_Timer1 != null)
				{
					_Timer1.Tick -= value2;
				}
				_Timer1 = value;
				if (_Timer1 != null)
				{
					_Timer1.Tick += value2;
				}
			}
		}

		internal virtual Button Button8
		{
			get
			{
				return _Button8;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = Button8_Click;
				if (_Button8 != null)
				{
					_Button8.Click -= value2;
				}
				_Button8 = value;
				if (_Button8 != null)
				{
					_Button8.Click += value2;
				}
			}
		}

		internal virtual CheckBox CB_VSA
		{
			get
			{
				return _CB_VSA;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = CB_VSA_CheckedChanged;
				if (_CB_VSA != null)
				{
					_CB_VSA.CheckedChanged -= value2;
				}
				_CB_VSA = value;
				if (_CB_VSA != null)
				{
					_CB_VSA.CheckedChanged += value2;
				}
			}
		}

		internal virtual NumericUpDown Offset
		{
			get
			{
				return _Offset;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = Offset_ValueChanged;
				if (_Offset != null)
				{
					_Offset.ValueChanged -= value2;
				}
				_Offset = value;
				if (_Offset != null)
				{
					_Offset.ValueChanged += value2;
				}
			}
		}

		internal virtual Button Button9
		{
			get
			{
				return _Button9;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = Button9_Click;
				if (_Button9 != null)
				{
					_Button9.Click -= value2;
				}
				_Button9 = value;
				if (_Button9 != null)
				{
					_Button9.Click += value2;
				}
			}
		}

		internal virtual Button Button10
		{
			get
			{
				return _Button10;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = Button10_Click;
				if (_Button10 != null)
				{
					_Button10.Click -= value2;
				}
				_Button10 = value;
				if (_Button10 != null)
				{
					_Button10.Click += value2;
				}
			}
		}

		internal virtual Label Label4
		{
			get
			{
				return _Label4;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label4 = value;
			}
		}

		internal virtual Label Label5
		{
			get
			{
				return _Label5;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label5 = value;
			}
		}

		internal virtual TextBox Memo1
		{
			get
			{
				return _Memo1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				KeyPressEventHandler value2 = Memo1_KeyPress;
				if (_Memo1 != null)
				{
					_Memo1.KeyPress -= value2;
				}
				_Memo1 = value;
				if (_Memo1 != null)
				{
					_Memo1.KeyPress += value2;
				}
			}
		}

		internal virtual TextBox Lockon_value2
		{
			get
			{
				return _Lockon_value2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = Lockon_value2_GotFocus;
				if (_Lockon_value2 != null)
				{
					_Lockon_value2.GotFocus -= value2;
				}
				_Lockon_value2 = value;
				if (_Lockon_value2 != null)
				{
					_Lockon_value2.GotFocus += value2;
				}
			}
		}

		internal virtual TextBox Memo2
		{
			get
			{
				return _Memo2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				KeyPressEventHandler value2 = Memo2_KeyPress;
				if (_Memo2 != null)
				{
					_Memo2.KeyPress -= value2;
				}
				_Memo2 = value;
				if (_Memo2 != null)
				{
					_Memo2.KeyPress += value2;
				}
			}
		}

		internal virtual TextBox Lockon_value1
		{
			get
			{
				return _Lockon_value1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = Lockon_value1_GotFocus;
				if (_Lockon_value1 != null)
				{
					_Lockon_value1.GotFocus -= value2;
				}
				_Lockon_value1 = value;
				if (_Lockon_value1 != null)
				{
					_Lockon_value1.GotFocus += value2;
				}
			}
		}

		internal virtual Button LogStop
		{
			get
			{
				return _LogStop;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = LogStop_Click;
				if (_LogStop != null)
				{
					_LogStop.Click -= value2;
				}
				_LogStop = value;
				if (_LogStop != null)
				{
					_LogStop.Click += value2;
				}
			}
		}

		internal virtual MenuItem MenuItem4
		{
			get
			{
				return _MenuItem4;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_MenuItem4 = value;
			}
		}

		internal virtual MenuItem MenuItem7
		{
			get
			{
				return _MenuItem7;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = MenuItem7_Click;
				if (_MenuItem7 != null)
				{
					_MenuItem7.Click -= value2;
				}
				_MenuItem7 = value;
				if (_MenuItem7 != null)
				{
					_MenuItem7.Click += value2;
				}
			}
		}

		internal virtual Label Label6
		{
			get
			{
				return _Label6;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label6 = value;
			}
		}

		internal virtual NumericUpDown Offset_min
		{
			get
			{
				return _Offset_min;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Offset_min = value;
			}
		}

		internal virtual Label Lbl_Counter
		{
			get
			{
				return _Lbl_Counter;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Lbl_Counter = value;
			}
		}
		/// <summary>
		/// Builds and positions every control. The timer ticks every 1000 ms and starts disabled.
		/// LogStop starts disabled and so does the undo menu item. Offset allows 0–59 seconds with
		/// a default of 5, and it stays disabled until CB_VSA is ticked. Offset_min allows 0–999
		/// minutes. Layout is suspended while controls are added and resumed at the end.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(Form1));
			Log = new TextBox();
			LogStart = new Button();
			Label2 = new Label();
			MainMenu1 = new MainMenu(components);
			MenuItem1 = new MenuItem();
			MenuItem2 = new MenuItem();
			MenuItem5 = new MenuItem();
			MenuItem6 = new MenuItem();
			MenuItem3 = new MenuItem();
			MenuItem4 = new MenuItem();
			MenuItem7 = new MenuItem();
			GroupBox1 = new GroupBox();
			Button7 = new Button();
			TextBox6 = new TextBox();
			Button6 = new Button();
			TextBox5 = new TextBox();
			Button5 = new Button();
			TextBox4 = new TextBox();
			Button4 = new Button();
			TextBox3 = new TextBox();
			Button3 = new Button();
			TextBox2 = new TextBox();
			Button2 = new Button();
			TextBox1 = new TextBox();
			GroupBox2 = new GroupBox();
			Button9 = new Button();
			Lockon_value2 = new TextBox();
			Button10 = new Button();
			Memo2 = new TextBox();
			Label4 = new Label();
			Label5 = new Label();
			Button8 = new Button();
			Lockon_value1 = new TextBox();
			Button1 = new Button();
			Memo1 = new TextBox();
			Label3 = new Label();
			Label1 = new Label();
			SaveFileDialog1 = new SaveFileDialog();
			OpenFileDialog1 = new OpenFileDialog();
			Timer1 = new Timer(components);
			CB_VSA = new CheckBox();
			Offset = new NumericUpDown();
			LogStop = new Button();
			Lbl_Counter = new Label();
			Label6 = new Label();
			Offset_min = new NumericUpDown();
			GroupBox1.SuspendLayout();
			GroupBox2.SuspendLayout();
			((ISupportInitialize)Offset).BeginInit();
			((ISupportInitialize)Offset_min).BeginInit();
			SuspendLayout();
			Log.Anchor = (AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Top);
			TextBox textBox = Log;
			Point location = new Point(16, 16);
			textBox.Location = location;
			Log.Multiline = true;
			Log.Name = "Log";
			Log.ScrollBars = ScrollBars.Vertical;
			TextBox textBox2 = Log;
			Size size = new Size(288, 552);
			textBox2.Size = size;
			Log.TabIndex = 0;
			LogStart.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
			LogStart.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
			Button button = LogStart;
			location = new Point(328, 40);
			button.Location = location;
			LogStart.Name = "LogStart";
			Button button2 = LogStart;
			size = new Size(90, 24);
			button2.Size = size;
			LogStart.TabIndex = 1;
			LogStart.Text = "開始(&B)";
			Label2.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
			Label label = Label2;
			location = new Point(776, 12);
			label.Location = location;
			Label2.Name = "Label2";
			Label label2 = Label2;
			size = new Size(16, 16);
			label2.Size = size;
			Label2.TabIndex = 4;
			Label2.Text = "秒";
			MainMenu1.MenuItems.AddRange(new MenuItem[2]
			{
			MenuItem1,
			MenuItem4
			});
			MenuItem1.Index = 0;
			MenuItem1.MenuItems.AddRange(new MenuItem[4]
			{
			MenuItem2,
			MenuItem5,
			MenuItem6,
			MenuItem3
			});
			MenuItem1.Text = "ファイル(&F)";
			MenuItem2.Index = 0;
			MenuItem2.Shortcut = Shortcut.CtrlS;
			MenuItem2.Text = "上書き保存(&S)";
			MenuItem5.Index = 1;
			MenuItem5.Text = "名前をつけて保存...(&A)";
			MenuItem6.Index = 2;
			MenuItem6.Text = "-";
			MenuItem3.Index = 3;
			MenuItem3.Text = "終了(&X)";
			MenuItem4.Index = 1;
			MenuItem4.MenuItems.AddRange(new MenuItem[1]
			{
			MenuItem7
			});
			MenuItem4.Text = "編集(&E)";
			MenuItem7.Enabled = false;
			MenuItem7.Index = 0;
			MenuItem7.Shortcut = Shortcut.CtrlZ;
			MenuItem7.Text = "元に戻す(&U)";
			GroupBox1.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
			GroupBox1.Controls.Add(Button7);
			GroupBox1.Controls.Add(TextBox6);
			GroupBox1.Controls.Add(Button6);
			GroupBox1.Controls.Add(TextBox5);
			GroupBox1.Controls.Add(Button5);
			GroupBox1.Controls.Add(TextBox4);
			GroupBox1.Controls.Add(Button4);
			GroupBox1.Controls.Add(TextBox3);
			GroupBox1.Controls.Add(Button3);
			GroupBox1.Controls.Add(TextBox2);
			GroupBox1.Controls.Add(Button2);
			GroupBox1.Controls.Add(TextBox1);
			GroupBox groupBox = GroupBox1;
			location = new Point(328, 80);
			groupBox.Location = location;
			GroupBox1.Name = "GroupBox1";
			GroupBox groupBox2 = GroupBox1;
			size = new Size(424, 288);
			groupBox2.Size = size;
			GroupBox1.TabIndex = 21;
			GroupBox1.TabStop = false;
			GroupBox1.Text = "定型文ショートカット";
			Button7.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 128);
			Button button3 = Button7;
			location = new Point(32, 232);
			button3.Location = location;
			Button7.Name = "Button7";
			Button button4 = Button7;
			size = new Size(96, 32);
			button4.Size = size;
			Button7.TabIndex = 28;
			Button7.TabStop = false;
			Button7.Text = "←記録(&6)";
			TextBox6.Font = new Font("MS UI Gothic", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 128);
			TextBox textBox3 = TextBox6;
			location = new Point(144, 232);
			textBox3.Location = location;
			TextBox6.Name = "TextBox6";
			TextBox textBox4 = TextBox6;
			size = new Size(248, 26);
			textBox4.Size = size;
			TextBox6.TabIndex = 5;
			Button6.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 128);
			Button button5 = Button6;
			location = new Point(32, 192);
			button5.Location = location;
			Button6.Name = "Button6";
			Button button6 = Button6;
			size = new Size(96, 32);
			button6.Size = size;
			Button6.TabIndex = 26;
			Button6.TabStop = false;
			Button6.Text = "←記録(&5)";
			TextBox5.Font = new Font("MS UI Gothic", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 128);
			TextBox textBox5 = TextBox5;
			location = new Point(144, 192);
			textBox5.Location = location;
			TextBox5.Name = "TextBox5";
			TextBox textBox6 = TextBox5;
			size = new Size(248, 26);
			textBox6.Size = size;
			TextBox5.TabIndex = 4;
			Button5.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 128);
			Button button7 = Button5;
			location = new Point(32, 152);
			button7.Location = location;
			Button5.Name = "Button5";
			Button button8 = Button5;
			size = new Size(96, 32);
			button8.Size = size;
			Button5.TabIndex = 24;
			Button5.TabStop = false;
			Button5.Text = "←記録(&4)";
			TextBox4.Font = new Font("MS UI Gothic", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 128);
			TextBox textBox7 = TextBox4;
			location = new Point(144, 152);
			textBox7.Location = location;
			TextBox4.Name = "TextBox4";
			TextBox textBox8 = TextBox4;
			size = new Size(248, 26);
			textBox8.Size = size;
			TextBox4.TabIndex = 3;
			Button4.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 128);
			Button button9 = Button4;
			location = new Point(32, 112);
			button9.Location = location;
			Button4.Name = "Button4";
			Button button10 = Button4;
			size = new Size(96, 32);
			button10.Size = size;
			Button4.TabIndex = 22;
			Button4.TabStop = false;
			Button4.Text = "←記録(&3)";
			TextBox3.Font = new Font("MS UI Gothic", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 128);
			TextBox textBox9 = TextBox3;
			location = new Point(144, 112);
			textBox9.Location = location;
			TextBox3.Name = "TextBox3";
			TextBox textBox10 = TextBox3;
			size = new Size(248, 26);
			textBox10.Size = size;
			TextBox3.TabIndex = 2;
			Button3.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 128);
			Button button11 = Button3;
			location = new Point(32, 72);
			button11.Location = location;
			Button3.Name = "Button3";
			Button button12 = Button3;
			size = new Size(96, 32);
			button12.Size = size;
			Button3.TabIndex = 20;
			Button3.TabStop = false;
			Button3.Text = "←記録(&2)";
			TextBox2.Font = new Font("MS UI Gothic", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 128);
			TextBox textBox11 = TextBox2;
			location = new Point(144, 72);
			textBox11.Location = location;
			TextBox2.Name = "TextBox2";
			TextBox textBox12 = TextBox2;
			size = new Size(248, 26);
			textBox12.Size = size;
			TextBox2.TabIndex = 1;
			Button2.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 128);
			Button button13 = Button2;
			location = new Point(32, 32);
			button13.Location = location;
			Button2.Name = "Button2";
			Button button14 = Button2;
			size = new Size(96, 32);
			button14.Size = size;
			Button2.TabIndex = 18;
			Button2.TabStop = false;
			Button2.Text = "←記録(&1)";
			TextBox1.Font = new Font("MS UI Gothic", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 128);
			TextBox textBox13 = TextBox1;
			location = new Point(144, 32);
			textBox13.Location = location;
			TextBox1.Name = "TextBox1";
			TextBox textBox14 = TextBox1;
			size = new Size(248, 26);
			textBox14.Size = size;
			TextBox1.TabIndex = 0;
			GroupBox2.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
			GroupBox2.Controls.Add(Button9);
			GroupBox2.Controls.Add(Lockon_value2);
			GroupBox2.Controls.Add(Button10);
			GroupBox2.Controls.Add(Memo2);
			GroupBox2.Controls.Add(Label4);
			GroupBox2.Controls.Add(Label5);
			GroupBox2.Controls.Add(Button8);
			GroupBox2.Controls.Add(Lockon_value1);
			GroupBox2.Controls.Add(Button1);
			GroupBox2.Controls.Add(Memo1);
			GroupBox2.Controls.Add(Label3);
			GroupBox2.Controls.Add(Label1);
			GroupBox groupBox3 = GroupBox2;
			location = new Point(328, 392);
			groupBox3.Location = location;
			GroupBox2.Name = "GroupBox2";
			GroupBox groupBox4 = GroupBox2;
			size = new Size(464, 176);
			groupBox4.Size = size;
			GroupBox2.TabIndex = 22;
			GroupBox2.TabStop = false;
			GroupBox2.Text = "手入力";
			Button button15 = Button9;
			location = new Point(176, 96);
			button15.Location = location;
			Button9.Name = "Button9";
			Button button16 = Button9;
			size = new Size(64, 24);
			button16.Size = size;
			Button9.TabIndex = 11;
			Button9.Text = "ロック解除";
			TextBox textBox15 = Lockon_value2;
			location = new Point(96, 96);
			textBox15.Location = location;
			Lockon_value2.Name = "Lockon_value2";
			TextBox textBox16 = Lockon_value2;
			size = new Size(64, 19);
			textBox16.Size = size;
			Lockon_value2.TabIndex = 7;
			Button button17 = Button10;
			location = new Point(392, 128);
			button17.Location = location;
			Button10.Name = "Button10";
			Button button18 = Button10;
			size = new Size(56, 24);
			button18.Size = size;
			Button10.TabIndex = 10;
			Button10.Text = "←記録";
			TextBox textBox17 = Memo2;
			location = new Point(76, 128);
			textBox17.Location = location;
			Memo2.Name = "Memo2";
			TextBox textBox18 = Memo2;
			size = new Size(300, 19);
			textBox18.Size = size;
			Memo2.TabIndex = 9;
			Label label3 = Label4;
			location = new Point(16, 136);
			label3.Location = location;
			Label4.Name = "Label4";
			Label label4 = Label4;
			size = new Size(44, 16);
			label4.Size = size;
			Label4.TabIndex = 8;
			Label4.Text = "メモ(&M):";
			Label label5 = Label5;
			location = new Point(16, 104);
			label5.Location = location;
			Label5.Name = "Label5";
			Label label6 = Label5;
			size = new Size(80, 16);
			label6.Size = size;
			Label5.TabIndex = 6;
			Label5.Text = "タイムコード(&L):";
			Button button19 = Button8;
			location = new Point(176, 16);
			button19.Location = location;
			Button8.Name = "Button8";
			Button button20 = Button8;
			size = new Size(64, 24);
			button20.Size = size;
			Button8.TabIndex = 5;
			Button8.Text = "ロック解除";
			TextBox textBox19 = Lockon_value1;
			location = new Point(96, 16);
			textBox19.Location = location;
			Lockon_value1.Name = "Lockon_value1";
			TextBox textBox20 = Lockon_value1;
			size = new Size(64, 19);
			textBox20.Size = size;
			Lockon_value1.TabIndex = 1;
			Button button21 = Button1;
			location = new Point(392, 48);
			button21.Location = location;
			Button1.Name = "Button1";
			Button button22 = Button1;
			size = new Size(56, 24);
			button22.Size = size;
			Button1.TabIndex = 4;
			Button1.Text = "←記録";
			TextBox textBox21 = Memo1;
			location = new Point(76, 50);
			textBox21.Location = location;
			Memo1.Name = "Memo1";
			TextBox textBox22 = Memo1;
			size = new Size(300, 19);
			textBox22.Size = size;
			Memo1.TabIndex = 3;
			Label label7 = Label3;
			location = new Point(16, 56);
			label7.Location = location;
			Label3.Name = "Label3";
			Label label8 = Label3;
			size = new Size(48, 16);
			label8.Size = size;
			Label3.TabIndex = 2;
			Label3.Text = "発話(&P):";
			Label label9 = Label1;
			location = new Point(16, 24);
			label9.Location = location;
			Label1.Name = "Label1";
			Label label10 = Label1;
			size = new Size(80, 16);
			label10.Size = size;
			Label1.TabIndex = 0;
			Label1.Text = "タイムコード(&H):";
			Timer1.Interval = 1000;
			CB_VSA.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
			CheckBox cB_VSA = CB_VSA;
			location = new Point(536, 7);
			cB_VSA.Location = location;
			CB_VSA.Name = "CB_VSA";
			CheckBox cB_VSA2 = CB_VSA;
			size = new Size(144, 24);
			cB_VSA2.Size = size;
			CB_VSA.TabIndex = 23;
			CB_VSA.Text = "ビデオ同期アシストを使う";
			Offset.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
			Offset.Enabled = false;
			NumericUpDown offset0 = Offset;
			location = new Point(736, 8);
			offset0.Location = location;
			NumericUpDown offset = Offset;
			int[] bits = new int[4]
			{
			59,
			0,
			0,
			0
			};
			offset.Maximum = new decimal(bits);
			Offset.Name = "Offset";
			NumericUpDown offset2 = Offset;
			size = new Size(40, 19);
			offset2.Size = size;
			Offset.TabIndex = 24;
			Offset.TextAlign = HorizontalAlignment.Center;
			NumericUpDown offset3 = Offset;
			bits = new int[4]
			{
			5,
			0,
			0,
			0
			};
			offset3.Value = new decimal(bits);
			LogStop.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
			LogStop.Enabled = false;
			LogStop.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
			Button button23 = LogStop;
			location = new Point(424, 40);
			button23.Location = location;
			LogStop.Name = "LogStop";
			Button button24 = LogStop;
			size = new Size(64, 24);
			button24.Size = size;
			LogStop.TabIndex = 25;
			LogStop.Text = "終了(&E)";
			Lbl_Counter.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
			Lbl_Counter.Font = new Font("MS UI Gothic", 18f, FontStyle.Regular, GraphicsUnit.Point, 128);
			Label label11 = Lbl_Counter;
			location = new Point(336, 8);
			label11.Location = location;
			Lbl_Counter.Name = "Lbl_Counter";
			Label label12 = Lbl_Counter;
			size = new Size(168, 32);
			label12.Size = size;
			Lbl_Counter.TabIndex = 26;
			Lbl_Counter.Text = "000min. 00sec.";
			Label6.AutoSize = true;
			Label label13 = Label6;
			location = new Point(719, 12);
			label13.Location = location;
			Label6.Name = "Label6";
			Label label14 = Label6;
			size = new Size(17, 12);
			label14.Size = size;
			Label6.TabIndex = 27;
			Label6.Text = "分";
			Offset_min.Location = new Point(674, 8);
			Offset_min.Maximum = new decimal(new int[4]
			{
			999,
			0,
			0,
			0
			});
			Offset_min.Name = "Offset_min";
			Offset_min.Size = new Size(46, 19);
			Offset_min.TabIndex = 28;
			Offset_min.TextAlign = HorizontalAlignment.Center;
			AutoScaleBaseSize = new Size(5, 12);
			ClientSize = new Size(808, 607);
			Controls.Add(Offset_min);
			Controls.Add(Label6);
			Controls.Add(Lbl_Counter);
			Controls.Add(LogStop);
			Controls.Add(Offset);
			Controls.Add(CB_VSA);
			Controls.Add(GroupBox2);
			Controls.Add(GroupBox1);
			Controls.Add(Label2);
			Controls.Add(Log);
			Controls.Add(LogStart);
			Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			Menu = MainMenu1;
			MinimumSize = new Size(824, 645);
			Name = "Form1";
			Text = "動画眼Note";
			GroupBox1.ResumeLayout(false);
			GroupBox1.PerformLayout();
			GroupBox2.ResumeLayout(false);
			GroupBox2.PerformLayout();
			((ISupportInitialize)Offset).EndInit();
			((ISupportInitialize)Offset_min).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
		/// <summary>
		/// Moves LogStart through its three captions. From the start caption it begins a new log
		/// and switches to the pause caption. From the pause caption it asks for confirmation and
		/// stops the timer, switching to the resume caption. From any other caption it restarts the
		/// timer.
		/// </summary>
		private void LogStart_Click(object sender, EventArgs e)
		{
			if (LogStart.Text == "開始(&B)")
			{
				// Saving first makes an untitled log prompt for a file name before anything is
				// recorded. Cancelling the dialog still lets logging start, with the placeholder
				// name kept.
				SaveLog();
				if (CB_VSA.Checked)
				{
					// The message box blocks, so logstarttime on the next lines is taken at the
					// instant OK is pressed. The counter then lines up with the external recording
					// at the offset time.
					Interaction.MsgBox("録画カウンタが" + sec_to_minsec(Convert.ToInt32(Offset_min.Value * 60 + Offset.Value)) + "になる瞬間にOKを押してください。", MsgBoxStyle.Exclamation);
				}
				Text = filename + " - 動画眼Note";
				logstarttime = DateAndTime.Now;
				// Replaces the whole Log text rather than appending to it. The first line is the
				// offset timecode, a tab and the current date-time; with Offset_min 1 and Offset 5
				// it begins "00:01:05".
				Log.Text = string.Concat(new string[]
				{
						sec_to_minsec(Convert.ToInt32(Offset_min.Value * 60 + Offset.Value)),
						"\t",
						DateAndTime.Now.ToString(),
						"\r\n"
				});
				set_dirty();
				Timer1.Enabled = true;
				LogStop.Enabled = true;
				LogStart.Text = "一時停止(&B)";
				return;
			}
			if (LogStart.Text == "一時停止(&B)")
			{
				switch (MessageBox.Show("一時停止しますか？（再開時にビデオ同期アシストも利用できます）", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				{
					case DialogResult.Yes:
						Timer1.Enabled = false;
						LogStart.Text = "再開(&B)";
						break;
					case DialogResult.No:
						break;
				}
				return;
			}
			// On resume with the checkbox ticked, the clock is rebased. The counter is preset to
			// the offset and logstarttime is reset to the OK press, so time spent paused drops
			// out. Without the checkbox, logstarttime is unchanged and the paused interval is
			// included in the next tick.
			if (CB_VSA.Checked)
			{
				Interaction.MsgBox("録画カウンタが" + sec_to_minsec(Convert.ToInt32(Offset_min.Value * 60 + Offset.Value)) + "になる瞬間にOKを押してください。", MsgBoxStyle.Exclamation);
				counter = Convert.ToInt32(Offset_min.Value * 60 + Offset.Value);
				// Conversion.Int floors the value, so a counter of 125 gives min 2 and sec 5,
				// shown as "002min. 05sec.".
				min = checked((int)Round(Conversion.Int(counter / 60.0)));
				sec = counter % 60;
				Lbl_Counter.Text = Strings.Format(min, "000") + "min. " + Strings.Format(sec, "00") + "sec.";
				logstarttime = DateAndTime.Now;
			}
			Timer1.Enabled = true;
			LogStop.Enabled = true;
			LogStart.Text = "一時停止(&B)";
		}
		/// <summary>
		/// Stops the timer, then saves. Only when the save really happens does it clear the log and
		/// return every control to its initial state, ready for a new file.
		/// </summary>
		private void LogStop_Click(object sender, EventArgs e)
		{
			switch (MessageBox.Show("保存して記録を終了しますか？（再開はできません）", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
			{
				case DialogResult.Yes:
					Timer1.Enabled = false;
					SaveLog();
					if (!saved)
					{
						// The save did not happen because the dialog was cancelled. The timer is
						// restarted only if logging was running, and stays off if it was already
						// paused.
						Timer1.Enabled = LogStart.Text == "一時停止(&B)";
						break;
					}
					Log.Text = "";
					filename = "名称未設定";
					Text = filename + " - 動画眼Note";
					LogStart.Enabled = true;
					LogStop.Enabled = false;
					Lbl_Counter.Text = "000min. 00sec.";
					LogStart.Text = "開始(&B)";
					break;
				case DialogResult.No:
					break;
			}
		}
		/// <summary>
		/// Appends the TextBox1 template to the log as "HH:MM:SS&lt;tab&gt;text". With counter at
		/// 190 the line is "00:03:10&lt;tab&gt;text". Appending is refused unless LogStart shows
		/// the pause caption, which it only does while the clock is running.
		/// </summary>
		public void btn1()
		{
			if (LogStart.Text != "一時停止(&B)")
			{
				Interaction.MsgBox("計時が開始されていません", MsgBoxStyle.OkOnly);
				return;
			}
			// The snapshot is taken before the append, so undo restores the log exactly as it was
			// before this line.
			SaveUndoBuffer();
			Log.Text = string.Concat(new string[]
			{
					Log.Text,
					sec_to_minsec(counter),
					"\t",
					TextBox1.Text,
					"\r\n"
			});
			scroll_to_last();
			set_dirty();
		}

		/// <summary>
		/// Same as btn1, using TextBox2's text.
		/// </summary>
		public void btn2()
		{
			if (LogStart.Text != "一時停止(&B)")
			{
				Interaction.MsgBox("計時が開始されていません", MsgBoxStyle.OkOnly);
				return;
			}
			SaveUndoBuffer();
			Log.Text = string.Concat(new string[]
			{
					Log.Text,
					sec_to_minsec(counter),
					"\t",
					TextBox2.Text,
					"\r\n"
			});
			scroll_to_last();
			set_dirty();
		}
		/// <summary>
		/// Same as btn1, using TextBox3's text.
		/// </summary>
		public void btn3()
		{
			if (LogStart.Text != "一時停止(&B)")
			{
				Interaction.MsgBox("計時が開始されていません", MsgBoxStyle.OkOnly);
				return;
			}
			SaveUndoBuffer();
			Log.Text = string.Concat(new string[]
			{
					Log.Text,
					sec_to_minsec(counter),
					"\t",
					TextBox3.Text,
					"\r\n"
			});
			scroll_to_last();
			set_dirty();
		}
		/// <summary>
		/// Same as btn1, using TextBox4's text.
		/// </summary>
		public void btn4()
		{
			if (LogStart.Text != "一時停止(&B)")
			{
				Interaction.MsgBox("計時が開始されていません", MsgBoxStyle.OkOnly);
				return;
			}
			SaveUndoBuffer();
			Log.Text = string.Concat(new string[]
			{
					Log.Text,
					sec_to_minsec(counter),
					"\t",
					TextBox4.Text,
					"\r\n"
			});
			scroll_to_last();
			set_dirty();
		}
		/// <summary>
		/// Same as btn1, using TextBox5's text.
		/// </summary>
		public void btn5()
		{
			if (LogStart.Text != "一時停止(&B)")
			{
				Interaction.MsgBox("計時が開始されていません", MsgBoxStyle.OkOnly);
				return;
			}
			SaveUndoBuffer();
			Log.Text = string.Concat(new string[]
			{
					Log.Text,
					sec_to_minsec(counter),
					"\t",
					TextBox5.Text,
					"\r\n"
			});
			scroll_to_last();
			set_dirty();
		}
		/// <summary>
		/// Same as btn1, using TextBox6's text.
		/// </summary>
		public void btn6()
		{
			if (LogStart.Text != "一時停止(&B)")
			{
				Interaction.MsgBox("計時が開始されていません", MsgBoxStyle.OkOnly);
				return;
			}
			SaveUndoBuffer();
			Log.Text = string.Concat(new string[]
			{
					Log.Text,
					sec_to_minsec(counter),
					"\t",
					TextBox6.Text,
					"\r\n"
			});
			scroll_to_last();
			set_dirty();
		}
		/// <summary>
		/// Adds the unsaved marker to the title only on the change from saved to unsaved, so
		/// repeated edits do not stack the suffix.
		/// </summary>
		public void set_dirty()
		{
			if (saved)
			{
				Text = filename + " - 動画眼Note (未保存データ有り）";
			}
			saved = false;
		}
		private void MenuItem3_Click(object sender, EventArgs e)
		{
			// Close raises Closing, so exiting from the menu goes through the same unsaved-data
			// check as closing the window.
			Close();
		}
		/// <summary>
		/// Stores the templates first, then settles any unsaved log. Choosing Yes saves and
		/// returns, and the caller's check of saved decides whether closing goes ahead. Choosing No
		/// ends the application at once. Choosing Cancel leaves saved false, which makes the caller
		/// cancel the close.
		/// </summary>
		public void quit_application()
		{
			save_template();
			if (!saved)
			{
				switch (MessageBox.Show("ログが保存されていません。保存しますか？", "未保存警告", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
				{
					case DialogResult.Yes:
						SaveLog();
						return;
					case DialogResult.No:
						ProjectData.EndApp();
						return;
					case DialogResult.Cancel:
						break;
					default:
						break;
				}
			}
			else
			{
				ProjectData.EndApp();
			}
		}
		/// <summary>
		/// Enter in a template box writes that template, the same as its button. Marking the key
		/// handled stops the box from acting on the Enter key itself.
		/// </summary>
		private void TextBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				btn1();
				e.Handled = true;
			}
		}
		private void TextBox2_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				btn2();
				e.Handled = true;
			}
		}
		private void TextBox3_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				btn3();
				e.Handled = true;
			}
		}
		private void TextBox4_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				btn4();
				e.Handled = true;
			}
		}
		private void TextBox5_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				btn5();
				e.Handled = true;
			}
		}
		private void TextBox6_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				btn6();
				e.Handled = true;
			}
		}
		/// <summary>
		/// Writes a hand-entered memo line. It uses the timecode locked in Lockon_value2, or stamps
		/// the current counter if none is there. It then clears both boxes so the next memo locks a
		/// new time.
		/// </summary>
		public void write_memo()
		{
			if (LogStart.Text != "一時停止(&B)")
			{
				Interaction.MsgBox("計時が開始されていません", MsgBoxStyle.OkOnly);
				return;
			}
			SaveUndoBuffer();
			if (Lockon_value2.Text == "")
			{
				set_lockon();
			}
			Log.Text = string.Concat(new string[]
			{
					Log.Text,
					Lockon_value2.Text,
					"\t",
					Memo2.Text,
					"\r\n"
			});
			scroll_to_last();
			Lockon_value2.Text = "";
			Memo2.Text = "";
			set_dirty();
		}
		/// <summary>
		/// Same flow as write_memo for the speech row. The text is wrapped in the speech prefix and
		/// closing bracket, giving "HH:MM:SS&lt;tab&gt;…「text」".
		/// </summary>
		public void write_hatsuwa()
		{
			if (LogStart.Text != "一時停止(&B)")
			{
				Interaction.MsgBox("計時が開始されていません", MsgBoxStyle.OkOnly);
				return;
			}
			SaveUndoBuffer();
			if (Lockon_value1.Text == "")
			{
				set_lockon_hatsuwa();
			}
			Log.Text = string.Concat(new string[]
			{
					Log.Text,
					Lockon_value1.Text,
					"\t発話「",
					Memo1.Text,
					"」\r\n"
			});
			scroll_to_last();
			Lockon_value1.Text = "";
			Memo1.Text = "";
			set_dirty();
		}
		/// <summary>
		/// Selects the whole log and scrolls to the caret after each append.
		/// </summary>
		public void scroll_to_last()
		{
			Log.SelectAll();
			Log.ScrollToCaret();
		}
		/// <summary>
		/// Locks the current counter as the memo timecode and moves focus to the memo box. Any
		/// timecode typed into Lockon_value2 is overwritten.
		/// </summary>
		public void set_lockon()
		{
			Lockon_value2.Text = sec_to_minsec(counter);
			Memo2.Focus();
		}
		public void set_lockon_hatsuwa()
		{
			Lockon_value1.Text = sec_to_minsec(counter);
			Memo1.Focus();
		}
		/// <summary>
		/// Entering the timecode box captures the counter at that moment. A memo typed afterwards
		/// keeps the time at which the user began typing.
		/// </summary>
		private void Lockon_value2_GotFocus(object sender, EventArgs e)
		{
			set_lockon();
		}
		private void Lockon_value1_GotFocus(object sender, EventArgs e)
		{
			set_lockon_hatsuwa();
		}
		/// <summary>
		/// Splits a second count into zero-padded hours, minutes and seconds: 3725 gives 1 h,
		/// floor(125/60)=2 min and 3725−3600−120=5 s, so "01:02:05". Each part is converted to
		/// short in a checked context, so an hour count above 32767 throws OverflowException.
		/// </summary>
		public string sec_to_minsec(int sec_src)
		{
			short hours = checked((short)Math.Floor(sec_src / 3600.0));
			short minutes = checked((short)Math.Floor((sec_src - hours * 3600.0) / 60.0));
			short seconds = checked((short)(sec_src - hours * 3600 - minutes * 60));
			return Strings.Format(hours, "00") + ":" + Strings.Format(minutes, "00") + ":" + Strings.Format(seconds, "00");
		}
		/// <summary>
		/// Enter in Memo2 writes the memo row. Enter in Memo1, below, writes the speech row.
		/// </summary>
		private void Memo2_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				write_memo();
				e.Handled = true;
			}
		}

		private void Memo1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				write_hatsuwa();
				e.Handled = true;
			}
		}
		/// <summary>
		/// Button1 writes the speech row. Buttons 2 to 7 map in order to templates 1 to 6, matching
		/// their shortcut digits.
		/// </summary>
		private void Button1_Click(object sender, EventArgs e)
		{
			write_hatsuwa();
		}
		private void Button2_Click(object sender, EventArgs e)
		{
			btn1();
		}
		private void Button3_Click(object sender, EventArgs e)
		{
			btn2();
		}
		private void Button4_Click(object sender, EventArgs e)
		{
			btn3();
		}
		private void Button5_Click(object sender, EventArgs e)
		{
			btn4();
		}
		private void Button6_Click(object sender, EventArgs e)
		{
			btn5();
		}
		private void Button7_Click(object sender, EventArgs e)
		{
			btn6();
		}
		/// <summary>
		/// Writes Log.Text to the file only when a real name exists; if the dialog is cancelled,
		/// nothing is written and saved is unchanged. FileOpen in Output mode replaces any earlier
		/// content of the file.
		/// </summary>
		public void SaveLog()
		{
			if (filename == "名称未設定")
			{
				GetSaveFile();
			}
			// The empty-string check also covers the Save As path, which blanks filename before
			// asking for a name.
			if (filename != "" && filename != "名称未設定")
			{
				FileSystem.FileOpen(1, filename, OpenMode.Output);
				FileSystem.Print(1, Log.Text);
				FileSystem.FileClose();
				saved = true;
				Text = filename + " - 動画眼Note";
			}
		}
		/// <summary>
		/// Changes filename only when the user confirms. On cancel the earlier value stays, and
		/// callers detect that by comparing against what they set beforehand.
		/// </summary>
		public void GetSaveFile()
		{
			SaveFileDialog1.Title = "ログの保存先を指定";
			SaveFileDialog1.FileName = "新規ログファイル.txt";
			SaveFileDialog1.Filter = "テキスト（タブ区切り）(*.txt)|*.txt|すべてのファイル(*.*)|*.*";
			SaveFileDialog1.OverwritePrompt = true;
			SaveFileDialog1.RestoreDirectory = true;
			if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				filename = SaveFileDialog1.FileName;
			}
		}
		private void MenuItem2_Click(object sender, EventArgs e)
		{
			SaveLog();
		}
		/// <summary>
		/// Blanks filename so that a cancelled dialog can be told apart from a chosen file. In that
		/// case the previous name is put back and nothing is saved.
		/// </summary>
		private void MenuItem5_Click(object sender, EventArgs e)
		{
			string previous_filename = filename;
			filename = "";
			GetSaveFile();
			if (filename != "")
			{
				SaveLog();
			}
			else
			{
				filename = previous_filename;
			}
		}
		/// <summary>
		/// quit_application may save, end the application, or leave the log unsaved. Closing is
		/// cancelled exactly when unsaved data remains afterwards.
		/// </summary>
		private void Form1_Closing(object sender, CancelEventArgs e)
		{
			quit_application();
			e.Cancel = !saved;
		}
		/// <summary>
		/// counter = whole elapsed seconds + Offset_min×60 + Offset. With 125.7 s elapsed,
		/// Offset_min 1 and Offset 5, that is 125 + 60 + 5 = 190, shown as "003min. 10sec.". Both
		/// offsets are read live, so changing them while running shifts the next reading.
		/// </summary>
		private void Timer1_Tick(object sender, EventArgs e)
		{
			curtime = DateAndTime.Now;
			counter_span = curtime.Subtract(logstarttime);
			counter = checked((int)Round(Conversion.Int(counter_span.TotalSeconds) + Convert.ToDouble(Offset_min.Value * 60) + Convert.ToDouble(Offset.Value)));
			min = checked((int)Round(Conversion.Int(counter / 60.0)));
			sec = counter % 60;
			Lbl_Counter.Text = Strings.Format(min, "000") + "min. " + Strings.Format(sec, "00") + "sec.";
		}

		private void TextBox1_TextChanged(object sender, EventArgs e)
		{
		}
		private void Form1_Load(object sender, EventArgs e)
		{
			// Carries settings over from an earlier stored copy once, then clears the flag and
			// saves so the upgrade is not repeated.
			if (My.MySettingsProperty.Settings.UpdateRequired)
			{
				My.MySettingsProperty.Settings.Upgrade();
				My.MySettingsProperty.Settings.UpdateRequired = false;
				My.MySettingsProperty.Settings.Save();
			}
			load_template();
		}
		/// <summary>
		/// Only the seconds offset, the six template texts and the checkbox are stored, so
		/// Offset_min starts from its designer value on each run.
		/// </summary>
		public void save_template()
		{
			My.MySettingsProperty.Settings.offset = Convert.ToInt32(Offset.Value);
			My.MySettingsProperty.Settings.TextBox1 = TextBox1.Text;
			My.MySettingsProperty.Settings.TextBox2 = TextBox2.Text;
			My.MySettingsProperty.Settings.TextBox3 = TextBox3.Text;
			My.MySettingsProperty.Settings.TextBox4 = TextBox4.Text;
			My.MySettingsProperty.Settings.TextBox5 = TextBox5.Text;
			My.MySettingsProperty.Settings.TextBox6 = TextBox6.Text;
			if (CB_VSA.Checked)
			{
				My.MySettingsProperty.Settings.VSA = true;
			}
			else
			{
				My.MySettingsProperty.Settings.VSA = false;
			}
			My.MySettingsProperty.Settings.Save();
		}
		/// <summary>
		/// Reload reads the stored values before they are assigned. A stored offset outside
		/// Offset's 0–59 range is rejected by NumericUpDown with an exception. Setting
		/// CB_VSA.Checked raises CheckedChanged when the value changes, which enables or disables
		/// Offset.
		/// </summary>
		public void load_template()
		{
			My.MySettingsProperty.Settings.Reload();
			Offset.Value = My.MySettingsProperty.Settings.offset;
			TextBox1.Text = My.MySettingsProperty.Settings.TextBox1;
			TextBox2.Text = My.MySettingsProperty.Settings.TextBox2;
			TextBox3.Text = My.MySettingsProperty.Settings.TextBox3;
			TextBox4.Text = My.MySettingsProperty.Settings.TextBox4;
			TextBox5.Text = My.MySettingsProperty.Settings.TextBox5;
			TextBox6.Text = My.MySettingsProperty.Settings.TextBox6;
			if (!My.MySettingsProperty.Settings.VSA)
			{
				CB_VSA.Checked = false;
				return;
			}
			CB_VSA.Checked = true;
		}
		/// <summary>
		/// Clearing a locked timecode makes the next write, or the next focus on the box, stamp the
		/// current counter again.
		/// </summary>
		private void Button8_Click(object sender, EventArgs e)
		{
			Lockon_value1.Text = "";
		}
		private void Button9_Click(object sender, EventArgs e)
		{
			Lockon_value2.Text = "";
		}
		/// <summary>
		/// The seconds offset can be edited only while the sync checkbox is ticked. Offset_min
		/// stays editable either way.
		/// </summary>
		private void CB_VSA_CheckedChanged(object sender, EventArgs e)
		{
			if (CB_VSA.Checked)
			{
				Offset.Enabled = true;
				return;
			}
			Offset.Enabled = false;
		}
		private void Offset_ValueChanged(object sender, EventArgs e)
		{
		}
		private void Button10_Click(object sender, EventArgs e)
		{
			write_memo();
		}
		/// <summary>
		/// Keeps one level of undo: each new append replaces the previous snapshot, and restoring
		/// disables the menu item until the next append.
		/// </summary>
		public void SaveUndoBuffer()
		{
			undobuffer = Log.Text;
			MenuItem7.Enabled = true;
		}
		public void LoadUndoBuffer()
		{
			Log.Text = undobuffer;
			MenuItem7.Enabled = false;
		}
		private void MenuItem7_Click(object sender, EventArgs e)
		{
			LoadUndoBuffer();
		}
		private void Log_TextChanged(object sender, EventArgs e)
		{
		}
	}
}
