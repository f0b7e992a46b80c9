using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MBXDriverPatch3
{
  public class Form1 : Form
  {
    public const string MBXKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Schneider Electric\MBX Driver";

    public Form1()
    {
      Text = "MBX Driver 7.1 Patch 4";
    }

    public static bool CheckForMBXConfigRunning()
    {
      return Process.GetProcessesByName("MbxCfg").Length > 0;
    }

    public static bool OkToPatch()
    {
      if (("" + Registry.GetValue(MBXKey, "Version", "")).StartsWith("7.1"))
        return true;
      MessageBox.Show("MBX Driver 7.1 is not installed.", "MBX Driver 7.1 Patch 4", MessageBoxButtons.OK, MessageBoxIcon.Error);
      return false;
    }
  }
}
