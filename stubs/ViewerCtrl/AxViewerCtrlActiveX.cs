// Stand-in for the network-camera viewer ActiveX control that VCATest hosts. It is a plain Windows
// Forms control (there is no COM here) with only the members that VCATest calls. It decodes no video
// and plays no sound: while receiving it draws its own frames, showing the settings it was started
// with, and it "records" by writing those frames as JPEGs one after another, not as a real AVI.
// It talks to the camera stand-in (stubs/camera.py) over plain HTTP at LiveURL, with the account
// in HTTP Basic: "live" checks the account, "status" hands over the queued status events, "get" and
// "set" run the API; each answer is a code (200 OK, 205 NG, 210 NS, 215 UW, 220 UA), a line, then the value.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace AxVIEWERCTRLAXLib {
	/// <summary>
	/// Raises its own mouse events with coordinates and button and modifier bit masks, only when a
	/// handler is attached, and links its calls in a fixed order: Start sets a flag, and
	/// StartReceiver turns on the 100 ms frame timer only after Start and a 200 answer to "live",
	/// then starts a background thread, if none is set, that polls "status" every 200 ms until
	/// StopReceiver clears that field, posting each code to the UI thread with BeginInvoke. Each
	/// timer tick replaces the shared frame bitmap, disposing the old one, appends it to any open
	/// recording stream, and repaints while the flag set by ViewStart holds; otherwise OnPaint
	/// clears to black. DeviceAPIEasySet and DeviceAPIEasyGet keep each request's code for
	/// GetLastErrorCode, which starts at 300, the same code a failed or unrecognised request gives;
	/// Set returns the code's short text, or empty for 300, and Get returns the value only on 200.
	/// Stop undoes viewing, receiving and recording before dropping the frame, and Dispose runs it.
	/// </summary>
	public delegate void _IViewerCtrlActiveXEvents_OnMouseDownEventHandler(object sender, _IViewerCtrlActiveXEvents_OnMouseDownEvent e);
	public delegate void _IViewerCtrlActiveXEvents_OnMouseUpEventHandler(object sender, _IViewerCtrlActiveXEvents_OnMouseUpEvent e);
	public delegate void _IViewerCtrlActiveXEvents_OnMouseMoveEventHandler(object sender, _IViewerCtrlActiveXEvents_OnMouseMoveEvent e);
	public delegate void _IViewerCtrlActiveXEvents_OnMouseEnterEventHandler(object sender, _IViewerCtrlActiveXEvents_OnMouseEnterEvent e);
	public delegate void _IViewerCtrlActiveXEvents_OnMouseLeaveEventHandler(object sender, _IViewerCtrlActiveXEvents_OnMouseLeaveEvent e);
	public delegate void _IViewerCtrlActiveXEvents_OnDoubleClickEventHandler(object sender, _IViewerCtrlActiveXEvents_OnDoubleClickEvent e);
	public delegate void _IViewerCtrlActiveXEvents_OnStatusChangeEventHandler(object sender, _IViewerCtrlActiveXEvents_OnStatusChangeEvent e);

	public class _IViewerCtrlActiveXEvents_OnMouseDownEvent { public int x, y, button, ctrlKey; }
	public class _IViewerCtrlActiveXEvents_OnMouseUpEvent { public int x, y, button, ctrlKey; }
	public class _IViewerCtrlActiveXEvents_OnMouseMoveEvent { public int x, y, button, ctrlKey; }
	public class _IViewerCtrlActiveXEvents_OnDoubleClickEvent { public int x, y, button, ctrlKey; }
	public class _IViewerCtrlActiveXEvents_OnMouseEnterEvent { public int button, ctrlKey; }
	public class _IViewerCtrlActiveXEvents_OnMouseLeaveEvent { public int button, ctrlKey; }
	public class _IViewerCtrlActiveXEvents_OnStatusChangeEvent { public int statusCode; }

	public class AxViewerCtrlActiveX : Control, ISupportInitialize
	{
		public new event _IViewerCtrlActiveXEvents_OnMouseDownEventHandler OnMouseDown;
		public new event _IViewerCtrlActiveXEvents_OnMouseUpEventHandler OnMouseUp;
		public new event _IViewerCtrlActiveXEvents_OnMouseMoveEventHandler OnMouseMove;
		public new event _IViewerCtrlActiveXEvents_OnMouseEnterEventHandler OnMouseEnter;
		public new event _IViewerCtrlActiveXEvents_OnMouseLeaveEventHandler OnMouseLeave;
		public new event _IViewerCtrlActiveXEvents_OnDoubleClickEventHandler OnDoubleClick;
		public event _IViewerCtrlActiveXEvents_OnStatusChangeEventHandler OnStatusChange;

		public AxHost.State OcxState { get; set; }
		public string LiveURL { get; set; }
		public int CHID { get; set; }
		public int UIMode { get; set; }
		public string MediaUsername { get; set; }
		public string MediaPassword { get; set; }
		public int NetworkTimeout { get; set; }
		public int IsPlaySound { get; set; }
		public int IsPlayAudioForStart { get; set; }
		public int OnlyIFrame { get; set; }
		public string Decoder { get; set; }

		private Timer receiver = new Timer();
		private bool started, viewing;
		private int frameCount;
		private Bitmap frame;
		private Stream record;
		private Thread statusReader;
		private int lastErrorCode = 300;
		private static readonly int[] CODES = { 200, 205, 210, 215, 220 };
		private static readonly string[] CODE_TEXTS = { "OK", "NG", "NS", "UW", "UA" };

		public AxViewerCtrlActiveX()
		{
			this.receiver.Interval = 100;
			this.receiver.Tick += new EventHandler(this.receiveFrame);
			this.MouseDown += delegate(object sender, MouseEventArgs e) {
				if (this.OnMouseDown != null) this.OnMouseDown(this, new _IViewerCtrlActiveXEvents_OnMouseDownEvent { x = e.X, y = e.Y, button = buttonBits(e.Button), ctrlKey = keyBits() });
			};
			this.MouseUp += delegate(object sender, MouseEventArgs e) {
				if (this.OnMouseUp != null) this.OnMouseUp(this, new _IViewerCtrlActiveXEvents_OnMouseUpEvent { x = e.X, y = e.Y, button = buttonBits(e.Button), ctrlKey = keyBits() });
			};
			this.MouseMove += delegate(object sender, MouseEventArgs e) {
				if (this.OnMouseMove != null) this.OnMouseMove(this, new _IViewerCtrlActiveXEvents_OnMouseMoveEvent { x = e.X, y = e.Y, button = buttonBits(e.Button), ctrlKey = keyBits() });
			};
			this.MouseDoubleClick += delegate(object sender, MouseEventArgs e) {
				if (this.OnDoubleClick != null) this.OnDoubleClick(this, new _IViewerCtrlActiveXEvents_OnDoubleClickEvent { x = e.X, y = e.Y, button = buttonBits(e.Button), ctrlKey = keyBits() });
			};
			this.MouseEnter += delegate(object sender, EventArgs e) {
				if (this.OnMouseEnter != null) this.OnMouseEnter(this, new _IViewerCtrlActiveXEvents_OnMouseEnterEvent { button = buttonBits(Control.MouseButtons), ctrlKey = keyBits() });
			};
			this.MouseLeave += delegate(object sender, EventArgs e) {
				if (this.OnMouseLeave != null) this.OnMouseLeave(this, new _IViewerCtrlActiveXEvents_OnMouseLeaveEvent { button = buttonBits(Control.MouseButtons), ctrlKey = keyBits() });
			};
		}

		// Button bits: left 1, right 2, middle 16.
		private static int buttonBits(MouseButtons b)
		{
			return ((b & MouseButtons.Left) != 0 ? 1 : 0) | ((b & MouseButtons.Right) != 0 ? 2 : 0) | ((b & MouseButtons.Middle) != 0 ? 16 : 0);
		}

		// Modifier bits: Ctrl 1, Shift 4, Alt 16. Windows Forms does not tell the side, so no *_RIGHT bit is set.
		private static int keyBits()
		{
			Keys k = Control.ModifierKeys;
			return ((k & Keys.Control) != 0 ? 1 : 0) | ((k & Keys.Shift) != 0 ? 4 : 0) | ((k & Keys.Alt) != 0 ? 16 : 0);
		}

		public void BeginInit() {}
		public void EndInit() {}

		public void Start(int mode)
		{
			this.started = true;
		}

		// Connects to the camera: frames come only when it accepts the account.
		public void StartReceiver()
		{
			string answer;
			this.receiver.Enabled = this.started && this.request("live?ch=" + this.CHID, out answer) == 200;
			if (this.receiver.Enabled && this.statusReader == null) {
				this.statusReader = new Thread(this.readStatus);
				this.statusReader.IsBackground = true;
				this.statusReader.Start();
			}
		}

		// Fetches the camera's status events while receiving and raises each on the form's thread.
		private void readStatus()
		{
			while (this.statusReader == Thread.CurrentThread) {
				string events;
				if (this.request("status", out events) == 200) {
					foreach (string code in events.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)) {
						_IViewerCtrlActiveXEvents_OnStatusChangeEvent e = new _IViewerCtrlActiveXEvents_OnStatusChangeEvent { statusCode = int.Parse(code) };
						try {
							this.BeginInvoke(new MethodInvoker(delegate { if (this.OnStatusChange != null) this.OnStatusChange(this, e); }));
						} catch (InvalidOperationException) {}
					}
				}
				Thread.Sleep(200);
			}
		}

		// Calls the camera at LiveURL with the account. Gives the camera's code, and the text after it
		// in value, or 300 when the camera can't be reached or answers with no known code.
		private int request(string path, out string value)
		{
			value = "";
			try {
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(this.LiveURL), path));
				req.Proxy = null;
				if (this.NetworkTimeout > 0) req.Timeout = this.NetworkTimeout;
				req.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(this.MediaUsername + ":" + this.MediaPassword));
				using (WebResponse res = req.GetResponse())
				using (StreamReader reader = new StreamReader(res.GetResponseStream())) {
					string[] answer = reader.ReadToEnd().Split(new char[] { '\n' }, 2);
					int code;
					if (answer.Length > 1) value = answer[1];
					if (int.TryParse(answer[0], out code) && Array.IndexOf(CODES, code) >= 0) return code;
				}
			} catch (Exception) {}
			return 300;
		}

		public string DeviceAPIEasySet(string name, string value)
		{
			string answer;
			this.lastErrorCode = this.request("set?name=" + Uri.EscapeDataString(name) + "&value=" + Uri.EscapeDataString(value), out answer);
			int i = Array.IndexOf(CODES, this.lastErrorCode);
			return i < 0 ? "" : CODE_TEXTS[i];
		}

		public string DeviceAPIEasyGet(string name)
		{
			string value;
			this.lastErrorCode = this.request("get?name=" + Uri.EscapeDataString(name), out value);
			return this.lastErrorCode == 200 ? value : "";
		}

		public int GetLastErrorCode()
		{
			return this.lastErrorCode;
		}

		public int ViewStart()
		{
			this.viewing = this.receiver.Enabled;
			this.Invalidate();
			return this.viewing ? 1 : 0;
		}

		public void ViewStop()
		{
			this.viewing = false;
			this.Invalidate();
		}

		public void StopReceiver()
		{
			this.receiver.Enabled = false;
			this.statusReader = null;
		}

		public void Stop()
		{
			this.ViewStop();
			this.StopReceiver();
			this.RecordAviStop();
			this.started = false;
			if (this.frame != null) this.frame.Dispose();
			this.frame = null;
		}

		private void receiveFrame(object sender, EventArgs e)
		{
			Bitmap next = new Bitmap(320, 240);
			using (Graphics g = Graphics.FromImage(next)) {
				g.Clear(Color.DarkSlateGray);
				g.FillEllipse(Brushes.Orange, this.frameCount * 4 % 320, 200, 16, 16);
				g.DrawString(string.Format("{0}\nCH {1}  UIMode 0x{2:X8}\nuser {3}\naudio {4}/{5}  I-Frame {6}\ndecoder {7}\nframe {8}",
					this.LiveURL, this.CHID, this.UIMode, this.MediaUsername, this.IsPlaySound, this.IsPlayAudioForStart,
					this.OnlyIFrame, this.Decoder, ++this.frameCount), this.Font, Brushes.White, 8, 8);
			}
			if (this.frame != null) this.frame.Dispose();
			this.frame = next;
			if (this.record != null) next.Save(this.record, ImageFormat.Jpeg);
			if (this.viewing) this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.viewing && this.frame != null) e.Graphics.DrawImage(this.frame, this.ClientRectangle);
			else e.Graphics.Clear(Color.Black);
		}

		public void SaveCurrentImage(string path)
		{
			if (this.frame != null) this.frame.Save(path, ImageFormat.Jpeg);
		}

		public void RecordAviStart(string path)
		{
			this.RecordAviStop();
			this.record = File.Create(path);
		}

		public void RecordAviStop()
		{
			if (this.record != null) this.record.Close();
			this.record = null;
		}

		public string Version()
		{
			return "ViewerCtrl stand-in 1.0";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				this.Stop();
				this.receiver.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
