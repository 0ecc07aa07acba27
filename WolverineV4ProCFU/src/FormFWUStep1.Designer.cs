using CustomProgressBar;
using CustomerFirmwareUpdater;
using IxlaZa;
using System;
using System.Drawing;

namespace WolverineV4ProCFU
{
    partial class FormFWUStep1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private uint pid = DevCollect.SageT1;
        private uint vid = 0x1532;

        Point lastPoint = Point.Empty;

        DeviceListener devlistener = new DeviceListener();

        UpgradeSteps _curstep = UpgradeSteps.PlugDevice;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFWUStep1));
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelpluginDevice = new System.Windows.Forms.Label();
            this.labelUpdateprogress = new System.Windows.Forms.Label();
            this.labelUpdateInfor = new System.Windows.Forms.Label();
            this.labeltargetver = new System.Windows.Forms.Label();
            this.labelCurFWver = new System.Windows.Forms.Label();
            this.backgroundWorkerCheckVer = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerProgramFW = new System.ComponentModel.BackgroundWorker();
            this.progressBarupdate = new CustomProgressBar.CustomProgressBar();
            this.labeldevstatus1 = new System.Windows.Forms.Label();
            this.labelentermode = new System.Windows.Forms.Label();
            this.pictureBox_Close = new System.Windows.Forms.PictureBox();
            this.labelPromptMessage = new System.Windows.Forms.Label();
            this.buttonUpdate = new CustomerFirmwareUpdater.MyButton();
            this.buttonCancel = new CustomerFirmwareUpdater.MyButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Close)).BeginInit();
            this.SuspendLayout();
            // 
            // labelHeader
            // 
            resources.ApplyResources(this.labelHeader, "labelHeader");
            this.labelHeader.BackColor = System.Drawing.Color.Transparent;
            this.labelHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(214)))), ((int)(((byte)(44)))));
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseDown);
            this.labelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseMove);
            // 
            // labelpluginDevice
            // 
            this.labelpluginDevice.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelpluginDevice, "labelpluginDevice");
            this.labelpluginDevice.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.labelpluginDevice.Name = "labelpluginDevice";
            this.labelpluginDevice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseDown);
            this.labelpluginDevice.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseMove);
            // 
            // labelUpdateprogress
            // 
            this.labelUpdateprogress.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelUpdateprogress, "labelUpdateprogress");
            this.labelUpdateprogress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.labelUpdateprogress.Name = "labelUpdateprogress";
            this.labelUpdateprogress.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseDown);
            this.labelUpdateprogress.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseMove);
            // 
            // labelUpdateInfor
            // 
            this.labelUpdateInfor.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelUpdateInfor, "labelUpdateInfor");
            this.labelUpdateInfor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.labelUpdateInfor.Name = "labelUpdateInfor";
            this.labelUpdateInfor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseDown);
            this.labelUpdateInfor.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseMove);
            // 
            // labeltargetver
            // 
            resources.ApplyResources(this.labeltargetver, "labeltargetver");
            this.labeltargetver.BackColor = System.Drawing.Color.Transparent;
            this.labeltargetver.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(214)))), ((int)(((byte)(44)))));
            this.labeltargetver.Name = "labeltargetver";
            this.labeltargetver.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseDown);
            this.labeltargetver.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseMove);
            // 
            // labelCurFWver
            // 
            resources.ApplyResources(this.labelCurFWver, "labelCurFWver");
            this.labelCurFWver.BackColor = System.Drawing.Color.Transparent;
            this.labelCurFWver.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.labelCurFWver.Name = "labelCurFWver";
            this.labelCurFWver.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseDown);
            this.labelCurFWver.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseMove);
            // 
            // backgroundWorkerCheckVer
            // 
            this.backgroundWorkerCheckVer.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCheckVer_DoWork);
            this.backgroundWorkerCheckVer.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerCheckVer_RunWorkerCompleted);
            // 
            // backgroundWorkerProgramFW
            // 
            this.backgroundWorkerProgramFW.WorkerReportsProgress = true;
            this.backgroundWorkerProgramFW.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerProgramFW_DoWork);
            this.backgroundWorkerProgramFW.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerProgramFW_ProgressChanged);
            this.backgroundWorkerProgramFW.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerProgramFW_RunWorkerCompleted);
            // 
            // progressBarupdate
            // 
            this.progressBarupdate.BackColor = System.Drawing.Color.Transparent;
            this.progressBarupdate.IsIndeterminate = false;
            resources.ApplyResources(this.progressBarupdate, "progressBarupdate");
            this.progressBarupdate.Maximum = 100;
            this.progressBarupdate.Minimum = 0;
            this.progressBarupdate.Name = "progressBarupdate";
            this.progressBarupdate.ProgressBarBorderColor = System.Drawing.Color.Transparent;
            this.progressBarupdate.ProgressBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(214)))), ((int)(((byte)(44)))));
            this.progressBarupdate.ProgressFont = new System.Drawing.Font("Arial", 10F);
            this.progressBarupdate.Value = 0;
            this.progressBarupdate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseDown);
            this.progressBarupdate.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseMove);
            // 
            // labeldevstatus1
            // 
            this.labeldevstatus1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labeldevstatus1, "labeldevstatus1");
            this.labeldevstatus1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.labeldevstatus1.Name = "labeldevstatus1";
            this.labeldevstatus1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseDown);
            this.labeldevstatus1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseMove);
            // 
            // labelentermode
            // 
            this.labelentermode.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelentermode, "labelentermode");
            this.labelentermode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.labelentermode.Name = "labelentermode";
            this.labelentermode.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseDown);
            this.labelentermode.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseMove);
            // 
            // pictureBox_Close
            // 
            this.pictureBox_Close.BackColor = System.Drawing.Color.Black;
            this.pictureBox_Close.Image = global::WolverineV4ProCFU.Properties.Resources.Close;
            resources.ApplyResources(this.pictureBox_Close, "pictureBox_Close");
            this.pictureBox_Close.Name = "pictureBox_Close";
            this.pictureBox_Close.TabStop = false;
            this.pictureBox_Close.Click += new System.EventHandler(this.pictureBox_Close_Click);
            this.pictureBox_Close.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseDown);
            this.pictureBox_Close.MouseEnter += new System.EventHandler(this.pictureBox_Close_MouseEnter);
            this.pictureBox_Close.MouseLeave += new System.EventHandler(this.pictureBox_Close_MouseLeave);
            this.pictureBox_Close.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseMove);
            // 
            // labelPromptMessage
            // 
            this.labelPromptMessage.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelPromptMessage, "labelPromptMessage");
            this.labelPromptMessage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(214)))), ((int)(((byte)(44)))));
            this.labelPromptMessage.Name = "labelPromptMessage";
            this.labelPromptMessage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseDown);
            this.labelPromptMessage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseMove);
            // 
            // buttonUpdate
            // 
            resources.ApplyResources(this.buttonUpdate, "buttonUpdate");
            this.buttonUpdate.BackColor = System.Drawing.Color.Transparent;
            this.buttonUpdate.BackgroundImage = global::WolverineV4ProCFU.Properties.Resources.button_update_normal;
            this.buttonUpdate.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonUpdate.EnabledSet = true;
            this.buttonUpdate.FlatAppearance.BorderSize = 0;
            this.buttonUpdate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.UseVisualStyleBackColor = false;
            this.buttonUpdate.EnabledChanged += new System.EventHandler(this.buttonUpdate_EnabledChanged);
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            this.buttonUpdate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseDown);
            this.buttonUpdate.MouseEnter += new System.EventHandler(this.buttonUpdate_MouseEnter);
            this.buttonUpdate.MouseLeave += new System.EventHandler(this.buttonUpdate_MouseLeave);
            this.buttonUpdate.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseMove);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.BackgroundImage = global::WolverineV4ProCFU.Properties.Resources.button_cancel_normal;
            this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonCancel.EnabledSet = true;
            this.buttonCancel.FlatAppearance.BorderSize = 0;
            this.buttonCancel.ForeColor = System.Drawing.Color.White;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.EnabledChanged += new System.EventHandler(this.buttonCancel_EnabledChanged);
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseDown);
            this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            this.buttonCancel.MouseLeave += new System.EventHandler(this.buttonCancel_MouseLeave);
            this.buttonCancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseMove);
            // 
            // FormFWUStep1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::WolverineV4ProCFU.Properties.Resources.Unplug;
            this.Controls.Add(this.pictureBox_Close);
            this.Controls.Add(this.labelentermode);
            this.Controls.Add(this.labeldevstatus1);
            this.Controls.Add(this.labeltargetver);
            this.Controls.Add(this.labelCurFWver);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.progressBarupdate);
            this.Controls.Add(this.labelPromptMessage);
            this.Controls.Add(this.labelUpdateprogress);
            this.Controls.Add(this.labelUpdateInfor);
            this.Controls.Add(this.labelpluginDevice);
            this.Controls.Add(this.labelHeader);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFWUStep1";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormFWUStep1_FormClosed);
            this.Load += new System.EventHandler(this.FormFWUStep1_Load);
            this.Shown += new System.EventHandler(this.FormFWUStep1_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelpluginDevice_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Close)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Label labelpluginDevice;
        private System.Windows.Forms.Label labelUpdateprogress;
        private System.Windows.Forms.Label labelUpdateInfor;
        private CustomProgressBar.CustomProgressBar progressBarupdate;
        private CustomerFirmwareUpdater.MyButton buttonUpdate;
        private CustomerFirmwareUpdater.MyButton buttonCancel;
        private System.Windows.Forms.Label labeltargetver;
        private System.Windows.Forms.Label labelCurFWver;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCheckVer;
        private System.ComponentModel.BackgroundWorker backgroundWorkerProgramFW;
        private System.Windows.Forms.Label labeldevstatus1;
        private System.Windows.Forms.Label labelentermode;
        private System.Windows.Forms.PictureBox pictureBox_Close;
        private System.Windows.Forms.Label labelPromptMessage;
        #region Field
        private DeviceInterface device;
        private Common.VidPid deviceVidPid;
        private bool blconnect;
        Common.VidPid BLVidPid;
        #endregion
        private bool stopclosethread;
        public bool checkingretry;
        bool devreconnect;
        bool firstconnectbl;
        int devindex;
        bool isdongle;
    }
}
