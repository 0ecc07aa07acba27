using System;

using System.Drawing;

using System.Windows.Forms;

using WolverineV4ProCFU.Resx;

namespace WolverineV4ProCFU
{
	/// <summary>
	/// First page: what to know before updating. NEXT goes on to the mode page.
	/// </summary>
	public partial class FormGuider : Form
	{
		public FormGuider(DeviceInterface device)
		{
			this.InitializeComponent();
		}

		private void FormGuider_Load(object sender, EventArgs e)
		{
			this.labelHeader.Text = Common.GetHeader();
			this.Text = this.labelHeader.Text;
			this.labelGuide.Text = ResourceStr.guidemessage + "\r\n\r\n" + ResourceStr.pleaseNote + "\r\n" + ResourceStr.reminder + "\r\n" + ResourceStr.laptoppower + "\r\n" + ResourceStr.shutdownrazerapps;
			this.buttonCancel.Text = ResourceStr.cancel;
			this.buttonNext.Text = ResourceStr.next;
		}

		private void FormGuider_Shown(object sender, EventArgs e)
		{
			// Closing the window any other way than NEXT quits.
			Common.NextPage = PageIndex.Close;
			this.buttonNext.Location = new Point(base.Size.Width - this.buttonNext.Width - 40, base.Size.Height - this.buttonNext.Height - Common.hspacebtnbottom);
			this.buttonCancel.Location = new Point(this.buttonNext.Location.X - Common.wspacebutton - this.buttonCancel.Width, this.buttonNext.Location.Y);
		}

		private void buttonNext_Click(object sender, EventArgs e)
		{
			Common.NextPage = PageIndex.Mode;
			base.Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Common.NextPage = PageIndex.Close;
			base.Close();
		}
	}
}
