/*
 * Shows an about box that lists build and environment details and then names the server the
 * program is connected to. The Load handler fills the read-only memo from the executing assembly
 * and Environment. When a server URL was given, it then starts an address lookup whose callback,
 * OnIPResolved, begins a reverse DNS lookup that ends in OnDnsResolved. Those callbacks run off
 * the UI thread, so the host name reaches DisplayServer through BeginInvoke, and each caught
 * exception ends in the "Unable to find server" text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Net;

using FenvaLio.SightMax.Utility;

namespace FenvaLio.SightMax.OperatorGUIv3.About
{
	public class AboutForm : DevExpress.XtraEditors.XtraForm
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label m_lblCopyright;
		private System.Windows.Forms.Label m_lblProgram;
		private System.Windows.Forms.Label m_lblServer;

		/// <summary>
		/// Stays null when the parameterless constructor is used, so Load then shows the not-found
		/// text without attempting any lookup.
		/// </summary>
		private string m_sServerURL;
		private DevExpress.XtraEditors.SimpleButton m_OkButton;
		private DevExpress.XtraEditors.MemoEdit m_txtInfo;
		private DevExpress.XtraEditors.LabelControl labelControl1;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_lblCopyright = new System.Windows.Forms.Label();
			this.m_lblProgram = new System.Windows.Forms.Label();
			this.m_lblServer = new System.Windows.Forms.Label();
			this.m_OkButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_txtInfo = new DevExpress.XtraEditors.MemoEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_txtInfo.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(9, 12);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(133, 52);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(151, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(264, 17);
			this.label1.TabIndex = 13;
			this.label1.Text = "All rights reserved.";
			// 
			// m_lblCopyright
			// 
			this.m_lblCopyright.Location = new System.Drawing.Point(151, 31);
			this.m_lblCopyright.Name = "m_lblCopyright";
			this.m_lblCopyright.Size = new System.Drawing.Size(264, 17);
			this.m_lblCopyright.TabIndex = 12;
			this.m_lblCopyright.Text = "Copyright 2004 - 2007, FenvaLio Software, Inc. ";
			// 
			// m_lblProgram
			// 
			this.m_lblProgram.Location = new System.Drawing.Point(151, 14);
			this.m_lblProgram.Name = "m_lblProgram";
			this.m_lblProgram.Size = new System.Drawing.Size(264, 17);
			this.m_lblProgram.TabIndex = 11;
			this.m_lblProgram.Text = "Real People. Real Solutions. Real-Time.";
			this.m_lblProgram.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_lblServer
			// 
			this.m_lblServer.Location = new System.Drawing.Point(6, 175);
			this.m_lblServer.Name = "m_lblServer";
			this.m_lblServer.Size = new System.Drawing.Size(308, 16);
			this.m_lblServer.TabIndex = 14;
			this.m_lblServer.Text = "Locating Server...";
			// 
			// m_OkButton
			// 
			this.m_OkButton.Location = new System.Drawing.Point(320, 175);
			this.m_OkButton.Name = "m_OkButton";
			this.m_OkButton.Size = new System.Drawing.Size(92, 23);
			this.m_OkButton.TabIndex = 16;
			this.m_OkButton.Text = "Ok";
			this.m_OkButton.Click += new System.EventHandler(this.m_OkButton_Click);
			// 
			// m_txtInfo
			// 
			this.m_txtInfo.Location = new System.Drawing.Point(6, 90);
			this.m_txtInfo.Name = "m_txtInfo";
			this.m_txtInfo.Properties.ReadOnly = true;
			this.m_txtInfo.Size = new System.Drawing.Size(406, 79);
			this.m_txtInfo.TabIndex = 17;
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(24, 71);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(104, 13);
			this.labelControl1.TabIndex = 18;
			this.labelControl1.Text = "Powered By VelroRen";
			// 
			// AboutForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(417, 205);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.m_txtInfo);
			this.Controls.Add(this.m_OkButton);
			this.Controls.Add(this.m_lblServer);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_lblCopyright);
			this.Controls.Add(this.m_lblProgram);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "AboutForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About VelroRen";
			this.Load += new System.EventHandler(this.AboutForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_txtInfo.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public AboutForm()
		{
			DevExpress.Skins.SkinManager.EnableFormSkins();
			InitializeComponent();
		}

		public AboutForm(string sServer,Icon icon, Image wbImage)
		{
			DevExpress.Skins.SkinManager.EnableFormSkins();
			InitializeComponent();
			pictureBox1.Image = wbImage;
			
			// Builds a new Icon from the one passed, so icon must not be null, or icon.Size throws
			// before the server URL is stored.
			this.Icon = new Icon(icon,icon.Size);
			m_sServerURL = sServer;

		}

		private void m_OkButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Display server in UI.
		/// </summary>
		/// <param name="sServer">Server.</param>
		private void DisplayServer(string sServer)
		{
			// Null stands for both "no server given" and "lookup failed"; any other value is
			// prefixed, so "host1" is shown as "Connected to server:  host1".
			if (sServer == null)
			{
				sServer = "Unable to find server";
			}
			else
			{
				sServer = "Connected to server:  " + sServer;
			}
			m_lblServer.Text = sServer;
		}

		private void AboutForm_Load(object sender, System.EventArgs e)
		{
			Assembly o_Assembly = System.Reflection.Assembly.GetExecutingAssembly();
			AssemblyName aName = o_Assembly.GetName();

			// Get our build version.
			Version ver = aName.Version;

			String location = aName.CodeBase;
			
			// Clean up the string a little.
			location = location.Replace("file:///",string.Empty);
			location = location.Replace("/","\\");

			// Actual build date from the file EXE
			FileInfo fi = new FileInfo(location);
			// The build date shown is just the last write time of the assembly file on disk, so
			// copying or touching the file changes it.
			DateTime buildDate = fi.LastWriteTime;

			string sCurrentUserDomainName;

			try
			{ 
				// Reading the domain name can throw, so a failure shows "Unknown" instead of
				// stopping the dialog from loading.
				sCurrentUserDomainName = System.Environment.UserDomainName;
			}
			catch(Exception)
			{
                sCurrentUserDomainName = "Unknown";
			}

			// The "Current Dir" row is filled from the application base directory, not from the
			// process working directory.
			m_txtInfo.Text = String.Format(
				"Version:\t\t{0}.{1}\r\nBuild:\t\t{2}.{3} ({4})\r\nOS Version:\t{5}\r\nCLR Version:\t{6}\r\nUser Name:\t{7}\r\nUser Domiain:\t{8}\r\nMachine Name:\t{9}\r\nCurrent Dir:\t{10}\r\nSystem Dir:\t{11}",
				ver.Major,
				ver.Minor,
				ver.Build,
				ver.Revision,
				buildDate.ToString(),
				Environment.OSVersion,
				Environment.Version,
				Environment.UserName,
                sCurrentUserDomainName,
				Environment.MachineName,
				AppDomain.CurrentDomain.BaseDirectory,
				Environment.SystemDirectory
				);

			// Add Microsoft disclaimer info
			m_txtInfo.Text += "\r\n\r\nThe 2007 Microsoft Office User Interface is subject to protection\r\nunder U.S. and international intellectual property laws and is used by FenvaLio Software, Inc. under license from Microsoft.";

			if (m_sServerURL == null)
			{
				DisplayServer(m_sServerURL);
			}
			else
			{
				// To get the server name, we need to do a reverse lookup.
				try
				{
					// Only exceptions thrown while starting the lookup are caught here; errors
					// after that surface in OnIPResolved on another thread.
					HelperUtility.GetIPFromURL(m_sServerURL, new AsyncCallback(OnIPResolved)); 
				}
				catch(Exception error)
				{
					System.Diagnostics.Trace.WriteLine(error.ToString());
					DisplayServer(null);					
				}

			}

			// Gives the OK button the keyboard focus rather than the read-only memo.
			m_OkButton.Focus();

		}

		private void OnIPResolved(IAsyncResult result)
		{

			// An empty address list makes the [0] index throw, which lands in the catch below and
			// reports that no server was found.
			try
			{
				//
				// Finished getting the IP.  Do the reverse lookup.
				//
				IPAddress ipServer = Dns.EndGetHostAddresses(result)[0];
				if (ipServer != null)
				{
					// Looks good, asynchronously do the reverse lookup.
					Dns.BeginGetHostEntry(ipServer, new AsyncCallback(OnDnsResolved), null);
				}

			}
			catch(Exception error)
			{
				System.Diagnostics.Trace.WriteLine(error.ToString());

				// Can't find the host.
				DisplayNoServerIfOpen();
			}
		}


		/// <summary>
		/// Delegate type that lets DisplayServer be queued to the UI thread with BeginInvoke.
		/// </summary>
		private delegate void DisplayServerDelegate(string sServer);

		// the lookups end on a pool thread, maybe after the box is closed
		private void DisplayNoServerIfOpen()
		{
			DisplayServerDelegate callDisplay = new DisplayServerDelegate(this.DisplayServer);
			try
			{
				// BeginInvoke only queues the call; once the form's handle is gone it throws
				// InvalidOperationException, which is ignored.
				this.BeginInvoke(callDisplay, new object[]{null});
			}
			catch(InvalidOperationException)
			{
				// Form already closed; nothing to display.
			}
		}

		private void OnDnsResolved(IAsyncResult result)
		{
			try
			{
				//
				// Finished doing the Dns resolution.
				// Display the result.
				//
				DisplayServerDelegate callDisplay = new DisplayServerDelegate(this.DisplayServer);
				// EndGetHostEntry rethrows a failed reverse lookup. A BeginInvoke failure on a
				// closed form also falls into the catch, where DisplayNoServerIfOpen swallows the
				// second attempt.
				IPHostEntry host = Dns.EndGetHostEntry(result);
				this.BeginInvoke(callDisplay, new object[]{host.HostName});

			}
			catch(Exception error)
			{
				System.Diagnostics.Trace.WriteLine(error.ToString());

				DisplayNoServerIfOpen();
			}
		}

	}
}
