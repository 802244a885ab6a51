/*
 * Calls CustomRibbon.SendCopyData with a temporary file's handle as the window argument. It then
 * checks that the call returns 1 and that the file holds exactly the UTF-8 bytes passed, including
 * the closing NUL.
 */
using System.IO;
using System.Text;
using ObvoLin;
using Xunit;

public class SendCopyDataTests
{
    [Fact]
    public void SendCopyDataDeliversTheBytesToTheWindow()
    {
        string path = Path.GetTempFileName();
        byte[] bytes = Encoding.UTF8.GetBytes("设计工具箱 calc\0");
        int result;

        using (FileStream window = File.OpenWrite(path)) // a window is a file descriptor to the stand-in
            result = CustomRibbon.SendCopyData(window.SafeFileHandle.DangerousGetHandle(), 7, bytes);

        Assert.Equal(1, result);
        Assert.Equal(bytes, File.ReadAllBytes(path));
        File.Delete(path);
    }
}
