/*
 * Hosts one viewer control in a window sized to it and runs a live view on request. After
 * construction, Run sets size, address, channel, mode flags, credentials and timeout, then shows
 * the window and starts the control. Closing the window stops the control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace VCATest {
	/// <summary>
	/// A second viewer window that Form1's New1 opens on the same camera.
	/// </summary>
	public class VCAForm : System.Windows.Forms.Form
	{
		private AxVIEWERCTRLAXLib.AxViewerCtrlActiveX axViewerCtrlActiveX1;
		private System.ComponentModel.IContainer components = null;

		public VCAForm()
		{
			InitializeComponent();
		}

		private void VCAForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Stops the control when the window closes, before disposal, so its view ends with the
			// window.
			this.axViewerCtrlActiveX1.Stop();
		}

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
			this.axViewerCtrlActiveX1 = new AxVIEWERCTRLAXLib.AxViewerCtrlActiveX();
			((System.ComponentModel.ISupportInitialize)(this.axViewerCtrlActiveX1)).BeginInit();
			this.SuspendLayout();
			//
			// axViewerCtrlActiveX1
			//
			this.axViewerCtrlActiveX1.Location = new System.Drawing.Point(0, 0);
			this.axViewerCtrlActiveX1.Name = "axViewerCtrlActiveX1";
			this.axViewerCtrlActiveX1.Size = new System.Drawing.Size(320, 240);
			this.axViewerCtrlActiveX1.TabIndex = 0;
			//
			// VCAForm
			//
			this.ClientSize = new System.Drawing.Size(320, 240);
			this.Controls.Add(this.axViewerCtrlActiveX1);
			this.Name = "VCAForm";
			this.Text = "VCAForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VCAForm_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.axViewerCtrlActiveX1)).EndInit();
			this.ResumeLayout(false);
		}

		public void Run(string url, string user, string pass, int uiMode, int ch, int width, int height, int timeout)
		{
			this.axViewerCtrlActiveX1.Size = new System.Drawing.Size(width, height);
			// The client area follows the control, so a 200 by 150 request gives a 200 by 150
			// window with no margin.
			this.ClientSize = this.axViewerCtrlActiveX1.Size;
			this.axViewerCtrlActiveX1.LiveURL = url;
			this.axViewerCtrlActiveX1.CHID = ch;
			// The Mode index gives the flags as in Form1.btnStart_Click: the base flag 0x10000000, with
			// 0x00000003 ORed on for "Motion" (1) and 0x00000005 for "Mask" (2).
			int uiModeFlags = 0x10000000;
			// Any other index, such as -1 or 0, keeps only the base flag.
			if (uiMode == 1) uiModeFlags |= 0x00000003;
			if (uiMode == 2) uiModeFlags |= 0x00000005;
			this.axViewerCtrlActiveX1.UIMode = uiModeFlags;
			this.axViewerCtrlActiveX1.MediaUsername = user;
			this.axViewerCtrlActiveX1.MediaPassword = pass;
			this.axViewerCtrlActiveX1.NetworkTimeout = timeout;
			// The window is shown before Start, StartReceiver and ViewStart, which run in that
			// order.
			this.Show();
			this.axViewerCtrlActiveX1.Start(0x00000003);
			this.axViewerCtrlActiveX1.StartReceiver();
			this.axViewerCtrlActiveX1.ViewStart();
		}
	}
}
