/*
 * Drives Form1 and VCAForm through their private controls, found by reflection, against a local
 * HTTP camera process, and checks what the viewer control and form fields show. Camera is a class
 * fixture, so one process serves every test, while each test gets a fresh Form1Tests with its own
 * shown Form1; Dispose closes every open form afterwards. Helpers set text, click buttons, pump
 * the message loop and sample the viewer's middle pixel, so tests can wait for pictures instead of
 * fixed sleeps. Tests run one at a time, as they share the camera process and the process-wide
 * OpenForms list.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AxVIEWERCTRLAXLib;
using Xunit;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VCATest.Tests {
	// Runs the camera stand-in (stubs/camera.py) on a free port of 127.0.0.1 for the tests.
	public class Camera : IDisposable
	{
		/// <summary>
		/// Base address of the process, ending in a slash so paths such as "live" append directly.
		/// </summary>
		public readonly string Url;
		private Process process;

		public Camera()
		{
			// Binding to port 0 lets the system pick a free port; the listener is stopped so the
			// Python process can bind that port.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			// Walks up from the output folder one parent at a time until a folder holding
			// stubs/camera.py is found, which then becomes the working directory.
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "stubs/camera.py"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
			this.process = Process.Start(new ProcessStartInfo("python3", "stubs/camera.py " + port) { WorkingDirectory = dir, UseShellExecute = false });
			this.Url = "http://127.0.0.1:" + port + "/";
			// Polls "live" up to 100 times, 100 ms apart, about 10 seconds, so tests start once
			// the server answers; if it never does, the loop simply ends.
			for (int i = 0; i < 100 && this.Send("live") == null; i++) Thread.Sleep(100);
		}

		/// <summary>
		/// Fetches Url plus path as a string with no proxy, giving null on any WebException so
		/// callers can treat a refused or failed request as no answer.
		/// </summary>
		public string Send(string path)
		{
			try {
				return new WebClient { Proxy = null }.DownloadString(this.Url + path);
			} catch (WebException) {
				return null;
			}
		}

		public void Dispose()
		{
			// Ends the camera process once all tests of the class have run.
			this.process.Kill();
		}
	}

	/// <summary>
	/// xUnit creates one instance per test, so each test gets a new Form1 while sharing the single
	/// Camera fixture.
	/// </summary>
	public class Form1Tests : IClassFixture<Camera>, IDisposable
	{
		private Camera camera;
		private Form1 form = new Form1();

		public Form1Tests(Camera camera)
		{
			this.camera = camera;
			this.form.Show();
			// Points the form at the fixture's camera; tests that want a failing address overwrite
			// this.
			this.Text("textUrl", camera.Url);
		}

		public void Dispose()
		{
			// Copies the list first, since closing a form removes it from OpenForms; this also
			// closes any VCAForm a test opened.
			foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close();
		}

		/// <summary>
		/// Reads a private instance field by name and casts it, so a misspelled name or wrong type
		/// fails the test with an exception.
		/// </summary>
		private T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private AxViewerCtrlActiveX Viewer { get { return this.Field<AxViewerCtrlActiveX>(this.form, "axViewerCtrlActiveX1"); } }

		private void Text(string box, string text)
		{
			this.Field<Control>(this.form, box).Text = text;
		}

		private void Click(string button)
		{
			this.Field<Button>(this.form, button).PerformClick();
		}

		// Runs the message loop for ms, or until done says so.
		private static void Pump(int ms, Func<bool> done = null)
		{
			// Each pass handles pending messages, then sleeps 10 ms; done is checked before each
			// pass, so a condition that is already true returns at once.
			for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end && (done == null || !done()); Thread.Sleep(10)) Application.DoEvents();
		}

		// Clicks the button and gives the text of the message box that it shows, closing the box.
		private string Message(string button)
		{
			string text = null;
			// The message box runs its own modal loop, which still fires this timer, so a tick can
			// find the box, read its text and close it, letting the click return.
			using (Timer timer = new Timer { Interval = 100 }) {
				timer.Tick += delegate {
					// The box is matched by type name and its text is read from the msgbox_text
					// field, which ties this helper to the WinForms implementation that has them.
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
					if (box != null) {
						text = this.Field<string>(box, "msgbox_text");
						box.Close();
					}
				};
				timer.Start();
				this.Click(button);
			}
			// Stays null when the click shows no box, which tests use to assert that nothing was
			// shown.
			return text;
		}

		// True when the middle of the viewer shows a picture rather than black.
		private static bool ShowsPicture(Control viewer)
		{
			// Renders the control into a bitmap of its own size and compares only the centre
			// pixel, for example (160, 120) on a 320 by 240 viewer, against opaque black.
			using (Bitmap shot = new Bitmap(viewer.Width, viewer.Height)) {
				viewer.DrawToBitmap(shot, new Rectangle(Point.Empty, viewer.Size));
				return shot.GetPixel(viewer.Width / 2, viewer.Height / 2).ToArgb() != Color.Black.ToArgb();
			}
		}

		private static int JpegCount(string path)
		{
			// Counts FF D8 FF byte runs, the JPEG start-of-image marker followed by the next
			// marker's prefix, as the number of frames in the file.
			byte[] data = File.ReadAllBytes(path);
			int count = 0;
			for (int i = 0; i + 2 < data.Length; i++) if (data[i] == 0xFF && data[i + 1] == 0xD8 && data[i + 2] == 0xFF) count++;
			return count;
		}

		[Fact]
		public void StartOpensForm1WithViewerAndFields()
		{
			// Set from the timer, because the entry point blocks in Application.Run until the form
			// it starts is closed.
			bool opened = false;
			using (Timer timer = new Timer { Interval = 200 }) {
				timer.Tick += delegate {
					// The newest Form1 other than the fixture's is the one Main started; ticks
					// before it appears return early.
					Form1 started = Application.OpenForms.OfType<Form1>().LastOrDefault();
					if (started == null || started == this.form) return;
					opened = started.Visible && this.Field<AxViewerCtrlActiveX>(started, "axViewerCtrlActiveX1").Visible
						&& this.Field<TextBox>(started, "textUser").Text == "admin";
					started.Close();
				};
				timer.Start();
				// Runs Program.Main on this thread; it returns once the timer closes the form it
				// opened.
				typeof(Form1).Assembly.EntryPoint.Invoke(null, new object[0]);
			}
			Assert.True(opened);
		}

		[Fact]
		public void StartShowsLiveViewWithSettingsAndStopBlanksIt()
		{
			// Mode 1 is Motion, so UIMode is expected to be 0x10000003.
			this.Field<ComboBox>(this.form, "comboUIMode").SelectedIndex = 1;
			this.Text("textCH", "2");
			this.Field<CheckBox>(this.form, "chkAudio").Checked = true;
			this.Field<CheckBox>(this.form, "chkIFrame").Checked = true;
			this.Field<ComboBox>(this.form, "cmbDecoder").SelectedIndex = 1;
			this.Click("btnStart");
			Pump(3000, () => ShowsPicture(this.Viewer));
			Assert.True(this.Field<bool>(this.form, "mIsViewing"));
			Assert.True(ShowsPicture(this.Viewer));
			// Expected order: URL, channel, mode flags, sound, start audio, I-frame only, then the
			// decoder identifier chosen by decoder index 1.
			Assert.Equal(new object[] { this.camera.Url, 2, 0x10000003, 1, 1, 1, "{04FE9017-F873-410E-871E-AB91661A4EF7}" },
				new object[] { this.Viewer.LiveURL, this.Viewer.CHID, this.Viewer.UIMode, this.Viewer.IsPlaySound, this.Viewer.IsPlayAudioForStart, this.Viewer.OnlyIFrame, this.Viewer.Decoder });
			this.Click("btnStop");
			// After Stop, the middle pixel is expected to turn black again within 200 ms.
			Pump(200);
			Assert.False(ShowsPicture(this.Viewer));
		}

		[Fact]
		public void StartWithWrongPasswordOrNoCameraDoesNotView()
		{
			// A wrong password, and then an address with nothing listening, must both leave
			// mIsViewing false.
			this.Text("textPass", "wrong");
			this.Click("btnStart");
			Pump(200);
			Assert.False(this.Field<bool>(this.form, "mIsViewing"));
			Assert.False(ShowsPicture(this.Viewer));
			this.Text("textPass", "9999");
			this.Text("textUrl", "http://127.0.0.1:1/");
			this.Click("btnStart");
			// Checked right after the click with no pumping, so the click itself must leave the
			// flag false.
			Assert.False(this.Field<bool>(this.form, "mIsViewing"));
		}

		[Fact]
		public void ModeCHTimeoutAudioAndDecoderFollowStartRules()
		{
			ComboBox mode = this.Field<ComboBox>(this.form, "comboUIMode");
			int[] flags = new int[4];
			// Indexes -1 to 2 fill flags[0] to flags[3]; both -1 (no selection) and 0 are expected
			// to give the base flag alone.
			for (int index = -1; index < 3; index++) {
				mode.SelectedIndex = index;
				this.Click("btnStart");
				flags[index + 1] = this.Viewer.UIMode;
			}
			Assert.Equal(new int[] { 0x10000000, 0x10000000, 0x10000003, 0x10000005 }, flags);

			this.Text("textCH", "3");
			this.Text("textTimeout", "1500");
			this.Field<CheckBox>(this.form, "chkAudio").Checked = true;
			this.Field<ComboBox>(this.form, "cmbDecoder").SelectedIndex = 1;
			this.Click("btnStart");
			// The second Start has a non-numeric channel and an empty timeout; the assertions
			// expect the viewer to keep every value the first Start set, including sound and
			// decoder, even though those controls were changed.
			this.Text("textCH", "x");
			this.Text("textTimeout", "");
			this.Field<CheckBox>(this.form, "chkAudio").Checked = false;
			this.Field<ComboBox>(this.form, "cmbDecoder").SelectedIndex = 0;
			this.Click("btnStart");
			Assert.Equal(new object[] { 3, 1500, 1, 1, "{04FE9017-F873-410E-871E-AB91661A4EF7}" },
				new object[] { this.Viewer.CHID, this.Viewer.NetworkTimeout, this.Viewer.IsPlaySound, this.Viewer.IsPlayAudioForStart, this.Viewer.Decoder });
		}

		[Fact]
		public void RecordWritesFramesAndClosesOnlyTheStreamItOpened()
		{
			// Fixed path the form is expected to record to.
			string avi = @"c:\temp\VDCTest.avi";
			this.Click("btnRecord");
			Pump(500);
			this.Click("btnRecordStop");
			Assert.True(JpegCount(avi) >= 2);
			// With at least two frames written, the length must then stay the same while messages
			// pump, showing the file was closed on stop.
			long closed = new FileInfo(avi).Length;
			Pump(300);
			Assert.Equal(closed, new FileInfo(avi).Length);
			// Recording without Start must not leave a picture in the viewer.
			Assert.False(ShowsPicture(this.Viewer));

			// With live view running, stopping the recording must leave the view playing.
			this.Click("btnStart");
			this.Click("btnRecord");
			Pump(500);
			this.Click("btnRecordStop");
			Pump(200);
			Assert.True(JpegCount(avi) >= 2);
			Assert.True(ShowsPicture(this.Viewer));

			// After Stop, recording must still work on its own.
			this.Click("btnStop");
			this.Click("btnRecord");
			Pump(500);
			this.Click("btnRecordStop");
			Assert.True(JpegCount(avi) >= 2);
		}

		[Fact]
		public void ShotSavesTheCurrentPicture()
		{
			string jpg = @"c:\temp\VDCTest.jpg";
			// Deleted first so the file read back can only come from this click.
			File.Delete(jpg);
			this.Click("btnStart");
			Pump(3000, () => ShowsPicture(this.Viewer));
			this.Click("btnShot");
			using (Image shot = Image.FromFile(jpg)) {
				// The saved picture is expected at the viewer's 320 by 240 size.
				Assert.Equal(new Size(320, 240), shot.Size);
			}
		}

		[Fact]
		public void SetShowsTheCameraAnswer()
		{
			// Each case changes the name, value, password or address and expects the message for
			// the camera's reply; an address with nothing listening gives the unknown result text.
			this.Text("textApiName", "brightness");
			this.Text("textApiValue", "42");
			Assert.Equal("The operation is successful.", this.Message("button2"));
			this.Text("textApiName", "getmachinecode");
			Assert.Equal("An error occurred when executing the command.", this.Message("button2"));
			this.Text("textApiName", "");
			Assert.Equal("The command is unknown.", this.Message("button2"));
			this.Text("textPass", "wrong");
			Assert.Equal("Under authority (inadequate authority) to execute this command.", this.Message("button2"));
			this.Text("textUrl", "http://127.0.0.1:1/");
			Assert.Equal("Unknow result code.", this.Message("button2"));
		}

		[Fact]
		public void GetFillsTheValueOrShowsTheErrorCode()
		{
			this.Text("textApiName", "contrast");
			this.Text("textApiValue", "7");
			this.Message("button2");
			this.Text("textApiValue", "");
			// Null means a successful Get shows no box; the 7 written by Set is expected back in
			// textApiValue.
			Assert.Null(this.Message("button3"));
			Assert.Equal("7", this.Field<TextBox>(this.form, "textApiValue").Text);
			this.Text("textApiName", "getmachinecode");
			Assert.Null(this.Message("button3"));
			// The machine code is expected as 12 upper-case hexadecimal digits.
			Assert.Matches("^[0-9A-F]{12}$", this.Field<TextBox>(this.form, "textApiValue").Text);

			this.Text("textApiName", "nosuchname");
			Assert.Equal("No such service exists.", this.Message("button3"));
			this.Text("textApiName", "");
			Assert.Equal("The command is unknown.", this.Message("button3"));
			this.Text("textApiName", "contrast");
			this.Text("textPass", "wrong");
			Assert.Equal("Under authority (inadequate authority) to execute this command.", this.Message("button3"));
			this.Text("textUrl", "http://127.0.0.1:1/");
			Assert.Equal("Unknow result code.", this.Message("button3"));
		}

		[Fact]
		public void GetOfAnEmptyValueShowsSuccessMessage()
		{
			// A Get of a value stored as empty is expected to show the success box rather than
			// nothing.
			this.Text("textApiName", "empty");
			this.Text("textApiValue", "");
			this.Message("button2");
			Assert.Equal("The operation is successful.", this.Message("button3"));
		}

		[Fact]
		public void AlarmAndMotionEventsCountUp()
		{
			this.Click("btnStart");
			// Sends four event codes to the camera; the form is expected to count two in textGio
			// and one in textMotion.
			foreach (string code in new string[] { "3", "1", "1", "2" }) this.camera.Send("event?code=" + code);
			// Waits up to 5 s for the first motion count.
			Pump(5000, () => this.Field<TextBox>(this.form, "textMotion").Text != "0");
			Assert.Equal("2", this.Field<TextBox>(this.form, "textGio").Text);
			Assert.Equal("1", this.Field<TextBox>(this.form, "textMotion").Text);
		}

		[Fact]
		public void VerShowsTheControlVersion()
		{
			// The message shown by button1 must equal the control's own Version().
			Assert.Equal(this.Viewer.Version(), this.Message("button1"));
		}

		[Fact]
		public void MouseInputOverTheViewerFillsTheEventFields()
		{
			// OnMouseDown is protected, so it is called by reflection to raise MouseDown on the
			// viewer as real input would.
			MethodInfo down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
			down.Invoke(this.Viewer, new object[] { new MouseEventArgs(MouseButtons.Middle, 1, 30, 40, 0) });
			// A middle press at (30, 40) is expected to fill X and Y, select the down button,
			// check the centre box and leave the left box clear.
			Assert.Equal(new object[] { "30", "40", true, true, false },
				new object[] { this.Field<TextBox>(this.form, "textMouseX").Text, this.Field<TextBox>(this.form, "textMouseY").Text,
					this.Field<RadioButton>(this.form, "radioMouseDown").Checked, this.Field<CheckBox>(this.form, "checkMouseCenter").Checked,
					this.Field<CheckBox>(this.form, "checkMouseLeft").Checked });
			MethodInfo doubleClick = typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance);
			doubleClick.Invoke(this.Viewer, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 5, 6, 0) });
			Assert.True(this.Field<RadioButton>(this.form, "radioDoubleClick").Checked);
			MethodInfo leave = typeof(Control).GetMethod("OnMouseLeave", BindingFlags.NonPublic | BindingFlags.Instance);
			// Leaving the viewer is expected to reset X to 0.
			leave.Invoke(this.Viewer, new object[] { EventArgs.Empty });
			Assert.True(this.Field<RadioButton>(this.form, "radioMouseLeave").Checked);
			Assert.Equal("0", this.Field<TextBox>(this.form, "textMouseX").Text);
		}

		[Fact]
		public void ModifierAndButtonBitsCheckTheirBoxes()
		{
			// Calls the private displayMouseInfo with x, y, button bits and key bits, then lists
			// the checked boxes in the order of boxes.
			MethodInfo display = typeof(Form1).GetMethod("displayMouseInfo", BindingFlags.NonPublic | BindingFlags.Instance);
			string[] boxes = { "checkLeftCtrl", "checkRightCtrl", "checkLeftShift", "checkRightShift", "checkLeftAlt", "checkRightAlt", "checkMouseLeft", "checkMouseCenter", "checkMouseRight" };
			Func<int, int, string> checkedBoxes = (button, key) => {
				display.Invoke(this.form, new object[] { 0, 0, button, key });
				return string.Join(" ", boxes.Where(b => this.Field<CheckBox>(this.form, b).Checked));
			};
			// CTRL alone checks the left Ctrl box, and each button bit checks its own box.
			Assert.Equal("checkLeftCtrl checkMouseLeft checkMouseRight", checkedBoxes(Form1.MB_BIT_LEFT | Form1.MB_BIT_RIGHT, Form1.KB_BIT_CTRL));
			// CTRL with CTRL_RIGHT selects the right Ctrl box instead, and SHIFT alone selects the
			// left Shift box.
			Assert.Equal("checkRightCtrl checkLeftShift checkMouseCenter", checkedBoxes(Form1.MB_BIT_CENTER, Form1.KB_BIT_CTRL | Form1.KB_BIT_CTRL_RIGHT | Form1.KB_BIT_SHIFT));
			// SHIFT_RIGHT without SHIFT checks no Shift box, and button value 4 checks no button
			// box.
			Assert.Equal("checkRightAlt", checkedBoxes(4, Form1.KB_BIT_ALT | Form1.KB_BIT_ALT_RIGHT | Form1.KB_BIT_SHIFT_RIGHT));
		}

		[Fact]
		public void ClosingStopsTheViewer()
		{
			this.Click("btnStart");
			Pump(300);
			// Cancelling keeps the form and its viewer open for the check; any FormClosing handler
			// added earlier still runs first.
			this.form.FormClosing += delegate(object sender, FormClosingEventArgs e) { e.Cancel = true; };
			this.form.Close();
			Pump(200);
			Assert.False(ShowsPicture(this.Viewer));
		}

		[Fact]
		public void New1OpensAViewerOfThatSizeOnTheSameCamera()
		{
			this.Click("btnStart");
			// Mode 2 is chosen after Start, so the 0x10000005 expected on the new viewer shows it
			// takes the mode selected when btnNew is clicked.
			this.Field<ComboBox>(this.form, "comboUIMode").SelectedIndex = 2;
			this.Text("textNewWidth", "200");
			this.Text("textNewHeight", "150");
			this.Click("btnNew");
			// Single fails the test unless exactly one VCAForm is open.
			VCAForm second = Application.OpenForms.OfType<VCAForm>().Single();
			AxViewerCtrlActiveX viewer = this.Field<AxViewerCtrlActiveX>(second, "axViewerCtrlActiveX1");
			Pump(3000, () => ShowsPicture(viewer));
			// Expected: the typed 200 by 150 size, the same URL as the main viewer, channel 1 and
			// the Mask flags.
			Assert.Equal(new object[] { new Size(200, 150), this.camera.Url, 1, 0x10000005 }, new object[] { viewer.Size, viewer.LiveURL, viewer.CHID, viewer.UIMode });
			Assert.True(ShowsPicture(viewer));
			second.Close();
			Pump(200);
			// Closing the second window must not stop the main view.
			Assert.True(ShowsPicture(this.Viewer));

			// A non-numeric width must open no window.
			this.Text("textNewWidth", "abc");
			this.Click("btnNew");
			Assert.Empty(Application.OpenForms.OfType<VCAForm>());
		}
	}
}
