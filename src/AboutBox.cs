/*
 * An about dialog built entirely in code: InitializeComponent creates and positions the logo,
 * labels and link labels and wires each link's click to its handler, then the constructor replaces
 * the placeholder version text. Escape closes the form because KeyPreview lets the form see keys
 * before the focused control does. Each link handler marks its link visited and passes a fixed
 * address to Process.Start.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ModernView
{
	/// <summary>
	/// The "About" dialog box
	/// </summary>
	public class AboutBox : Form
	{
		private IContainer components;
		private PictureBox pictureBox1;
		private LinkLabel nuvolaLink;
		private Label labelIcons;
		private Label versionLabel;
		private Label labelAuthor;
		private Label labelEmail;
		private Label labelHomepage;
		private LinkLabel emailLink;
		private LinkLabel homepageLink;
		private Label labelFreeware;
		private Label thumbsLabel;
		private LinkLabel thumbLink;
		protected override void Dispose(bool disposing)
		{
			if ((disposing && components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Initialize the form
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutBox));
			this.pictureBox1 = new PictureBox();
			this.nuvolaLink = new LinkLabel();
			this.labelIcons = new Label();
			this.versionLabel = new Label();
			this.labelAuthor = new Label();
			this.labelEmail = new Label();
			this.labelHomepage = new Label();
			this.emailLink = new LinkLabel();
			this.homepageLink = new LinkLabel();
			this.labelFreeware = new Label();
			this.thumbsLabel = new Label();
			this.thumbLink = new LinkLabel();
			((ISupportInitialize)this.pictureBox1).BeginInit();
			this.SuspendLayout();
			this.pictureBox1.BackgroundImageLayout = ImageLayout.Center;
			this.pictureBox1.ErrorImage = null;
			this.pictureBox1.Image = global::ModernView.Properties.Resources.logo;
			this.pictureBox1.Location = new System.Drawing.Point(12, 12);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(90, 69);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.nuvolaLink.AutoSize = true;
			this.nuvolaLink.Location = new System.Drawing.Point(108, 146);
			this.nuvolaLink.Name = "nuvolaLink";
			this.nuvolaLink.Size = new System.Drawing.Size(181, 20);
			this.nuvolaLink.TabIndex = 1;
			this.nuvolaLink.TabStop = true;
			this.nuvolaLink.Text = "http://www.icon-king.com";
			this.nuvolaLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.nuvolaLink_LinkClicked);
			this.labelIcons.AutoSize = true;
			this.labelIcons.Location = new System.Drawing.Point(9, 146);
			this.labelIcons.Name = "labelIcons";
			this.labelIcons.Size = new System.Drawing.Size(43, 20);
			this.labelIcons.TabIndex = 2;
			this.labelIcons.Text = "Icons";
			this.versionLabel.AutoSize = true;
			this.versionLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.versionLabel.Location = new System.Drawing.Point(108, 12);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new System.Drawing.Size(62, 20);
			this.versionLabel.TabIndex = 3;
			this.versionLabel.Text = "Version";
			this.labelAuthor.AutoSize = true;
			this.labelAuthor.Location = new System.Drawing.Point(108, 64);
			this.labelAuthor.Name = "labelAuthor";
			this.labelAuthor.Size = new System.Drawing.Size(168, 20);
			this.labelAuthor.TabIndex = 5;
			this.labelAuthor.Text = "Written by Alex Miller";
			this.labelAuthor.TextAlign = ContentAlignment.BottomLeft;
			this.labelEmail.AutoSize = true;
			this.labelEmail.Location = new System.Drawing.Point(9, 96);
			this.labelEmail.Name = "labelEmail";
			this.labelEmail.Size = new System.Drawing.Size(52, 20);
			this.labelEmail.TabIndex = 7;
			this.labelEmail.Text = "E-mail";
			this.labelHomepage.AutoSize = true;
			this.labelHomepage.Location = new System.Drawing.Point(9, 121);
			this.labelHomepage.Name = "labelHomepage";
			this.labelHomepage.Size = new System.Drawing.Size(84, 20);
			this.labelHomepage.TabIndex = 8;
			this.labelHomepage.Text = "Homepage";
			this.emailLink.AutoSize = true;
			this.emailLink.Location = new System.Drawing.Point(108, 96);
			this.emailLink.Name = "emailLink";
			this.emailLink.Size = new System.Drawing.Size(159, 20);
			this.emailLink.TabIndex = 9;
			this.emailLink.TabStop = true;
			this.emailLink.Text = "contact@imageviewer.example";
			this.emailLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.emailLink_LinkClicked);
			this.homepageLink.AutoSize = true;
			this.homepageLink.Location = new System.Drawing.Point(108, 121);
			this.homepageLink.Name = "homepageLink";
			this.homepageLink.Size = new System.Drawing.Size(193, 20);
			this.homepageLink.TabIndex = 10;
			this.homepageLink.TabStop = true;
			this.homepageLink.Text = "http://www.imageviewer.example";
			this.homepageLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.homepageLink_LinkClicked);
			this.labelFreeware.AutoSize = true;
			this.labelFreeware.Location = new System.Drawing.Point(108, 32);
			this.labelFreeware.Name = "labelFreeware";
			this.labelFreeware.Size = new System.Drawing.Size(69, 20);
			this.labelFreeware.TabIndex = 11;
			this.labelFreeware.Text = "Freeware";
			this.thumbsLabel.AutoSize = true;
			this.thumbsLabel.Location = new System.Drawing.Point(9, 170);
			this.thumbsLabel.Name = "thumbsLabel";
			this.thumbsLabel.Size = new System.Drawing.Size(85, 20);
			this.thumbsLabel.TabIndex = 12;
			this.thumbsLabel.Text = "Thumbnails";
			this.thumbLink.AutoSize = true;
			this.thumbLink.Location = new System.Drawing.Point(108, 170);
			this.thumbLink.Name = "thumbLink";
			this.thumbLink.Size = new System.Drawing.Size(279, 20);
			this.thumbLink.TabIndex = 13;
			this.thumbLink.TabStop = true;
			this.thumbLink.Text = "http://code.google.com/p/imagelistview";
			this.thumbLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.thumbLink_LinkClicked);
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(393, 202);
			this.Controls.Add(this.thumbLink);
			this.Controls.Add(this.thumbsLabel);
			this.Controls.Add(this.labelFreeware);
			this.Controls.Add(this.homepageLink);
			this.Controls.Add(this.emailLink);
			this.Controls.Add(this.labelHomepage);
			this.Controls.Add(this.labelEmail);
			this.Controls.Add(this.labelAuthor);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.labelIcons);
			this.Controls.Add(this.nuvolaLink);
			this.Controls.Add(this.pictureBox1);
			this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "About ModernView";
			((ISupportInitialize)this.pictureBox1).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		/// <summary>
		/// Creates a new Aboutbox dialog
		/// </summary>
		public AboutBox()
		{
			this.InitializeComponent();
			// Must run after InitializeComponent, which creates versionLabel; before that call the
			// field is still null.
			this.versionLabel.Text = Misc.GetVersion();
		}
		/// <summary>
		/// Handle KeyDown events
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The base call runs first, so KeyDown subscribers still see Escape before the form
			// closes.
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Escape)
			{
				this.Close();
			}
		}
		private void nuvolaLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			e.Link.Visited = true;
			// Any exception from Process.Start is swallowed, so a failed launch leaves the dialog
			// open with nothing reported.
			try
			{
				Process.Start("http://www.icon-king.com/projects/nuvola/");
			}
			catch
			{
			}
		}

		private void homepageLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			e.Link.Visited = true;
			try
			{
				Process.Start("http://www.imageviewer.example");
			}
			catch
			{
			}
		}

		private void emailLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			e.Link.Visited = true;
			try
			{
				Process.Start("mailto:contact@imageviewer.example");
			}
			catch
			{
			}
		}

		private void thumbLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			e.Link.Visited = true;
			try
			{
				Process.Start("http://code.google.com/p/imagelistview/");
			}
			catch
			{
			}
		}
	}
}
