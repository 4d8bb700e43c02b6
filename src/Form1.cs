/*
 * Hosts an ActiveX viewer control on a test window and drives it from the form's text boxes,
 * checkboxes and buttons. Start copies the URL, channel, credentials, UI mode, timeout and audio,
 * I-frame and decoder choices onto the control, then calls Start, StartReceiver and ViewStart in
 * that order, and Stop undoes them in reverse. Record and Shot write fixed files under c:\temp,
 * and recording opens its own stream when no view is running, as tracked by mIsViewing. Mouse and
 * status events from the control are echoed into disabled controls, and Set/Get pass a named
 * device API value through the control and report its result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace VCATest {
	/// <summary>
	/// Form1 の概要の説明です。
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Status codes compared against OnStatusChange's statusCode, then bit masks tested by
		/// displayMouseInfo against the control's button and key arguments, then numeric results
		/// from GetLastErrorCode mapped to messages in button3_Click.
		/// </summary>
		public const int SC_GIO_ON                           = 1;
		public const int SC_MOTION_ON                        = 2;
		public const int MB_BIT_LEFT                         = 1;
		public const int MB_BIT_RIGHT                        = 2;
		public const int MB_BIT_CENTER                       = 16;
		public const int KB_BIT_CTRL                         = 1;
		public const int KB_BIT_CTRL_RIGHT                   = 2;
		public const int KB_BIT_SHIFT                        = 4;
		public const int KB_BIT_SHIFT_RIGHT                  = 8;
		public const int KB_BIT_ALT                          = 16;
		public const int KB_BIT_ALT_RIGHT                    = 32;
		/// <summary>
		/// Only the 200 to 220 codes have their own message in button3_Click; ER_HTTP_API_MSG_ERR
		/// has no case there and so falls to the default text.
		/// </summary>
		public const int ER_API_MSG_OK                       = 200;
		public const int ER_API_MSG_NG                       = 205;
		public const int ER_API_MSG_NS                       = 210;
		public const int ER_API_MSG_UW                       = 215;
		public const int ER_API_MSG_UA                       = 220;
		public const int ER_HTTP_API_MSG_ERR                 = 300;
		private System.Windows.Forms.TextBox textGio;
		private System.Windows.Forms.TextBox textUser;
		private System.Windows.Forms.TextBox textPass;
		private System.Windows.Forms.RadioButton radioMouseUp;
		private System.Windows.Forms.TextBox textCH;
		private System.Windows.Forms.TextBox textMotion;
		private System.Windows.Forms.TextBox textMouseX;
		private System.Windows.Forms.TextBox textUrl;
		private System.Windows.Forms.TextBox textMouseY;
		private System.Windows.Forms.RadioButton radioDoubleClick;
		private System.Windows.Forms.TextBox textApiValue;
		private System.Windows.Forms.TextBox textApiName;
		private System.Windows.Forms.RadioButton radioMouseDown;
		private System.Windows.Forms.RadioButton radioMouseLeave;
		private System.Windows.Forms.CheckBox checkLeftShift;
		private System.Windows.Forms.CheckBox checkRightShift;
		private System.Windows.Forms.CheckBox checkRightAlt;
		private System.Windows.Forms.CheckBox checkLeftAlt;
		private System.Windows.Forms.CheckBox checkLeftCtrl;
		private System.Windows.Forms.RadioButton radioMouseEnter;
		private System.Windows.Forms.CheckBox checkRightCtrl;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.GroupBox groupBox1;
		private AxVIEWERCTRLAXLib.AxViewerCtrlActiveX axViewerCtrlActiveX1;
		private System.Windows.Forms.RadioButton radioMouseMove;
		private System.Windows.Forms.ComboBox comboUIMode;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.Button btnRecordStop;
		private System.Windows.Forms.Button btnRecord;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.CheckBox checkMouseLeft;
		private System.Windows.Forms.CheckBox checkMouseCenter;
		private System.Windows.Forms.CheckBox checkMouseRight;
		private System.Windows.Forms.Button btnShot;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.TextBox textNewWidth;
		private System.Windows.Forms.TextBox textNewHeight;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox textTimeout;
		private System.Windows.Forms.Label label16;
		/// <summary>
		/// Running totals shown in textMotion and textGio; they start at zero with the form and are
		/// never reset.
		/// </summary>
		int motionCount = 0;
		int alarmCount = 0;
		/// <summary>
		/// True only while a view started by btnStart_Click reported success; the record buttons
		/// read it to decide whether they must open and close the stream themselves.
		/// </summary>
		bool mIsViewing = false;
		private System.Windows.Forms.CheckBox chkAudio;
		private System.Windows.Forms.CheckBox chkIFrame;
		private System.Windows.Forms.ComboBox cmbDecoder;
		private System.Windows.Forms.Label label17;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Form1()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		// AXイベント
		private void axViewerCtrlActiveX1_OnDoubleClick(object sender, AxVIEWERCTRLAXLib._IViewerCtrlActiveXEvents_OnDoubleClickEvent e)
		{
			radioDoubleClick.Checked = true;
			displayMouseInfo(e.x, e.y, e.button, e.ctrlKey);
		}

		private void axViewerCtrlActiveX1_OnMouseDown(object sender, AxVIEWERCTRLAXLib._IViewerCtrlActiveXEvents_OnMouseDownEvent e)
		{
			radioMouseDown.Checked = true;
			displayMouseInfo(e.x, e.y, e.button, e.ctrlKey);
		}

		private void axViewerCtrlActiveX1_OnMouseEnter(object sender, AxVIEWERCTRLAXLib._IViewerCtrlActiveXEvents_OnMouseEnterEvent e)
		{
			radioMouseEnter.Checked = true;
			// Enter and leave events carry no position from the handler, so the coordinate boxes
			// are set to 0.
			displayMouseInfo(0, 0, e.button, e.ctrlKey);
		}

		private void axViewerCtrlActiveX1_OnMouseLeave(object sender, AxVIEWERCTRLAXLib._IViewerCtrlActiveXEvents_OnMouseLeaveEvent e)
		{
			radioMouseLeave.Checked = true;
			displayMouseInfo(0, 0, e.button, e.ctrlKey);
		}

		private void axViewerCtrlActiveX1_OnMouseMove(object sender, AxVIEWERCTRLAXLib._IViewerCtrlActiveXEvents_OnMouseMoveEvent e)
		{
			radioMouseMove.Checked = true;
			displayMouseInfo(e.x, e.y, e.button, e.ctrlKey);
		}

		private void axViewerCtrlActiveX1_OnMouseUp(object sender, AxVIEWERCTRLAXLib._IViewerCtrlActiveXEvents_OnMouseUpEvent e)
		{
			radioMouseUp.Checked = true;
			displayMouseInfo(e.x, e.y, e.button, e.ctrlKey);
		}

		private void axViewerCtrlActiveX1_OnStatusChange(object sender, AxVIEWERCTRLAXLib._IViewerCtrlActiveXEvents_OnStatusChangeEvent e)
		{
			// Codes other than SC_GIO_ON and SC_MOTION_ON are ignored, and the counters only ever go up.
			if (e.statusCode == SC_GIO_ON) {
				this.alarmCount++;
				textGio.Text = this.alarmCount.ToString();
			}
			if (e.statusCode == SC_MOTION_ON) {
				this.motionCount++;
				textMotion.Text = this.motionCount.ToString();
			}
		}

		/// <summary>
		/// Stops the control as the window closes, even if Stop was never pressed.
		/// </summary>
		private void Form1_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			this.axViewerCtrlActiveX1.Stop();
		}

		/// <summary>
		/// Mirrors one mouse event into the display: coordinates as text, then each modifier pair
		/// and each mouse button from the bit fields. A modifier's right-hand bit only counts when
		/// its base bit is set, and then exactly one of the left/right boxes is ticked. For example
		/// key = 5 (CTRL and SHIFT, no right bits) ticks L Ctrl and L Sh and clears both Alt boxes;
		/// key = 3 ticks R Ctrl; key = 2 alone clears both Ctrl boxes.
		/// </summary>
		private void displayMouseInfo(int x ,int y, int button, int key)
		{
			this.textMouseX.Text = x.ToString();
			this.textMouseY.Text = y.ToString();
			if ((key & KB_BIT_CTRL) != 0) {
				bool isRight = ((key & KB_BIT_CTRL_RIGHT) != 0);
				this.checkRightCtrl.Checked = isRight;
				this.checkLeftCtrl.Checked = !isRight;
			} else {
				this.checkRightCtrl.Checked = false;
				this.checkLeftCtrl.Checked = false;
			}
			if ((key & KB_BIT_SHIFT) != 0) {
				bool isRight = ((key & KB_BIT_SHIFT_RIGHT) != 0);
				this.checkRightShift.Checked = isRight;
				this.checkLeftShift.Checked = !isRight;
			} else {
				this.checkRightShift.Checked = false;
				this.checkLeftShift.Checked = false;
			}
			if ((key & KB_BIT_ALT) != 0) {
				bool isRight = ((key & KB_BIT_ALT_RIGHT) != 0);
				this.checkRightAlt.Checked = isRight;
				this.checkLeftAlt.Checked = !isRight;
			} else {
				this.checkRightAlt.Checked = false;
				this.checkLeftAlt.Checked = false;
			}
			// Buttons are independent bits, so several can be shown pressed at once; button = 17
			// ticks both L and C.
			this.checkMouseRight.Checked     = ((button & MB_BIT_RIGHT) != 0);
			this.checkMouseLeft.Checked      = ((button & MB_BIT_LEFT)  != 0);
			this.checkMouseCenter.Checked    = ((button & MB_BIT_CENTER)!= 0);
		}
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.textGio = new System.Windows.Forms.TextBox();
			this.textUser = new System.Windows.Forms.TextBox();
			this.textPass = new System.Windows.Forms.TextBox();
			this.radioMouseUp = new System.Windows.Forms.RadioButton();
			this.textCH = new System.Windows.Forms.TextBox();
			this.textMotion = new System.Windows.Forms.TextBox();
			this.textMouseX = new System.Windows.Forms.TextBox();
			this.textUrl = new System.Windows.Forms.TextBox();
			this.textMouseY = new System.Windows.Forms.TextBox();
			this.radioDoubleClick = new System.Windows.Forms.RadioButton();
			this.textApiValue = new System.Windows.Forms.TextBox();
			this.textApiName = new System.Windows.Forms.TextBox();
			this.radioMouseDown = new System.Windows.Forms.RadioButton();
			this.radioMouseLeave = new System.Windows.Forms.RadioButton();
			this.checkLeftShift = new System.Windows.Forms.CheckBox();
			this.checkRightShift = new System.Windows.Forms.CheckBox();
			this.checkRightAlt = new System.Windows.Forms.CheckBox();
			this.checkLeftAlt = new System.Windows.Forms.CheckBox();
			this.checkLeftCtrl = new System.Windows.Forms.CheckBox();
			this.radioMouseEnter = new System.Windows.Forms.RadioButton();
			this.checkRightCtrl = new System.Windows.Forms.CheckBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioMouseMove = new System.Windows.Forms.RadioButton();
			this.comboUIMode = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btnStart = new System.Windows.Forms.Button();
			this.btnStop = new System.Windows.Forms.Button();
			this.btnRecordStop = new System.Windows.Forms.Button();
			this.btnRecord = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.checkMouseLeft = new System.Windows.Forms.CheckBox();
			this.checkMouseCenter = new System.Windows.Forms.CheckBox();
			this.checkMouseRight = new System.Windows.Forms.CheckBox();
			this.btnShot = new System.Windows.Forms.Button();
			this.btnNew = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.label11 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.textNewWidth = new System.Windows.Forms.TextBox();
			this.textNewHeight = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.textTimeout = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.chkAudio = new System.Windows.Forms.CheckBox();
			this.chkIFrame = new System.Windows.Forms.CheckBox();
			this.axViewerCtrlActiveX1 = new AxVIEWERCTRLAXLib.AxViewerCtrlActiveX();
			this.cmbDecoder = new System.Windows.Forms.ComboBox();
			this.label17 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.axViewerCtrlActiveX1)).BeginInit();
			this.SuspendLayout();
			//
			// textGio
			//
			this.textGio.Enabled = false;
			this.textGio.Location = new System.Drawing.Point(273, 433);
			this.textGio.Name = "textGio";
			this.textGio.Size = new System.Drawing.Size(40, 22);
			this.textGio.TabIndex = 43;
			this.textGio.Text = "0";
			//
			// textUser
			//
			this.textUser.Location = new System.Drawing.Point(273, 288);
			this.textUser.Name = "textUser";
			this.textUser.Size = new System.Drawing.Size(44, 22);
			this.textUser.TabIndex = 45;
			this.textUser.Text = "admin";
			//
			// textPass
			//
			this.textPass.Location = new System.Drawing.Point(353, 288);
			this.textPass.Name = "textPass";
			this.textPass.PasswordChar = '*';
			this.textPass.Size = new System.Drawing.Size(54, 22);
			this.textPass.TabIndex = 47;
			this.textPass.Text = "9999";
			//
			// radioMouseUp
			//
			this.radioMouseUp.Enabled = false;
			this.radioMouseUp.Location = new System.Drawing.Point(98, 9);
			this.radioMouseUp.Name = "radioMouseUp";
			this.radioMouseUp.Size = new System.Drawing.Size(48, 19);
			this.radioMouseUp.TabIndex = 6;
			this.radioMouseUp.Text = "MU";
			//
			// textCH
			//
			this.textCH.Location = new System.Drawing.Point(141, 313);
			this.textCH.Name = "textCH";
			this.textCH.Size = new System.Drawing.Size(24, 22);
			this.textCH.TabIndex = 46;
			this.textCH.Text = "1";
			//
			// textMotion
			//
			this.textMotion.Enabled = false;
			this.textMotion.Location = new System.Drawing.Point(189, 434);
			this.textMotion.Name = "textMotion";
			this.textMotion.Size = new System.Drawing.Size(40, 22);
			this.textMotion.TabIndex = 38;
			this.textMotion.Text = "0";
			//
			// textMouseX
			//
			this.textMouseX.Enabled = false;
			this.textMouseX.Location = new System.Drawing.Point(35, 338);
			this.textMouseX.Name = "textMouseX";
			this.textMouseX.Size = new System.Drawing.Size(32, 22);
			this.textMouseX.TabIndex = 37;
			this.textMouseX.Text = "1";
			//
			// textUrl
			//
			this.textUrl.Location = new System.Drawing.Point(37, 288);
			this.textUrl.Name = "textUrl";
			this.textUrl.Size = new System.Drawing.Size(202, 22);
			this.textUrl.TabIndex = 36;
			this.textUrl.Text = "http://192.168.0.168/";
			//
			// textMouseY
			//
			this.textMouseY.Enabled = false;
			this.textMouseY.Location = new System.Drawing.Point(92, 338);
			this.textMouseY.Name = "textMouseY";
			this.textMouseY.Size = new System.Drawing.Size(32, 22);
			this.textMouseY.TabIndex = 39;
			this.textMouseY.Text = "1";
			//
			// radioDoubleClick
			//
			this.radioDoubleClick.Enabled = false;
			this.radioDoubleClick.Location = new System.Drawing.Point(8, 9);
			this.radioDoubleClick.Name = "radioDoubleClick";
			this.radioDoubleClick.Size = new System.Drawing.Size(40, 19);
			this.radioDoubleClick.TabIndex = 6;
			this.radioDoubleClick.Text = "DC";
			//
			// textApiValue
			//
			this.textApiValue.Location = new System.Drawing.Point(172, 405);
			this.textApiValue.Name = "textApiValue";
			this.textApiValue.Size = new System.Drawing.Size(80, 22);
			this.textApiValue.TabIndex = 42;
			//
			// textApiName
			//
			this.textApiName.Location = new System.Drawing.Point(37, 405);
			this.textApiName.Name = "textApiName";
			this.textApiName.Size = new System.Drawing.Size(95, 22);
			this.textApiName.TabIndex = 40;
			this.textApiName.Text = "getmachinecode";
			//
			// radioMouseDown
			//
			this.radioMouseDown.Enabled = false;
			this.radioMouseDown.Location = new System.Drawing.Point(51, 9);
			this.radioMouseDown.Name = "radioMouseDown";
			this.radioMouseDown.Size = new System.Drawing.Size(50, 19);
			this.radioMouseDown.TabIndex = 6;
			this.radioMouseDown.Text = "MD";
			//
			// radioMouseLeave
			//
			this.radioMouseLeave.Enabled = false;
			this.radioMouseLeave.Location = new System.Drawing.Point(99, 28);
			this.radioMouseLeave.Name = "radioMouseLeave";
			this.radioMouseLeave.Size = new System.Drawing.Size(40, 18);
			this.radioMouseLeave.TabIndex = 6;
			this.radioMouseLeave.Text = "ML";
			//
			// checkLeftShift
			//
			this.checkLeftShift.Enabled = false;
			this.checkLeftShift.Location = new System.Drawing.Point(278, 366);
			this.checkLeftShift.Name = "checkLeftShift";
			this.checkLeftShift.Size = new System.Drawing.Size(56, 19);
			this.checkLeftShift.TabIndex = 56;
			this.checkLeftShift.Text = "L Sh";
			//
			// checkRightShift
			//
			this.checkRightShift.Enabled = false;
			this.checkRightShift.Location = new System.Drawing.Point(278, 384);
			this.checkRightShift.Name = "checkRightShift";
			this.checkRightShift.Size = new System.Drawing.Size(56, 18);
			this.checkRightShift.TabIndex = 55;
			this.checkRightShift.Text = "R Sh";
			//
			// checkRightAlt
			//
			this.checkRightAlt.Enabled = false;
			this.checkRightAlt.Location = new System.Drawing.Point(230, 384);
			this.checkRightAlt.Name = "checkRightAlt";
			this.checkRightAlt.Size = new System.Drawing.Size(56, 18);
			this.checkRightAlt.TabIndex = 51;
			this.checkRightAlt.Text = "R Alt";
			//
			// checkLeftAlt
			//
			this.checkLeftAlt.Enabled = false;
			this.checkLeftAlt.Location = new System.Drawing.Point(230, 366);
			this.checkLeftAlt.Name = "checkLeftAlt";
			this.checkLeftAlt.Size = new System.Drawing.Size(56, 19);
			this.checkLeftAlt.TabIndex = 50;
			this.checkLeftAlt.Text = "L Alt";
			//
			// checkLeftCtrl
			//
			this.checkLeftCtrl.Enabled = false;
			this.checkLeftCtrl.Location = new System.Drawing.Point(182, 366);
			this.checkLeftCtrl.Name = "checkLeftCtrl";
			this.checkLeftCtrl.Size = new System.Drawing.Size(56, 19);
			this.checkLeftCtrl.TabIndex = 53;
			this.checkLeftCtrl.Text = "L Ctrl";
			//
			// radioMouseEnter
			//
			this.radioMouseEnter.Enabled = false;
			this.radioMouseEnter.Location = new System.Drawing.Point(51, 28);
			this.radioMouseEnter.Name = "radioMouseEnter";
			this.radioMouseEnter.Size = new System.Drawing.Size(40, 18);
			this.radioMouseEnter.TabIndex = 6;
			this.radioMouseEnter.Text = "ME";
			//
			// checkRightCtrl
			//
			this.checkRightCtrl.Enabled = false;
			this.checkRightCtrl.Location = new System.Drawing.Point(182, 384);
			this.checkRightCtrl.Name = "checkRightCtrl";
			this.checkRightCtrl.Size = new System.Drawing.Size(56, 18);
			this.checkRightCtrl.TabIndex = 52;
			this.checkRightCtrl.Text = "R Ctrl";
			//
			// label12
			//
			this.label12.Location = new System.Drawing.Point(186, 345);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(32, 19);
			this.label12.TabIndex = 31;
			this.label12.Text = "Mice:";
			//
			// label8
			//
			this.label8.Location = new System.Drawing.Point(74, 342);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(25, 21);
			this.label8.TabIndex = 21;
			this.label8.Text = "Y:";
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.radioMouseUp);
			this.groupBox1.Controls.Add(this.radioDoubleClick);
			this.groupBox1.Controls.Add(this.radioMouseEnter);
			this.groupBox1.Controls.Add(this.radioMouseMove);
			this.groupBox1.Controls.Add(this.radioMouseLeave);
			this.groupBox1.Controls.Add(this.radioMouseDown);
			this.groupBox1.Location = new System.Drawing.Point(35, 353);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(148, 48);
			this.groupBox1.TabIndex = 60;
			this.groupBox1.TabStop = false;
			//
			// radioMouseMove
			//
			this.radioMouseMove.Enabled = false;
			this.radioMouseMove.Location = new System.Drawing.Point(8, 28);
			this.radioMouseMove.Name = "radioMouseMove";
			this.radioMouseMove.Size = new System.Drawing.Size(48, 18);
			this.radioMouseMove.TabIndex = 6;
			this.radioMouseMove.Text = "MM";
			//
			// comboUIMode
			//
			this.comboUIMode.Items.AddRange(new object[] {
				"Normal",
				"Motion",
				"Mask"});
			this.comboUIMode.Location = new System.Drawing.Point(37, 315);
			this.comboUIMode.Name = "comboUIMode";
			this.comboUIMode.Size = new System.Drawing.Size(72, 20);
			this.comboUIMode.TabIndex = 59;
			this.comboUIMode.Text = "Normal";
			//
			// label9
			//
			this.label9.Location = new System.Drawing.Point(5, 317);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(40, 18);
			this.label9.TabIndex = 19;
			this.label9.Text = "Mode:";
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(5, 288);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 19);
			this.label1.TabIndex = 25;
			this.label1.Text = "URL:";
			//
			// btnStart
			//
			this.btnStart.Location = new System.Drawing.Point(318, 429);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(40, 28);
			this.btnStart.TabIndex = 11;
			this.btnStart.Text = "Start";
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			//
			// btnStop
			//
			this.btnStop.Location = new System.Drawing.Point(364, 429);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(40, 28);
			this.btnStop.TabIndex = 14;
			this.btnStop.Text = "Stop";
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			//
			// btnRecordStop
			//
			this.btnRecordStop.Location = new System.Drawing.Point(46, 429);
			this.btnRecordStop.Name = "btnRecordStop";
			this.btnRecordStop.Size = new System.Drawing.Size(43, 28);
			this.btnRecordStop.TabIndex = 13;
			this.btnRecordStop.Text = "Rec X";
			this.btnRecordStop.Click += new System.EventHandler(this.btnRecordStop_Click);
			//
			// btnRecord
			//
			this.btnRecord.Location = new System.Drawing.Point(5, 429);
			this.btnRecord.Name = "btnRecord";
			this.btnRecord.Size = new System.Drawing.Size(40, 28);
			this.btnRecord.TabIndex = 12;
			this.btnRecord.Text = "Rec";
			this.btnRecord.Click += new System.EventHandler(this.btnRecord_Click);
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(239, 290);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 19);
			this.label2.TabIndex = 20;
			this.label2.Text = "User:";
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(317, 290);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 19);
			this.label3.TabIndex = 22;
			this.label3.Text = "Pass:";
			//
			// label4
			//
			this.label4.Location = new System.Drawing.Point(117, 318);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(24, 17);
			this.label4.TabIndex = 32;
			this.label4.Text = "CH:";
			//
			// label5
			//
			this.label5.Location = new System.Drawing.Point(140, 435);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(43, 17);
			this.label5.TabIndex = 34;
			this.label5.Text = "Motion:";
			//
			// label6
			//
			this.label6.Location = new System.Drawing.Point(235, 436);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(32, 17);
			this.label6.TabIndex = 33;
			this.label6.Text = "GIO:";
			//
			// label7
			//
			this.label7.Location = new System.Drawing.Point(17, 342);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(16, 17);
			this.label7.TabIndex = 28;
			this.label7.Text = "X:";
			//
			// label10
			//
			this.label10.Location = new System.Drawing.Point(5, 371);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(40, 18);
			this.label10.TabIndex = 27;
			this.label10.Text = "Event:";
			//
			// checkMouseLeft
			//
			this.checkMouseLeft.Enabled = false;
			this.checkMouseLeft.Location = new System.Drawing.Point(224, 339);
			this.checkMouseLeft.Name = "checkMouseLeft";
			this.checkMouseLeft.Size = new System.Drawing.Size(32, 28);
			this.checkMouseLeft.TabIndex = 54;
			this.checkMouseLeft.Text = "L";
			//
			// checkMouseCenter
			//
			this.checkMouseCenter.Enabled = false;
			this.checkMouseCenter.Location = new System.Drawing.Point(256, 339);
			this.checkMouseCenter.Name = "checkMouseCenter";
			this.checkMouseCenter.Size = new System.Drawing.Size(32, 28);
			this.checkMouseCenter.TabIndex = 57;
			this.checkMouseCenter.Text = "C";
			//
			// checkMouseRight
			//
			this.checkMouseRight.Enabled = false;
			this.checkMouseRight.Location = new System.Drawing.Point(288, 339);
			this.checkMouseRight.Name = "checkMouseRight";
			this.checkMouseRight.Size = new System.Drawing.Size(32, 28);
			this.checkMouseRight.TabIndex = 58;
			this.checkMouseRight.Text = "R";
			//
			// btnShot
			//
			this.btnShot.Location = new System.Drawing.Point(92, 429);
			this.btnShot.Name = "btnShot";
			this.btnShot.Size = new System.Drawing.Size(40, 28);
			this.btnShot.TabIndex = 8;
			this.btnShot.Text = "Shot";
			this.btnShot.Click += new System.EventHandler(this.btnShot_Click);
			//
			// btnNew
			//
			this.btnNew.Location = new System.Drawing.Point(364, 397);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(43, 21);
			this.btnNew.TabIndex = 9;
			this.btnNew.Text = "New1";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			//
			// button1
			//
			this.button1.Location = new System.Drawing.Point(328, 406);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(30, 18);
			this.button1.TabIndex = 10;
			this.button1.Text = "Ver";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			//
			// label11
			//
			this.label11.Location = new System.Drawing.Point(7, 409);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(30, 20);
			this.label11.TabIndex = 30;
			this.label11.Text = "API:";
			//
			// label13
			//
			this.label13.Location = new System.Drawing.Point(131, 407);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(40, 20);
			this.label13.TabIndex = 29;
			this.label13.Text = "value:";
			//
			// button2
			//
			this.button2.Location = new System.Drawing.Point(258, 405);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(32, 23);
			this.button2.TabIndex = 15;
			this.button2.Text = "Set";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			//
			// button3
			//
			this.button3.Location = new System.Drawing.Point(290, 405);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(32, 23);
			this.button3.TabIndex = 18;
			this.button3.Text = "Get";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			//
			// textNewWidth
			//
			this.textNewWidth.Location = new System.Drawing.Point(359, 334);
			this.textNewWidth.Name = "textNewWidth";
			this.textNewWidth.Size = new System.Drawing.Size(48, 22);
			this.textNewWidth.TabIndex = 66;
			this.textNewWidth.Text = "320";
			//
			// textNewHeight
			//
			this.textNewHeight.Location = new System.Drawing.Point(359, 356);
			this.textNewHeight.Name = "textNewHeight";
			this.textNewHeight.Size = new System.Drawing.Size(48, 22);
			this.textNewHeight.TabIndex = 67;
			this.textNewHeight.Text = "240";
			//
			// label14
			//
			this.label14.Location = new System.Drawing.Point(319, 336);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(40, 19);
			this.label14.TabIndex = 64;
			this.label14.Text = "newW:";
			//
			// label15
			//
			this.label15.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label15.Location = new System.Drawing.Point(319, 359);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(40, 19);
			this.label15.TabIndex = 62;
			this.label15.Text = "newH:";
			//
			// textTimeout
			//
			this.textTimeout.Location = new System.Drawing.Point(372, 311);
			this.textTimeout.Name = "textTimeout";
			this.textTimeout.Size = new System.Drawing.Size(35, 22);
			this.textTimeout.TabIndex = 65;
			this.textTimeout.Text = "3000";
			//
			// label16
			//
			this.label16.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label16.Location = new System.Drawing.Point(322, 315);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(48, 19);
			this.label16.TabIndex = 63;
			this.label16.Text = "Timeout:";
			//
			// chkAudio
			//
			this.chkAudio.AutoSize = true;
			this.chkAudio.Location = new System.Drawing.Point(176, 313);
			this.chkAudio.Name = "chkAudio";
			this.chkAudio.Size = new System.Drawing.Size(53, 16);
			this.chkAudio.TabIndex = 68;
			this.chkAudio.Text = "Audio";
			this.chkAudio.UseVisualStyleBackColor = true;
			//
			// chkIFrame
			//
			this.chkIFrame.AutoSize = true;
			this.chkIFrame.Location = new System.Drawing.Point(176, 329);
			this.chkIFrame.Name = "chkIFrame";
			this.chkIFrame.Size = new System.Drawing.Size(61, 16);
			this.chkIFrame.TabIndex = 68;
			this.chkIFrame.Text = "I-Frame";
			this.chkIFrame.UseVisualStyleBackColor = true;
			//
			// axViewerCtrlActiveX1
			//
			this.axViewerCtrlActiveX1.Enabled = true;
			this.axViewerCtrlActiveX1.Location = new System.Drawing.Point(5, 3);
			this.axViewerCtrlActiveX1.Name = "axViewerCtrlActiveX1";
			this.axViewerCtrlActiveX1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axViewerCtrlActiveX1.OcxState")));
			this.axViewerCtrlActiveX1.Size = new System.Drawing.Size(402, 279);
			this.axViewerCtrlActiveX1.TabIndex = 61;
			this.axViewerCtrlActiveX1.OnMouseMove += new AxVIEWERCTRLAXLib._IViewerCtrlActiveXEvents_OnMouseMoveEventHandler(this.axViewerCtrlActiveX1_OnMouseMove);
			this.axViewerCtrlActiveX1.OnStatusChange += new AxVIEWERCTRLAXLib._IViewerCtrlActiveXEvents_OnStatusChangeEventHandler(this.axViewerCtrlActiveX1_OnStatusChange);
			this.axViewerCtrlActiveX1.OnMouseLeave += new AxVIEWERCTRLAXLib._IViewerCtrlActiveXEvents_OnMouseLeaveEventHandler(this.axViewerCtrlActiveX1_OnMouseLeave);
			this.axViewerCtrlActiveX1.OnMouseDown += new AxVIEWERCTRLAXLib._IViewerCtrlActiveXEvents_OnMouseDownEventHandler(this.axViewerCtrlActiveX1_OnMouseDown);
			this.axViewerCtrlActiveX1.OnMouseUp += new AxVIEWERCTRLAXLib._IViewerCtrlActiveXEvents_OnMouseUpEventHandler(this.axViewerCtrlActiveX1_OnMouseUp);
			this.axViewerCtrlActiveX1.OnMouseEnter += new AxVIEWERCTRLAXLib._IViewerCtrlActiveXEvents_OnMouseEnterEventHandler(this.axViewerCtrlActiveX1_OnMouseEnter);
			this.axViewerCtrlActiveX1.OnDoubleClick += new AxVIEWERCTRLAXLib._IViewerCtrlActiveXEvents_OnDoubleClickEventHandler(this.axViewerCtrlActiveX1_OnDoubleClick);
			//
			// cmbDecoder
			//
			this.cmbDecoder.Items.AddRange(new object[] {
				"Default",
				"ffdshow"});
			this.cmbDecoder.Location = new System.Drawing.Point(245, 325);
			this.cmbDecoder.Name = "cmbDecoder";
			this.cmbDecoder.Size = new System.Drawing.Size(72, 20);
			this.cmbDecoder.TabIndex = 69;
			this.cmbDecoder.Text = "Default";
			//
			// label17
			//
			this.label17.Location = new System.Drawing.Point(254, 310);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(40, 18);
			this.label17.TabIndex = 70;
			this.label17.Text = "Decoder:";
			//
			// Form1
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(412, 462);
			this.Controls.Add(this.cmbDecoder);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.chkIFrame);
			this.Controls.Add(this.chkAudio);
			this.Controls.Add(this.textNewWidth);
			this.Controls.Add(this.textNewHeight);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.textTimeout);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.axViewerCtrlActiveX1);
			this.Controls.Add(this.textGio);
			this.Controls.Add(this.textUser);
			this.Controls.Add(this.textPass);
			this.Controls.Add(this.textCH);
			this.Controls.Add(this.textMotion);
			this.Controls.Add(this.textMouseX);
			this.Controls.Add(this.textUrl);
			this.Controls.Add(this.textMouseY);
			this.Controls.Add(this.textApiValue);
			this.Controls.Add(this.textApiName);
			this.Controls.Add(this.checkLeftShift);
			this.Controls.Add(this.checkRightShift);
			this.Controls.Add(this.checkRightAlt);
			this.Controls.Add(this.checkLeftAlt);
			this.Controls.Add(this.checkLeftCtrl);
			this.Controls.Add(this.checkRightCtrl);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.comboUIMode);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.btnRecordStop);
			this.Controls.Add(this.btnRecord);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.checkMouseLeft);
			this.Controls.Add(this.checkMouseCenter);
			this.Controls.Add(this.checkMouseRight);
			this.Controls.Add(this.btnShot);
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button3);
			this.Name = "Form1";
			this.Text = "Form1";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.axViewerCtrlActiveX1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Indices into comboUIMode's item list ("Normal", "Motion", "Mask"), so they must stay in
		/// step with that list's order.
		/// </summary>
		const int UIMODE_NORMAL   = 0;
		const int UIMODE_MOTION   = 1;
		const int UIMODE_MASK     = 2;

		/// <summary>
		/// Configures the control from the form and begins live viewing.
		/// </summary>
		private void btnStart_Click(object sender, System.EventArgs e) {
			this.axViewerCtrlActiveX1.LiveURL = this.textUrl.Text;
			// A channel that does not parse as an integer leaves the control's previous CHID in
			// place.
			try {
				this.axViewerCtrlActiveX1.CHID = int.Parse(this.textCH.Text);
			} catch {;}
			// The base flag is always set; Motion adds 0x3 giving 0x10000003, Mask adds 0x5 giving
			// 0x10000005. Any other index, including -1 for no selection, keeps the base value
			// like Normal.
			int uiModeFlags = 0x10000000;
			switch(this.comboUIMode.SelectedIndex) {
				case UIMODE_NORMAL:
					break;
				case UIMODE_MOTION:
					uiModeFlags |= 0x00000003;
					break;
				case UIMODE_MASK:
					uiModeFlags |= 0x00000005;
					break;
			}
			this.axViewerCtrlActiveX1.UIMode = uiModeFlags;
			this.axViewerCtrlActiveX1.MediaUsername = this.textUser.Text;
			this.axViewerCtrlActiveX1.MediaPassword = this.textPass.Text;
			// As with the channel, an unparsable timeout keeps whatever value the control already
			// had.
			try {
				this.axViewerCtrlActiveX1.NetworkTimeout = int.Parse(this.textTimeout.Text);
			} catch {;}
			// Sound properties are only ever set to 1 here; unticking Audio before a later Start
			// does not turn them back off.
			if (this.chkAudio.Checked) {
				this.axViewerCtrlActiveX1.IsPlaySound = 1;
				this.axViewerCtrlActiveX1.IsPlayAudioForStart = 1;
			}
			this.axViewerCtrlActiveX1.OnlyIFrame = chkIFrame.Checked?1:0;
			// Index 1 is "ffdshow"; for "Default" the Decoder property is left as it was.
			if (this.cmbDecoder.SelectedIndex == 1) {
				this.axViewerCtrlActiveX1.Decoder = "{04FE9017-F873-410E-871E-AB91661A4EF7}";
			}
			this.axViewerCtrlActiveX1.Start(0x00000003);
			this.axViewerCtrlActiveX1.StartReceiver();
			// ViewStart's return value is compared with 1, so any other result leaves mIsViewing
			// false and the record buttons will treat the stream as not open.
			this.mIsViewing = 1 == this.axViewerCtrlActiveX1.ViewStart();
		}

		private void btnStop_Click(object sender, System.EventArgs e) {
			this.axViewerCtrlActiveX1.ViewStop();
			this.axViewerCtrlActiveX1.StopReceiver();
			this.axViewerCtrlActiveX1.Stop();
			this.mIsViewing = false;
		}

		/// <summary>
		/// Each recording replaces the previous file because an existing AVI at the fixed path is
		/// deleted first.
		/// </summary>
		private void btnRecord_Click(object sender, System.EventArgs e) {
			string aviFile = @"c:\temp\VDCTest.avi";
			if (File.Exists(aviFile)) File.Delete(aviFile);

			// Without a running view, only the URL, credentials and sound are applied before
			// opening the stream; channel, UI mode and timeout keep the control's current values.
			if (!this.mIsViewing) {
				this.axViewerCtrlActiveX1.LiveURL = this.textUrl.Text;
				this.axViewerCtrlActiveX1.MediaUsername = this.textUser.Text;
				this.axViewerCtrlActiveX1.MediaPassword = this.textPass.Text;
				if (this.chkAudio.Checked) {
					this.axViewerCtrlActiveX1.IsPlaySound = 1;
				}
				this.axViewerCtrlActiveX1.Start(0x00000003);
				this.axViewerCtrlActiveX1.StartReceiver();
			}

			this.axViewerCtrlActiveX1.RecordAviStart(aviFile);
		}

		/// <summary>
		/// Stops the AVI and, when Start was not used, closes the stream that btnRecord_Click
		/// opened, matching its Start/StartReceiver with StopReceiver/Stop.
		/// </summary>
		private void btnRecordStop_Click(object sender, System.EventArgs e) {
			this.axViewerCtrlActiveX1.RecordAviStop();

			if (!this.mIsViewing) {
				this.axViewerCtrlActiveX1.StopReceiver();
				this.axViewerCtrlActiveX1.Stop();
			}
		}

		/// <summary>
		/// Saves the current frame to a fixed path, replacing nothing explicitly; the control is
		/// asked to write the file whether or not a stream is running.
		/// </summary>
		private void btnShot_Click(object sender, System.EventArgs e) {
			string imgFile = @"c:\temp\VDCTest.jpg";
			this.axViewerCtrlActiveX1.SaveCurrentImage(imgFile);
		}

		/// <summary>
		/// Sends the API name and value to the device at the form's URL and shows a message for the
		/// two-letter result string; any string other than the five known codes, including an empty
		/// one, gets the default message.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e) {
			this.axViewerCtrlActiveX1.LiveURL = this.textUrl.Text;
			this.axViewerCtrlActiveX1.MediaUsername = this.textUser.Text;
			this.axViewerCtrlActiveX1.MediaPassword = this.textPass.Text;
			string result = this.axViewerCtrlActiveX1.DeviceAPIEasySet(this.textApiName.Text, this.textApiValue.Text);

			string dispMsg;
			switch(result) {
				case "OK":
					dispMsg = "The operation is successful.";
					break;
				case "NG":
					dispMsg = "An error occurred when executing the command.";
					break;
				case "NS":
					dispMsg = "No such service exists.";
					break;
				case "UW":
					dispMsg = "The command is unknown.";
					break;
				case "UA":
					dispMsg = "Under authority (inadequate authority) to execute this command.";
					break;
				default:
					dispMsg = "Unknow result code.";
					break;
			}
			MessageBox.Show(dispMsg);
		}

		/// <summary>
		/// Reads an API value; a non-empty answer goes into textApiValue, while null or "" means
		/// the call failed and the numeric code from GetLastErrorCode picks the message instead.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e) {
			this.axViewerCtrlActiveX1.LiveURL = this.textUrl.Text;
			this.axViewerCtrlActiveX1.MediaPassword = this.textPass.Text;
			this.axViewerCtrlActiveX1.MediaUsername = this.textUser.Text;
			string result = this.axViewerCtrlActiveX1.DeviceAPIEasyGet(this.textApiName.Text);
			if (result == null || result.Equals("")) {
				int rCode = this.axViewerCtrlActiveX1.GetLastErrorCode();
				string dispMsg;
				switch(rCode) {
					case ER_API_MSG_OK:
						dispMsg = "The operation is successful.";
						break;
					case ER_API_MSG_NG:
						dispMsg = "An error occurred when executing the command.";
						break;
					case ER_API_MSG_NS:
						dispMsg = "No such service exists.";
						break;
					case ER_API_MSG_UW:
						dispMsg = "The command is unknown.";
						break;
					case ER_API_MSG_UA:
						dispMsg = "Under authority (inadequate authority) to execute this command.";
						break;
					default:
						dispMsg = "Unknow result code.";
						break;
				}
				MessageBox.Show(dispMsg);
			} else {
				this.textApiValue.Text = result;
			}
		}

		/// <summary>
		/// Opens a separate VCAForm with the same connection settings plus the new width and
		/// height. The combo index is passed unchecked and may be -1; if any of the four numeric
		/// fields fails to parse, Run is never called and nothing is shown.
		/// </summary>
		private void btnNew_Click(object sender, System.EventArgs e) {
			VCAForm frm = new VCAForm();
			try {
				int ui = this.comboUIMode.SelectedIndex;
				int ch = int.Parse(this.textCH.Text);
				int nw = int.Parse(this.textNewWidth.Text);
				int nh = int.Parse(this.textNewHeight.Text);
				int nt = int.Parse(this.textTimeout.Text);
				frm.Run(this.textUrl.Text, this.textUser.Text, this.textPass.Text, ui, ch, nw, nh, nt);
			} catch { ;}
		}

		/// <summary>
		/// Shows the string returned by the control's Version call in a message box.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e) {
			MessageBox.Show(this.axViewerCtrlActiveX1.Version());
		}
	}
}
