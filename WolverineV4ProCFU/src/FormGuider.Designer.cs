using System;

using System.ComponentModel;

using System.Drawing;

using System.Windows.Forms;

using WolverineV4ProCFU.Properties;

using CustomerFirmwareUpdater;

namespace WolverineV4ProCFU
{
	public partial class FormGuider
	{
		private IContainer components;

		private Label labelHeader;

		private Label labelGuide;

		private MyButton buttonNext;

		private MyButton buttonCancel;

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
			this.labelHeader = new Label();
			this.labelGuide = new Label();
			this.buttonNext = new MyButton();
			this.buttonCancel = new MyButton();
			this.SuspendLayout();
			// 
			// labelHeader
			// 
			this.labelHeader.AutoSize = true;
			this.labelHeader.BackColor = Color.Transparent;
			this.labelHeader.Font = new Font("Arial", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.labelHeader.ForeColor = Color.FromArgb(68, 214, 44);
			this.labelHeader.Location = new Point(12, 8);
			this.labelHeader.Name = "labelHeader";
			this.labelHeader.TabIndex = 0;
			// 
			// labelGuide
			// 
			this.labelGuide.BackColor = Color.Transparent;
			this.labelGuide.Font = new Font("Arial", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.labelGuide.ForeColor = Color.FromArgb(204, 204, 204);
			this.labelGuide.Location = new Point(40, 72);
			this.labelGuide.Name = "labelGuide";
			this.labelGuide.Size = new Size(640, 400);
			this.labelGuide.TabIndex = 1;
			// 
			// buttonNext
			// 
			this.buttonNext.BackColor = Color.Transparent;
			this.buttonNext.BackgroundImage = Resources.button_update_normal;
			this.buttonNext.BackgroundImageLayout = ImageLayout.Stretch;
			this.buttonNext.EnabledSet = true;
			this.buttonNext.FlatAppearance.BorderSize = 0;
			this.buttonNext.FlatStyle = FlatStyle.Flat;
			this.buttonNext.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.buttonNext.ForeColor = Color.FromArgb(33, 33, 33);
			this.buttonNext.Location = new Point(590, 533);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new Size(90, 27);
			this.buttonNext.TabIndex = 3;
			this.buttonNext.UseVisualStyleBackColor = false;
			this.buttonNext.Click += new EventHandler(this.buttonNext_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.BackColor = Color.Transparent;
			this.buttonCancel.BackgroundImage = Resources.button_cancel_normal;
			this.buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
			this.buttonCancel.EnabledSet = true;
			this.buttonCancel.FlatAppearance.BorderSize = 0;
			this.buttonCancel.FlatStyle = FlatStyle.Flat;
			this.buttonCancel.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.buttonCancel.ForeColor = Color.White;
			this.buttonCancel.Location = new Point(480, 533);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(90, 27);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.UseVisualStyleBackColor = false;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			// 
			// FormGuider
			// 
			this.AutoScaleDimensions = new SizeF(96f, 96f);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.Black;
			this.ClientSize = new Size(720, 600);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.labelGuide);
			this.Controls.Add(this.labelHeader);
			this.Font = new Font("Arial", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormGuider";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Load += new EventHandler(this.FormGuider_Load);
			this.Shown += new EventHandler(this.FormGuider_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
