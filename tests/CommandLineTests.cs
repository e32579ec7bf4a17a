/*
 * Runs the form with command-line arguments against folders laid out under scales/<address>/scale
 * in a fresh working folder, then checks what was copied, emptied or logged. Each test builds the
 * scale list and the shares first, then calls Start, whose Load runs the whole job before the
 * asserts.
 */
using System.IO;
using Xunit;

namespace TransferKScale.Tests
{
    public class CommandLineTests : FreshFolder
    {
        [Fact]
        public void GetfilesBringsOnlyTheNamedFolderFromTheAddress()
        {
            // Only this share exists and no scale list is written, so the address comes from the
            // second argument alone.
            Share("127.0.0.2");
            Put("scales/127.0.0.2/scale/printer/ticket/deep/t1.txt", "ticket");
            Put("scales/127.0.0.2/scale/printer/label/l1.txt", "label");
            Transfer form = Start("Getfiles", "\\\\127.0.0.2", "-h", "-dir", "Tickets");

            // A run with arguments ends by disposing the form, so it is already gone when Start
            // returns.
            Assert.True(form.IsDisposed);
            Assert.Equal("ticket", File.ReadAllText("Tickets/deep/t1.txt"));
            // Labels exists but stays empty, because -dir Tickets limits the copy to that one
            // folder.
            Assert.Empty(Directory.GetFileSystemEntries("Labels"));
        }

        [Fact]
        public void DeleteEmptiesTheServersFoldersAndKeepsThem()
        {
            ScaleList(new object[] { 1, "127.0.0.1", "1" }, new object[] { 2, "127.0.0.2", "0" });
            Share("127.0.0.1", "127.0.0.2");
            Put("scales/127.0.0.1/scale/printer/ticket/deep/t1.txt", "ticket");
            Put("scales/127.0.0.1/scale/keyboard1/k1.txt", "keys");
            Put("scales/127.0.0.2/scale/keyboard1/k1.txt", "keys");
            Start("Delete", "\\\\Server", "-h");

            Assert.Empty(Directory.GetFileSystemEntries("scales/127.0.0.1/scale/printer/ticket"));
            Assert.Empty(Directory.GetFileSystemEntries("scales/127.0.0.1/scale/keyboard1"));
            Assert.True(File.Exists("scales/127.0.0.2/scale/keyboard1/k1.txt"));
        }

        [Fact]
        public void LogNamesEachScaleByItsNumberOnPingAndAccessLines()
        {
            // Numbers 7 and 5 differ from the last address parts, so the log lines must carry the
            // scale number, not the address.
            ScaleList(new object[] { 7, "127.0.0.3", "0" }, new object[] { 5, "127.0.0.2", "0" });
            Share("127.0.0.2", "127.0.0.3");
            Start("\\\\All", "-h");

            Assert.Matches("Hay ping con la balanza\t5\r?\nAcceso correcto a la balanza: 5", Log());
            Assert.Matches("Hay ping con la balanza\t7\r?\nAcceso correcto a la balanza: 7", Log());
        }
    }
}
