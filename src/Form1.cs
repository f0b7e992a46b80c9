/*
 * Shows a window that patches driver files when first displayed. It removes devices matching MBX
 * with devcon, copies each file from the x64 or x86 folder beside the executable into the
 * registry's InstallDir, rescans hardware, and lists progress. The form never calls the static
 * checks itself.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MBXDriverPatch3
{
  public class Form1 : Form
  {
    public const string MBXKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Schneider Electric\MBX Driver";
    ListBox listBox = new ListBox();

    public Form1()
    {
      Text = "MBX Driver 7.1 Patch 4";
      listBox.Dock = DockStyle.Fill;
      Controls.Add(listBox);
    }

    public static bool CheckForMBXConfigRunning()
    {
      return Process.GetProcessesByName("MbxCfg").Length > 0;
    }

    public static bool OkToPatch()
    {
      // Prefixing "" turns a null result from a missing key into an empty string, so the check
      // fails instead of throwing.
      if (("" + Registry.GetValue(MBXKey, "Version", "")).StartsWith("7.1"))
        return true;
      MessageBox.Show("MBX Driver 7.1 is not installed.", "MBX Driver 7.1 Patch 4", MessageBoxButtons.OK, MessageBoxIcon.Error);
      return false;
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      // Waiting lets device removal finish before its files are overwritten.
      Process.Start("devcon", "remove =MBX").WaitForExit();
      foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Environment.Is64BitOperatingSystem ? "x64" : "x86")))
      {
        File.Copy(file, Path.Combine((string)Registry.GetValue(MBXKey, "InstallDir", ""), Path.GetFileName(file)), true);
        listBox.Items.Add("Installed " + Path.GetFileName(file));
      }
      Process.Start("devcon", "rescan").WaitForExit();
      listBox.Items.Add("Patch completed.");
    }
  }
}
