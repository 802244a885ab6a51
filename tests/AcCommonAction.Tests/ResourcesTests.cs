/*
 * Checks that each of the eight ribbon icon resources loads as a non-null Bitmap.
 */
using System.Drawing;
using ObvoLin.Properties;
using Xunit;

public class ResourcesTests
{
    [Fact]
    public void EveryRibbonIconLoadsAsABitmap()
    {
        foreach (Bitmap icon in new[] { Resources.recentfile, Resources.chat, Resources.dwgfile, Resources.softdown,
            Resources.tools01, Resources.tools02, Resources.tools03, Resources.tools04 })
            Assert.NotNull(icon);
    }
}
