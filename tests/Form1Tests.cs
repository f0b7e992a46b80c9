using System.Diagnostics;
using System.IO;
using MBXDriverPatch3;
using Xunit;

public class Form1Tests
{
  [Fact]
  public void ConfigEditorCheck()
  {
    Assert.False(Form1.CheckForMBXConfigRunning());
    File.Copy("/bin/sleep", "MbxCfg", true);
    Process editor = Process.Start("./MbxCfg", "60");
    Assert.True(Form1.CheckForMBXConfigRunning());
    editor.Kill();
  }
}
