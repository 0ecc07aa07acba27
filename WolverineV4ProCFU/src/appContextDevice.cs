/*
 * Keeps one message loop alive across a chain of forms, all sharing a single DeviceInterface. It
 * starts with FormGuider. Each time the current form closes, it reads Common.NextPage and builds
 * the matching form at the old window position. The thread ends when NextPage is TestFailedRetry
 * or later, or when no form matches.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace WolverineV4ProCFU
{
    internal class appContextDevice : ApplicationContext
    {
        protected Form currForm;
        /// <summary>
        /// This same instance is handed to each form whose constructor takes one; FormMode gets
        /// none.
        /// </summary>
        protected DeviceInterface device = new DeviceInterface();

        public appContextDevice()
        {
            InitializeDevice();
        }

        public virtual void InitializeDevice()
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentUICulture;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                // Returns without showing any form.
                return;
            }

            // Sets NextPage so that it matches the form about to be shown.
            Common.NextPage = PageIndex.FormGuider;
            currForm = new FormGuider(device);
            currForm.Closed += new EventHandler(OnFormClosed);
            currForm.Show();
        }

        protected void OnFormClosed(object sender, EventArgs e)
        {
            // Read before Dispose so the next form can open at the same place.
            Point oldPositon = currForm.Location;

            currForm.Dispose();
            
            // This relies on enum order: values below TestFailedRetry are pages to show, and any
            // value at or after it ends the app.
            if (Common.NextPage < PageIndex.TestFailedRetry ) // kill app
            {
                // The form was just disposed, so this branch is always taken here.
                if (currForm == null || currForm.IsDisposed)
                {
                    // A value with no case leaves the disposed form in currForm, so the check
                    // below fails and the thread exits.
                    switch (Common.NextPage)
                    {
                        case   PageIndex.FormGuider:
                            currForm = new FormGuider(device);
                            break;
                        case   PageIndex.Mode:
                            currForm = new FormMode();
                            break;
                        case   PageIndex.dev1:
                            // dev1 and dev2 share one form class, which is told apart only by the
                            // passed 1 or 2.
                            currForm = new FormFWUStep1(device, 1);
                            break;
                        case   PageIndex.dev2:
                            currForm = new FormFWUStep1(device, 2);
                            break;
                        case   PageIndex.FormUpdateEnd:
                            currForm = new FormUpdateEnd(device);
                            break;
                    }
                }

                if (currForm != null && !currForm.IsDisposed )
                {
                    // Without Manual, Windows would ignore the assigned Location and place the
                    // form itself.
                    currForm.StartPosition = FormStartPosition.Manual;
                    // Every new form needs this handler, or the chain stops after it closes.
                    currForm.Closed += new EventHandler(OnFormClosed);
                    currForm.Location = oldPositon;
                    currForm.Show();
                }
                else                  
                    this.ExitThread();
            }
            else
                this.ExitThread();
        }
    }
}
