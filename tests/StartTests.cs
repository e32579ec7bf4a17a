/*
 * Checks what the form sets up on Load, depending on the scale database. With a readable list, the
 * combo shows Servidora, Todas and each scale ordered by number with zero padding dropped, and the
 * address boxes are hidden. Without a list, the boxes take the address from ipServidora.txt and
 * the form writes it back on close. A scale number that cannot be read is logged, and the form
 * falls back to the address boxes.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TransferKScale.Tests
{
    public class StartTests : FreshFolder
    {
        [Fact]
        public void WithScaleListFormShowsServerAllAndEachScaleInQueryOrder()
        {
            // Inserted as 5, 1, 7 with padded parts; expected to show as 1, 5, 7 with plain parts.
            ScaleList(new object[] { 5, "127.000.000.002", "0" }, new object[] { 1, "127.000.000.001", "1" },
                      new object[] { 7, "127.0.0.3", "0" });
            Transfer form = Start();

            ComboBox scales = Find<ComboBox>(form, "CbScales");
            Assert.True(scales.Visible);
            Assert.False(Find<TextBox>(form, "TBip1").Visible);
            Assert.Equal(new[] { "Servidora", "Todas", "Balanza 1: 127.0.0.1", "Balanza 5: 127.0.0.2", "Balanza 7: 127.0.0.3" },
                         scales.Items.Cast<string>());
            Assert.Equal(new[] { "Todas", "Images", "Publicity", "Tickets", "Labels", "Logos", "Keyboard", "Vendors" },
                         Find<CheckedListBox>(form, "CheckLBFolders").Items.Cast<string>());
            Assert.StartsWith("V: ", Find<Label>(form, "LbAssemblyVersion").Text);
            // Load creates the local folders, two of which are checked here.
            Assert.True(Directory.Exists("Tickets") && Directory.Exists("Vendors"));
            form.Close();
            // With a list, closing writes no address file.
            Assert.False(File.Exists("ipServidora.txt"));
        }

        [Fact]
        public void WithoutScaleListFormTakesAddressFromFileAndSavesItAtClose()
        {
            // No ScaleList call, so the database is absent.
            File.WriteAllText("ipServidora.txt", "127.0.0.4");
            Transfer form = Start();

            Assert.False(Find<ComboBox>(form, "CbScales").Visible);
            Assert.Equal(new[] { "127", "0", "0", "4" },
                         new[] { "TBip1", "TBip2", "TBip3", "TBip4" }.Select(name => Find<TextBox>(form, name).Text));
            form.Close();
            Assert.Equal("127.0.0.4" + System.Environment.NewLine, File.ReadAllText("ipServidora.txt"));

            // A second start reads back the file written at the first close.
            form = Start();
            Assert.Equal("4", Find<TextBox>(form, "TBip4").Text);
            form.Close();
        }

        [Fact]
        public void ScaleNumberThatIsNotANumberLeavesNoScalesAndManualMode()
        {
            // The number column gets the text "x"; reading it fails the whole list, not just that
            // row, so no scales are shown and the form stays in manual mode.
            ScaleList(new object[] { 1, "127.0.0.1", "1" }, new object[] { "x", "127.0.0.2", "0" });
            Transfer form = Start();

            Assert.True(Find<TextBox>(form, "TBip1").Visible);
            Assert.False(Find<ComboBox>(form, "CbScales").Visible);
            form.Close();
            Assert.Contains("Error al leer la base de datos de balanzas", Log());
        }
    }
}
