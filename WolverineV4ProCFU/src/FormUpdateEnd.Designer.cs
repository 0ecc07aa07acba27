using System;

using System.ComponentModel;

using System.Drawing;

using System.Windows.Forms;

using WolverineV4ProCFU.Properties;

using CustomerFirmwareUpdater;

namespace WolverineV4ProCFU
{
	public partial class FormUpdateEnd
	{
		private IContainer components;

		private Label labelHeader;

		private Label labelResult;

		private MyButton buttonClose;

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
			this.labelResult = new Label();
			this.buttonClose = new MyButton();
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
			// labelResult
			// 
			this.labelResult.BackColor = Color.Transparent;
			this.labelResult.Font = new Font("Arial", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.labelResult.ForeColor = Color.FromArgb(204, 204, 204);
			this.labelResult.Location = new Point(40, 72);
			this.labelResult.Name = "labelResult";
			this.labelResult.Size = new Size(640, 400);
			this.labelResult.TabIndex = 1;
			// 
			// buttonClose
			// 
			this.buttonClose.BackColor = Color.Transparent;
			this.buttonClose.BackgroundImage = Resources.button_update_normal;
			this.buttonClose.BackgroundImageLayout = ImageLayout.Stretch;
			this.buttonClose.EnabledSet = true;
			this.buttonClose.FlatAppearance.BorderSize = 0;
			this.buttonClose.FlatStyle = FlatStyle.Flat;
			this.buttonClose.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.buttonClose.ForeColor = Color.FromArgb(33, 33, 33);
			this.buttonClose.Location = new Point(590, 533);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new Size(90, 27);
			this.buttonClose.TabIndex = 2;
			this.buttonClose.UseVisualStyleBackColor = false;
			this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
			// 
			// FormUpdateEnd
			// 
			this.AutoScaleDimensions = new SizeF(96f, 96f);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.Black;
			this.ClientSize = new Size(720, 600);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.labelResult);
			this.Controls.Add(this.labelHeader);
			this.Font = new Font("Arial", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormUpdateEnd";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Load += new EventHandler(this.FormUpdateEnd_Load);
			this.Shown += new EventHandler(this.FormUpdateEnd_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
