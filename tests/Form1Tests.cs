/*
 * xUnit tests of the static checks and of the copy done when the form is shown, using a sleep
 * process and seeded registry values.
 */
using System.Diagnostics;
using System.IO;
using MBXDriverPatch3;
using Microsoft.Win32;
using Xunit;

public class Form1Tests
{
  [Fact]
  public void ConfigEditorCheck()
  {
    Assert.False(Form1.CheckForMBXConfigRunning());
    // Copying sleep under the name MbxCfg makes the process-name lookup match, and its argument
    // keeps it alive for the assertion.
    File.Copy("/bin/sleep", "MbxCfg", true);
    Process editor = Process.Start("./MbxCfg", "60");
    Assert.True(Form1.CheckForMBXConfigRunning());
    editor.Kill();
  }

  [Fact]
  public void PatchInstallsFiles()
  {
    string installDir = Directory.CreateDirectory(Path.GetTempPath() + Path.GetRandomFileName()).FullName;
    Directory.CreateDirectory("x64");
    File.WriteAllText("x64/mbx.sys", "new");
    Registry.SetValue(Form1.MBXKey, "Version", "7.1.0");
    Registry.SetValue(Form1.MBXKey, "InstallDir", installDir);
    Assert.True(Form1.OkToPatch());
    new Form1().Show();
    Registry.SetValue(Form1.MBXKey, "Version", "");
    Assert.Equal("new", File.ReadAllText(installDir + "/mbx.sys"));
  }
}
