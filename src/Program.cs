/*
 * Guards the patch with a named mutex so a concurrent second launch exits silently, asks the user
 * to confirm, then waits until the configuration editor is closed. Form1 runs as the main window
 * only if the user neither declines nor cancels and Form1.OkToPatch returns true.
 */
using System;
using System.Windows.Forms;

namespace MBXDriverPatch3
{
  static class Program
  {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
      // Make sure application is only running once
      bool isNewInstance;
      System.Threading.Mutex mutex = new System.Threading.Mutex(true, "{CC2607C3-197F-40B9-A6AF-17832AFF4372}", out isNewInstance);
      if (isNewInstance)
      {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        if (MessageBox.Show("This patch will install updated drivers for Schneider Electric Modbus Plus adapters.  " +
          "Before applying the patch, please stop all applications that are using the MBX Driver. During the update process, " +
          "all Plug-and-Play MBX devices will be removed and redetected.  Their configurations will be preserved.\n\n" +
					"On 64-bit systems, this patch will install 64-bit Netlib and correct an issue with the MBX Gateway and the product registration.\n\n" +
          "Do you want to continue with the update?",
          "MBX Driver 7.1 Patch 4", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
          bool cancelled = false;
          // Rechecks after each Retry; any answer other than Retry, including closing the box,
          // cancels.
          while (Form1.CheckForMBXConfigRunning())
          {
            // prompt user to close MBX configutaion editor
            if (MessageBox.Show("The MBX Driver Configuration editor is running.\n\nClose it and click Retry or Cancel to exit and run the patch again later.",
              "MBX Driver Configuration", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) != DialogResult.Retry)
            {
              cancelled = true;
              break;
            }
          }

          // Short-circuit evaluation means OkToPatch is never called after a cancel.
          if (!cancelled && Form1.OkToPatch())
            Application.Run(new Form1());
        }

        // Reached only after Application.Run returns, so the mutex stays held for the whole patch
        // run.
        mutex.Close();
      }
    }
  }
}
