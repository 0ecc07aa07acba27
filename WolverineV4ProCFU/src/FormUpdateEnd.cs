using System;

using System.Drawing;

using System.Windows.Forms;

using WolverineV4ProCFU.Resx;

namespace WolverineV4ProCFU
{
	/// <summary>
	/// Last page: what happened to the dongle (when both devices were updated) and the controller.
	/// Its button closes the program.
	/// </summary>
	public partial class FormUpdateEnd : Form
	{
		public FormUpdateEnd(DeviceInterface device)
		{
			this.InitializeComponent();
		}

		private void FormUpdateEnd_Load(object sender, EventArgs e)
		{
			this.labelHeader.Text = Common.GetHeader();
			this.Text = this.labelHeader.Text;
			string result = ResourceStr.updatefinish + "\r\n\r\n";
			if (Common.UpdateBothDevices)
			{
				result += ResourceStr.listHyperSpeedWirelessDongle + ": " + StatusText(Common.DongleStatus) + "\r\n";
			}
			this.labelResult.Text = result + ResourceStr.listController + ": " + StatusText(Common.Controllerstatus);
			this.buttonClose.Text = ResourceStr.close;
		}

		private void FormUpdateEnd_Shown(object sender, EventArgs e)
		{
			Common.NextPage = PageIndex.Close;
			this.buttonClose.Location = new Point(base.Size.Width - this.buttonClose.Width - 40, base.Size.Height - this.buttonClose.Height - Common.hspacebtnbottom);
		}

		/// <summary>
		/// 2 = updated to the new version, 1 = already up to date, anything else = not updated.
		/// </summary>
		private static string StatusText(int status)
		{
			if (status == 2)
			{
				return ResourceStr.deviceupdatenewver;
			}
			return status == 1 ? ResourceStr.noupdaterequired : ResourceStr.nodevupdated;
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			Common.NextPage = PageIndex.Close;
			base.Close();
		}
	}
}
