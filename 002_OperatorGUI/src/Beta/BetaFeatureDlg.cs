/*
 * A modal confirmation dialog that shows a warning text in a read-only memo and reports the choice
 * through DialogResult. The constructor stores the text and the Load handler copies it into the
 * memo. OK returns DialogResult.OK, while the Cancel button or the Escape key returns Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace FenvaLio.SightMax.OperatorGUIv3.Beta
{
	public class BetaFeatureDlg : DevExpress.XtraEditors.XtraForm
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.PictureBox pictureBox1;
		private DevExpress.XtraEditors.SimpleButton m_ok;
		private DevExpress.XtraEditors.SimpleButton m_Cancel;
		private DevExpress.XtraEditors.MemoEdit m_betaWarning;

		/// <summary>
		/// Null when the parameterless constructor is used, which leaves the memo empty.
		/// </summary>
		private string m_warning;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BetaFeatureDlg));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_betaWarning = new DevExpress.XtraEditors.MemoEdit();
			this.m_ok = new DevExpress.XtraEditors.SimpleButton();
			this.m_Cancel = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_betaWarning.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(209, 10);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(136, 56);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// m_betaWarning
			// 
			this.m_betaWarning.Location = new System.Drawing.Point(12, 8);
			this.m_betaWarning.Name = "m_betaWarning";
			this.m_betaWarning.Properties.ReadOnly = true;
			this.m_betaWarning.Size = new System.Drawing.Size(191, 102);
			this.m_betaWarning.TabIndex = 1;
			// 
			// m_ok
			// 
			this.m_ok.Location = new System.Drawing.Point(209, 87);
			this.m_ok.Name = "m_ok";
			this.m_ok.Size = new System.Drawing.Size(63, 23);
			this.m_ok.TabIndex = 2;
			this.m_ok.Text = "OK";
			this.m_ok.Click += new System.EventHandler(this.ButtonClick);
			// 
			// m_Cancel
			// 
			this.m_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_Cancel.Location = new System.Drawing.Point(282, 87);
			this.m_Cancel.Name = "m_Cancel";
			this.m_Cancel.Size = new System.Drawing.Size(63, 23);
			this.m_Cancel.TabIndex = 3;
			this.m_Cancel.Text = "Cancel";
			this.m_Cancel.Click += new System.EventHandler(this.ButtonClick);
			// 
			// BetaFeatureDlg
			// 
			this.AcceptButton = this.m_ok;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_Cancel;
			this.ClientSize = new System.Drawing.Size(356, 122);
			this.Controls.Add(this.m_Cancel);
			this.Controls.Add(this.m_ok);
			this.Controls.Add(this.m_betaWarning);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BetaFeatureDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "VelroRen Beta Feature!";
			this.Load += new System.EventHandler(this.BetaFeatureDlg_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_betaWarning.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public BetaFeatureDlg()
		{
			DevExpress.Skins.SkinManager.EnableFormSkins();
			InitializeComponent();
		}

		public BetaFeatureDlg(string warning)
		{
			DevExpress.Skins.SkinManager.EnableFormSkins();
			InitializeComponent();
			m_warning = warning;
		}

		/// <summary>
		/// Both buttons share this handler; any sender other than m_ok, including a non-button,
		/// gives Cancel.
		/// </summary>
		private void ButtonClick(object sender, EventArgs e)
		{
			DevExpress.XtraEditors.SimpleButton b = sender as DevExpress.XtraEditors.SimpleButton;
			if(b==m_ok)
			{
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				this.DialogResult = DialogResult.Cancel;
			}
			this.Close();
		}

		private void BetaFeatureDlg_Load(object sender, System.EventArgs e)
		{	
			this.m_betaWarning.Text=m_warning;
			// Clears any selection after the text is set so the warning is not shown highlighted,
			// then focuses OK.
			this.m_betaWarning.DeselectAll();
			m_ok.Focus();
		}


	}
}
