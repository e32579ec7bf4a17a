using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TransferKScale.Tests
{
    public class ScaleJobTests : FreshFolder
    {
        public ScaleJobTests()
        {
            ScaleList(new object[] { 1, "127.0.0.1", "1" }, new object[] { 2, "127.000.000.002", "0" },
                      new object[] { 3, "127.0.0.3", "0" });
            Share("127.0.0.1", "127.0.0.2", "127.0.0.3");
            Put("Tickets/t1.txt", "new");
            Put("Tickets/sub/s1.txt", "sub");
            Put("Labels/l1.txt", "label");
        }

        private static bool Sent(string address)
        {
            // Checks for s1.txt, which sits in a subfolder, so a true result also means subfolders
            // were copied.
            return File.Exists("scales/" + address + "/scale/printer/ticket/sub/s1.txt");
        }

        /// <summary>Chooses the combo entry, clicks the button and closes the form.</summary>
        private static void Press(Transfer form, int entry, string button)
        {
            Find<ComboBox>(form, "CbScales").SelectedIndex = entry;
            Find<Button>(form, button).PerformClick();
            // Closing also runs the form's close-time work, such as saving a typed address when no
            // list exists.
            form.Close();
        }

        [Theory]
        [InlineData(0, true, false, false)]
        [InlineData(1, true, true, true)]
        [InlineData(3, false, true, false)]
        public void SendGoesToTheChosenScales(int entry, bool server, bool second, bool third)
        {
            Transfer form = Start();
            Tick(form, 0);
            Press(form, entry, "BtTransferFiles");

            Assert.Equal(new[] { server, second, third }, new[] { "127.0.0.1", "127.0.0.2", "127.0.0.3" }.Select(Sent));
            // No entry whose name starts with L: may be left in the working folder after the job.
            Assert.False(Directory.GetFileSystemEntries(".", "L:*").Any());
        }

        [Theory]
        [InlineData(false, "old")]
        [InlineData(true, "new")]
        public void OverwriteBoxDecidesWhetherAnExistingFileIsReplaced(bool overwrite, string kept)
        {
            // An older t1.txt on the target decides the outcome: with the box off it stays "old"
            // and the log names it, with the box on it becomes "new"; the subfolder file is sent
            // either way.
            Put("scales/127.0.0.2/scale/printer/ticket/t1.txt", "old");
            Transfer form = Start();
            Tick(form, 3);
            Find<CheckBox>(form, "chBxOverWrite").Checked = overwrite;
            Press(form, 3, "BtTransferFiles");

            Assert.Equal(kept, File.ReadAllText("scales/127.0.0.2/scale/printer/ticket/t1.txt"));
            Assert.True(Sent("127.0.0.2"));
            Assert.Equal(!overwrite, Log().Contains("Fichero no sobrescrito\tt1.txt"));
        }

        [Fact]
        public void FolderListMovesOnlyTheTickedFolders()
        {
            Transfer form = Start();
            CheckedListBox list = Find<CheckedListBox>(form, "CheckLBFolders");
            // Ticking item 0 (Todas) ticks every folder; ticking 4 (Labels) then unticks that
            // folder and also unticks Todas.
            Tick(form, 0);
            Assert.All(Enumerable.Range(0, list.Items.Count), item => Assert.True(list.GetItemChecked(item)));
            Tick(form, 4);
            Assert.False(list.GetItemChecked(0));
            Press(form, 0, "BtTransferFiles");

            Assert.True(Sent("127.0.0.1"));
            Assert.False(File.Exists("scales/127.0.0.1/scale/printer/label/l1.txt"));
        }

        [Fact]
        public void SendToATypedAddressWithoutScaleList()
        {
            // Without the database the combo is hidden, and the four address boxes are used
            // instead.
            File.Delete(KScale.BBDD);
            Transfer form = Start();
            Tick(form, 3);
            string[] address = { "127", "0", "0", "3" };
            for (int i = 0; i < 4; i++) Find<TextBox>(form, "TBip" + (i + 1)).Text = address[i];
            Find<Button>(form, "BtTransferFiles").PerformClick();
            form.Close();

            Assert.True(Sent("127.0.0.3"));
            // When the form closes, the typed address is written to the file with a line end.
            Assert.Equal("127.0.0.3" + System.Environment.NewLine, File.ReadAllText("ipServidora.txt"));
        }

        [Fact]
        public void GetBringsTheTickedFoldersWithTheirSubfolders()
        {
            // d1.txt lies one level below the Tickets share folder, so Get must recurse; l2.txt is
            // under Labels, which is not ticked.
            Put("scales/127.0.0.2/scale/printer/ticket/deep/d1.txt", "deep");
            Put("scales/127.0.0.2/scale/printer/label/l2.txt", "label");
            Transfer form = Start();
            Tick(form, 3);
            Press(form, 3, "BtGetFiles");

            Assert.Equal("deep", File.ReadAllText("Tickets/deep/d1.txt"));
            Assert.False(File.Exists("Labels/l2.txt"));
        }

        [Theory]
        [InlineData("BtGetFiles", "scales/127.0.0.2/scale/printer/ticket")]
        [InlineData("BtTransferFiles", "Tickets")]
        public void CopyThatFailsOnOneScaleLeavesTheDriveFreeForTheNext(string button, string missing)
        {
            Put("scales/127.0.0.3/scale/printer/ticket/t3.txt", "third");
            Transfer form = Start();
            Tick(form, 3);
            // Removing this source after Start makes the first copy, to or from scale 2, fail; the
            // later Get from entry 4 (scale 3) must still succeed.
            Directory.Delete(missing, true);
            Find<ComboBox>(form, "CbScales").SelectedIndex = 3;
            Find<Button>(form, button).PerformClick();
            Press(form, 4, "BtGetFiles");

            Assert.Equal("third", File.ReadAllText("Tickets/t3.txt"));
        }

        [Fact]
        public void EraseEmptiesTheTickedFoldersOnEveryScaleAndKeepsThem()
        {
            Put("scales/127.0.0.1/scale/printer/ticket/deep/d1.txt", "deep");
            Put("scales/127.0.0.3/scale/printer/ticket/t1.txt", "old");
            Put("scales/127.0.0.3/scale/printer/label/l2.txt", "label");
            Transfer form = Start();
            Tick(form, 3);
            // Called directly rather than through a button: it covers every listed scale but only
            // the ticked Tickets folder, emptying it, subfolders included, while keeping the
            // folder itself.
            Scales(form).DeleteFilesNet();
            form.Close();

            Assert.Empty(Directory.GetFileSystemEntries("scales/127.0.0.1/scale/printer/ticket"));
            Assert.Empty(Directory.GetFileSystemEntries("scales/127.0.0.3/scale/printer/ticket"));
            Assert.True(File.Exists("scales/127.0.0.3/scale/printer/label/l2.txt"));
            Assert.Matches("Borrando .*t1.txt", Log());
        }

        [Fact]
        public void CommandLineSendsTheNamedFoldersToAllScalesAndCloses()
        {
            Put("scales/127.0.0.2/scale/printer/ticket/t1.txt", "old");
            // -o replaces existing files, -dir limits the job to Tickets, and \\All reaches every
            // listed scale; the form disposes itself when done.
            Transfer form = Start("Transfer", "\\\\All", "-o", "-h", "-dir", "Tickets");

            Assert.True(form.IsDisposed);
            Assert.True(new[] { "127.0.0.1", "127.0.0.2", "127.0.0.3" }.All(Sent));
            Assert.Equal("new", File.ReadAllText("scales/127.0.0.2/scale/printer/ticket/t1.txt"));
            Assert.False(File.Exists("scales/127.0.0.1/scale/printer/label/l1.txt"));
            Assert.Contains("Fin del envío de ficheros a todas las balanzas", Log());
        }

        [Fact]
        public void CheckStateMapsAReachableShareAndReportsAMissingOne()
        {
            // Removing scale 3's share keeps its address but leaves no folder, so the check should
            // record a ping without access.
            Directory.Delete("scales/127.0.0.3", true);
            Transfer form = Start();
            KScale scales = Scales(form);
            // Arguments index Bal; index 2 is the scale numbered 3, which the log names as having
            // no access.
            scales.Check4ScaleState(1);
            scales.Check4ScaleState(2);
            form.Close();

            Assert.True(scales.Bal[1].lPing && scales.Bal[1].lAccess);
            Assert.True(scales.Bal[2].lPing);
            Assert.False(scales.Bal[2].lAccess);
            Assert.False(Directory.GetFileSystemEntries(".", "L:*").Any());
            Assert.Contains("Sin acceso a la balanza: 3", Log());
        }

        [Fact]
        public void ScaleThatCannotBeMappedOrAddressThatIsNotOneMovesNothing()
        {
            Directory.Delete("scales/127.0.0.3", true);
            // An address with no share and a name that is not an address must both leave nothing
            // copied and no L: entry.
            Start("\\\\127.0.0.3", "-h");
            Start("\\\\scale3", "-h");

            Assert.False(Directory.Exists("scales/127.0.0.3"));
            Assert.False(Directory.GetFileSystemEntries(".", "L:*").Any());
            Assert.DoesNotContain("Fichero copiado", Log());
            Assert.Contains("No hay ping con la balanza", Log());
        }
    }
}
