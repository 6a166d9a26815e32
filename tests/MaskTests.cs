/*
 * Tests the mask parser. Open must list the directories marked ignore. IsMaskEquals must compare
 * two masks by their entries alone. A malformed line must make no mask. Each test writes its mask
 * text to a temporary file and deletes it afterwards.
 */
using System.IO;
using System.Linq;
using QuaneRen.MP2003.DBManager.Updater;
using QuaneRen.MP2003.Globals;
using QuaneRen.MP2003.Mask;
using Xunit;

namespace DataServer.Tests
{
    public class MaskTests
    {
        /// <summary>
        /// Writes the text to a new temporary file and returns its path; the caller must delete it.
        /// </summary>
        private static string MaskFile(string text)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, text);
            return file;
        }

        [Fact]
        public void OpenListsTheDirectoriesMarkedIgnore()
        {
            // Mixed line endings, padded fields, a blank line and an upper-case IGNORE all still
            // count. The export lines must not be listed.
            string file = MaskFile("Sales;export\r\n  SalesBonus ; ignore \r\n\r\nAvansRec;IGNORE\n");
            MaskParser parser = new MaskParser();
            parser.Open(file);
            File.Delete(file);
            // Cast turns the parser's list into strings so the order can be compared with the
            // expected array.
            Assert.Equal(new[] { "SalesBonus", "AvansRec" }, parser.IgnoredSalesDirs.Cast<string>());
        }

        [Fact]
        public void IsMaskEqualsComparesTheEntriesNotTheirOrderOrSpacing()
        {
            ScriptFile script = new ScriptFile();
            script.Open(TestBase.ScriptPath, true);
            // The Standard.msk file shipped next to the assembly must match the mask held by the
            // test script.
            string shipped = Path.Combine(Path.GetDirectoryName(typeof(MaskParser).Assembly.Location), "Standard.msk");
            // The same entries as the script mask, reordered, padded, with blank lines and a
            // different letter case, must still compare equal.
            string same = MaskFile(" SysLog;export\n\nAvansRec ;export\r\nsalesbonus;Ignore\nSales;export");
            // Here SalesBonus is marked export instead of ignore, so this mask must differ.
            string other = MaskFile("Sales;export\nSalesBonus;export\nAvansRec;export\nSysLog;export\n");

            Assert.True(MaskParser.IsMaskEquals(script.GetMask(), shipped));
            Assert.True(MaskParser.IsMaskEquals(script.GetMask(), same));
            Assert.False(MaskParser.IsMaskEquals(script.GetMask(), other));
            File.Delete(same);
            File.Delete(other);
        }

        [Fact]
        public void ALineThatIsNoEntryMakesNoMask()
        {
            string file = MaskFile("Sales;export\nSalesBonus\n");
            // A line with no field separator makes Open throw MPException.
            Assert.Throws<MPException>(() => new MaskParser().Open(file));
            // The same broken file makes IsMaskEquals return false rather than throw.
            Assert.False(MaskParser.IsMaskEquals("Sales;export\nSalesBonus;ignore", file));
            File.Delete(file);
        }
    }
}
