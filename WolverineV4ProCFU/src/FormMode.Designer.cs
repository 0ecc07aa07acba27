using System;

using System.ComponentModel;

using System.Drawing;

using System.Windows.Forms;

using WolverineV4ProCFU.Properties;

using CustomerFirmwareUpdater;

namespace WolverineV4ProCFU
{
	public partial class FormMode
	{
		private IContainer components;

		private Label labelHeader;

		private Label label_hint;

		private Label label_wirelessmode;

		private Label label_wiredmode;

		private MyButton buttonNext;

		private MyButton buttonCancel;

		private PictureBox pictureBox1;

		private PictureBox pictureBox_Close;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMode));
			this.labelHeader = new Label();
			this.label_hint = new Label();
			this.label_wirelessmode = new Label();
			this.label_wiredmode = new Label();
			this.pictureBox1 = new PictureBox();
			this.pictureBox_Close = new PictureBox();
			this.buttonNext = new MyButton();
			this.buttonCancel = new MyButton();
			((ISupportInitialize)this.pictureBox1).BeginInit();
			((ISupportInitialize)this.pictureBox_Close).BeginInit();
			this.SuspendLayout();
			// 
			// labelHeader
			// 
			this.labelHeader.AutoSize = true;
			this.labelHeader.BackColor = Color.Transparent;
			this.labelHeader.Font = new Font("Arial", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.labelHeader.ForeColor = Color.FromArgb(68, 214, 44);
			this.labelHeader.ImageKey = "(none)";
			this.labelHeader.ImeMode = ImeMode.NoControl;
			this.labelHeader.Location = new Point(12, 8);
			this.labelHeader.Name = "labelHeader";
			this.labelHeader.Size = new Size(350, 16);
			this.labelHeader.TabIndex = 4;
			this.labelHeader.Text = "IXTELIN DEATHADDER V3 PRO FIRMWARE UPDATER";
			this.labelHeader.MouseDown += new MouseEventHandler(this.FormMode_MouseDown);
			this.labelHeader.MouseMove += new MouseEventHandler(this.FormMode_MouseMove);
			// 
			// label_hint
			// 
			this.label_hint.AutoSize = true;
			this.label_hint.BackColor = Color.Transparent;
			this.label_hint.Font = new Font("Arial", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.label_hint.ForeColor = Color.FromArgb(204, 204, 204);
			this.label_hint.ImageKey = "(none)";
			this.label_hint.ImeMode = ImeMode.NoControl;
			this.label_hint.Location = new Point(40, 72);
			this.label_hint.Name = "label_hint";
			this.label_hint.Size = new Size(200, 16);
			this.label_hint.TabIndex = 6;
			this.label_hint.Text = "Select the device(s) to update.";
			this.label_hint.MouseDown += new MouseEventHandler(this.FormMode_MouseDown);
			this.label_hint.MouseMove += new MouseEventHandler(this.FormMode_MouseMove);
			// 
			// label_wirelessmode
			// 
			this.label_wirelessmode.BackColor = Color.Transparent;
			this.label_wirelessmode.Font = new Font("Arial", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.label_wirelessmode.ForeColor = Color.FromArgb(204, 204, 204);
			this.label_wirelessmode.ImageKey = "(none)";
			this.label_wirelessmode.ImeMode = ImeMode.NoControl;
			this.label_wirelessmode.Location = new Point(90, 380);
			this.label_wirelessmode.Name = "label_wirelessmode";
			this.label_wirelessmode.Size = new Size(250, 80);
			this.label_wirelessmode.TabIndex = 7;
			this.label_wirelessmode.Text = "Wireless upgrade";
			this.label_wirelessmode.MouseDown += new MouseEventHandler(this.FormMode_MouseDown);
			this.label_wirelessmode.MouseMove += new MouseEventHandler(this.FormMode_MouseMove);
			// 
			// label_wiredmode
			// 
			this.label_wiredmode.BackColor = Color.Transparent;
			this.label_wiredmode.Font = new Font("Arial", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.label_wiredmode.ForeColor = Color.FromArgb(204, 204, 204);
			this.label_wiredmode.ImageKey = "(none)";
			this.label_wiredmode.ImeMode = ImeMode.NoControl;
			this.label_wiredmode.Location = new Point(380, 380);
			this.label_wiredmode.Name = "label_wiredmode";
			this.label_wiredmode.Size = new Size(300, 40);
			this.label_wiredmode.TabIndex = 8;
			this.label_wiredmode.Text = "Wired upgrade";
			this.label_wiredmode.TextAlign = ContentAlignment.TopCenter;
			this.label_wiredmode.MouseDown += new MouseEventHandler(this.FormMode_MouseDown);
			this.label_wiredmode.MouseMove += new MouseEventHandler(this.FormMode_MouseMove);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackgroundImage = Resources.SelectUpdateMode;
			this.pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
			this.pictureBox1.ImeMode = ImeMode.NoControl;
			this.pictureBox1.Location = new Point(0, 0);
			this.pictureBox1.Margin = new Padding(0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(720, 600);
			this.pictureBox1.TabIndex = 28;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Paint += new PaintEventHandler(this.pictureBox1_Paint);
			this.pictureBox1.MouseClick += new MouseEventHandler(this.pictureBox1_MouseClick);
			this.pictureBox1.MouseDown += new MouseEventHandler(this.FormMode_MouseDown);
			this.pictureBox1.MouseMove += new MouseEventHandler(this.FormMode_MouseMove);
			// 
			// pictureBox_Close
			// 
			this.pictureBox_Close.BackColor = Color.Black;
			this.pictureBox_Close.Image = Resources.Close;
			this.pictureBox_Close.Location = new Point(671, 1);
			this.pictureBox_Close.Name = "pictureBox_Close";
			this.pictureBox_Close.Size = new Size(48, 31);
			this.pictureBox_Close.TabIndex = 29;
			this.pictureBox_Close.TabStop = false;
			this.pictureBox_Close.Click += new EventHandler(this.pictureBox_Close_Click);
			this.pictureBox_Close.MouseDown += new MouseEventHandler(this.FormMode_MouseDown);
			this.pictureBox_Close.MouseEnter += new EventHandler(this.pictureBox_Close_MouseEnter);
			this.pictureBox_Close.MouseLeave += new EventHandler(this.pictureBox_Close_MouseLeave);
			this.pictureBox_Close.MouseMove += new MouseEventHandler(this.FormMode_MouseMove);
			// 
			// buttonNext
			// 
			this.buttonNext.AutoSize = true;
			this.buttonNext.BackColor = Color.Transparent;
			this.buttonNext.BackgroundImage = Resources.button_update_normal;
			this.buttonNext.BackgroundImageLayout = ImageLayout.Stretch;
			this.buttonNext.Cursor = Cursors.Default;
			this.buttonNext.EnabledSet = true;
			this.buttonNext.FlatAppearance.BorderSize = 0;
			this.buttonNext.FlatStyle = FlatStyle.Flat;
			this.buttonNext.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.buttonNext.ForeColor = Color.FromArgb(33, 33, 33);
			this.buttonNext.ImeMode = ImeMode.NoControl;
			this.buttonNext.Location = new Point(590, 533);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new Size(90, 27);
			this.buttonNext.TabIndex = 25;
			this.buttonNext.Text = "NEXT";
			this.buttonNext.UseVisualStyleBackColor = false;
			this.buttonNext.EnabledChanged += new EventHandler(this.buttonNext_EnabledChanged);
			this.buttonNext.Click += new EventHandler(this.buttonNext_Click);
			this.buttonNext.MouseDown += new MouseEventHandler(this.FormMode_MouseDown);
			this.buttonNext.MouseEnter += new EventHandler(this.buttonNext_MouseEnter);
			this.buttonNext.MouseLeave += new EventHandler(this.buttonNext_MouseLeave);
			this.buttonNext.MouseMove += new MouseEventHandler(this.FormMode_MouseMove);
			// 
			// buttonCancel
			// 
			this.buttonCancel.AutoSize = true;
			this.buttonCancel.BackColor = Color.Transparent;
			this.buttonCancel.BackgroundImage = Resources.button_cancel_normal;
			this.buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
			this.buttonCancel.Cursor = Cursors.Default;
			this.buttonCancel.EnabledSet = true;
			this.buttonCancel.FlatAppearance.BorderSize = 0;
			this.buttonCancel.FlatStyle = FlatStyle.Flat;
			this.buttonCancel.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.buttonCancel.ForeColor = Color.White;
			this.buttonCancel.ImeMode = ImeMode.NoControl;
			this.buttonCancel.Location = new Point(480, 533);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(90, 27);
			this.buttonCancel.TabIndex = 24;
			this.buttonCancel.Text = "CANCEL";
			this.buttonCancel.UseVisualStyleBackColor = false;
			this.buttonCancel.EnabledChanged += new EventHandler(this.buttonCancel_EnabledChanged);
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			this.buttonCancel.MouseDown += new MouseEventHandler(this.FormMode_MouseDown);
			this.buttonCancel.MouseEnter += new EventHandler(this.buttonCancel_MouseEnter);
			this.buttonCancel.MouseLeave += new EventHandler(this.buttonCancel_MouseLeave);
			this.buttonCancel.MouseMove += new MouseEventHandler(this.FormMode_MouseMove);
			// 
			// FormMode
			// 
			this.AutoScaleDimensions = new SizeF(96f, 96f);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackgroundImage = Resources.SelectUpdateMode;
			this.BackgroundImageLayout = ImageLayout.Stretch;
			this.ClientSize = new Size(720, 600);
			this.Controls.Add(this.pictureBox_Close);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.label_wiredmode);
			this.Controls.Add(this.label_wirelessmode);
			this.Controls.Add(this.label_hint);
			this.Controls.Add(this.labelHeader);
			this.Controls.Add(this.pictureBox1);
			this.DoubleBuffered = true;
			this.Font = new Font("Arial", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMode";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "FormMode";
			this.Load += new EventHandler(this.FormMode_Load);
			this.Shown += new EventHandler(this.FormMode_Shown);
			this.MouseDown += new MouseEventHandler(this.FormMode_MouseDown);
			this.MouseMove += new MouseEventHandler(this.FormMode_MouseMove);
			((ISupportInitialize)this.pictureBox1).EndInit();
			((ISupportInitialize)this.pictureBox_Close).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
