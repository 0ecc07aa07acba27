/*
 * Shows a borderless page where the user picks a wireless or a wired firmware update by clicking
 * one of two regions of a background picture, then stores that choice in the shared Common state
 * and closes. Load fills in the localized texts and disables Next. A click inside a region sets
 * the two flags, enables Next and invalidates the picture; its Paint handler then draws the
 * matching highlight bitmap over that region. Shown sets NextPage to Close, so only the Next
 * handler routes onward. Mouse down and move on the form and its controls drag the window.
 */
using System;


using System.Threading;

using System.Windows.Forms;

using System.Drawing;

using WolverineV4ProCFU.Properties;

using WolverineV4ProCFU.Resx;

using WolverineV4ProCFU;

using CustomerFirmwareUpdater;

namespace WolverineV4ProCFU
{
	public partial class FormMode : Form
	{
		/// <summary>
		/// Set together with isWireless by the click handler, so after a region click exactly one
		/// of the two is true; both stay false until then.
		/// </summary>
		private bool isWired;

		private bool isWireless;

		/// <summary>
		/// Serves both as the click hit-test area and as the destination rectangle of the highlight
		/// bitmap, so the bitmap is stretched to 300x240.
		/// </summary>
		private Rectangle wirelessClickableArea = new Rectangle(40, 126, 300, 240);

		private Rectangle wiredClickableArea = new Rectangle(382, 126, 300, 240);

		private Bitmap wiredSelected = Resources.WiredSelected;

		private Bitmap wirelessSelected = Resources.WirelessSelected;

		public FormMode()
		{
			this.InitializeComponent();
		}

		private void FormMode_Load(object sender, EventArgs e)
		{
            this.DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            // A zh-CN UI culture shows the device name and any other culture shows the product
            // name, both upper-cased.
            string val = (Thread.CurrentThread.CurrentUICulture.Name == "zh-CN") ? Common.updateInfo.GetDeviceName(2).ToUpper() : Common.updateInfo.GetProductName(2).ToUpper();
			string text = Common.fordummy ? "(DUMMY)" : string.Empty;
			// The title resource is a format string that takes the name as its argument, and the
			// dummy marker is appended after formatting.
			this.labelHeader.Text = string.Format(ResourceStr.Title.ToUpper(), val) + text;
			this.labelHeader.ForeColor = Common.greendarktheme;
			this.Text = this.labelHeader.Text;
			this.label_hint.ForeColor = Color.White;
			this.label_hint.Text = ResourceStr.selectdevice;
			Bitmap selectUpdateMode = Resources.SelectUpdateMode;
			this.BackgroundImage = selectUpdateMode;
			this.pictureBox1.BackgroundImage = selectUpdateMode;
			this.wiredSelected = Resources.WiredSelected;
			this.wirelessSelected = Resources.WirelessSelected;
			this.label_wirelessmode.Text = ResourceStr.listController + "\r\n" + ResourceStr.listHyperSpeedWirelessDongle;
			this.label_wiredmode.Text = ResourceStr.listController;
            this.label_wirelessmode.ForeColor = Color.White;
            this.label_wiredmode.ForeColor = Color.White;
			this.buttonCancel.Text = ResourceStr.cancel;
			this.buttonNext.Text = ResourceStr.next;
			this.buttonCancel.ForeColor = Common.btnfontcolor;
			this.buttonNext.ForeColor = Common.btnfontcolor;
			// Next stays disabled until a region is clicked, and its EnabledChanged handler swaps
			// in the disabled image.
			this.buttonNext.Enabled = false;
		}

		private void buttonNext_Click(object sender, EventArgs e)
		{
			this.buttonNext.BackgroundImage = Resources.button_update_click;
			// Wireless sets UpdateBothDevices and leads to the dongle page, while wired clears it
			// and leads to the device page.
			Common.UpdateBothDevices = this.isWireless;
			Common.NextPage = (this.isWireless ? PageIndex.FormDongle : PageIndex.FormDevice);
			base.Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.buttonCancel.BackgroundImage = Resources.button_cancel_clicked;
			Common.NextPage = PageIndex.Close;
			base.Close();
		}

		private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
		{
			// The regions do not overlap, so at most one branch runs. A click outside both keeps
			// the previous selection.
			if (this.wirelessClickableArea.Contains(e.Location))
			{
				this.isWireless = true;
				this.isWired = false;
			}
			if (this.wiredClickableArea.Contains(e.Location))
			{
				this.isWired = true;
				this.isWireless = false;
			}
			if (this.isWired || this.isWireless)
			{
				this.buttonNext.Enabled = true;
			}
			// Forces Paint to redraw the highlight for the new selection.
			this.pictureBox1.Invalidate();
		}

		private void pictureBox1_Paint(object sender, PaintEventArgs e)
		{
			if (this.isWired && !this.isWireless)
			{
				e.Graphics.DrawImage(this.wiredSelected, this.wiredClickableArea);
			}
			if (this.isWireless && !this.isWired)
			{
				e.Graphics.DrawImage(this.wirelessSelected, this.wirelessClickableArea);
			}
		}
		private void pictureBox_Close_Click(object sender, EventArgs e)
		{
			Common.NextPage = PageIndex.Close;
			base.Close();
		}

		private void pictureBox_Close_MouseEnter(object sender, EventArgs e)
		{
			this.pictureBox_Close.Image = Resources.CloseHover;
			this.pictureBox_Close.Cursor = Cursors.Hand;
		}

		private void pictureBox_Close_MouseLeave(object sender, EventArgs e)
		{
			this.pictureBox_Close.Image = Resources.Close;
			this.pictureBox_Close.Cursor = Cursors.Default;
		}

		private void buttonCancel_MouseEnter(object sender, EventArgs e)
		{
			this.buttonCancel.BackgroundImage = Resources.button_cancel_hover;
		}

		private void buttonCancel_MouseLeave(object sender, EventArgs e)
		{
			this.buttonCancel.BackgroundImage = Resources.button_cancel_normal;
		}

		private void buttonCancel_EnabledChanged(object sender, EventArgs e)
		{
			if (this.buttonCancel.Enabled)
			{
				this.buttonCancel.BackgroundImage = Resources.button_cancel_normal;
				return;
			}
			this.buttonCancel.BackgroundImage = Resources.button_cancel_disabled;
		}

		private void buttonNext_MouseEnter(object sender, EventArgs e)
		{
			this.buttonNext.BackgroundImage = Resources.button_update_hover;
		}

		private void buttonNext_MouseLeave(object sender, EventArgs e)
		{
			this.buttonNext.BackgroundImage = Resources.button_update_normal;
		}

		private void buttonNext_EnabledChanged(object sender, EventArgs e)
		{
			if (this.buttonNext.Enabled)
			{
				this.buttonNext.BackgroundImage = Resources.button_update_normal;
				return;
			}
			this.buttonNext.BackgroundImage = Resources.button_update_disabled;
		}

        private Point lastPoint = Point.Empty;
        private bool notEnter = true;

        /// <summary>
        /// Records the press point in the sender's own coordinates, and MouseMove measures drag
        /// offsets from it.
        /// </summary>
        private void FormMode_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (lastPoint.IsEmpty)
                {
                    lastPoint = new Point(e.X, e.Y);
                }
                else
                {
                    lastPoint.X = e.X;
                    lastPoint.Y = e.Y;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void FormMode_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Shifts the window by how far the pointer moved from the press point. For
                // example, a press at (100,10) and a move to (105,12) move the form by (5,2).
                // Because the control moves with the form, the pointer stays at the same spot
                // relative to it.
                this.Left += e.X - lastPoint.X;
                this.Top += e.Y - lastPoint.Y;
            }
            //check hand
            if (wirelessClickableArea.Contains(e.Location) ||
                        wiredClickableArea.Contains(e.Location))
            {
                // The notEnter flag makes the cursor change only when the pointer crosses a region
                // boundary, not on every move.
                if (notEnter)
                {
                    notEnter = false;
                    Cursor = System.Windows.Forms.Cursors.Hand;
                }
            }
            else
            {
                if (!notEnter)
                {
                    notEnter = true;
                    Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
        }

        private void FormMode_Shown(object sender, EventArgs e)
		{
			// Acts as the default, so closing the window by any route other than Next leaves
			// Close.
			Common.NextPage = PageIndex.Close;
			// Steps the header font down one unit at a time until the auto-sized label fits beside
			// the logo, and disposes each replaced font.
			while (this.labelHeader.Width > this.Width - Common.logowidth)
			{
				Font oldFont = this.labelHeader.Font;
				this.labelHeader.Font = new Font(this.labelHeader.Font.FontFamily, this.labelHeader.Font.Size - 1f);
				oldFont.Dispose();
			}
			// Anchors Next 40 px from the right edge; with a 720-wide form and a 90-wide button,
			// it sits at x = 590.
			this.buttonNext.Location = new Point(base.Size.Width - this.buttonNext.Width - 40, base.Size.Height - this.buttonNext.Height - Common.hspacebtnbottom);
			// Places Cancel to the left of Next, separated by the shared button gap, on the same
			// row.
			this.buttonCancel.Location = new Point(this.buttonNext.Location.X - Common.wspacebutton - this.buttonCancel.Width, this.buttonNext.Location.Y);
		}
	}
}
