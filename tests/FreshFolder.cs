/*
 * Gives each test its own temporary working folder, because the form and the scale code read and
 * write relative paths. The constructor makes that folder current, and Dispose restores the old
 * one and removes it. Helpers write the scale database, lay out fake scale shares under
 * scales/<address>/scale, put files, start the form the way Program.Main does, and reach controls,
 * folder ticks, the private scale object and log.txt. Parallel runs are turned off since the
 * current directory is shared by the whole process.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TransferKScale.Tests
{
    /// <summary>
    /// Each test runs in a new temporary working folder, as Transfer and KScale use the current one.
    /// </summary>
    public abstract class FreshFolder : IDisposable
    {
        /// <summary>
        /// Captured at construction, before the constructor moves into Dir, so Dispose can go back.
        /// </summary>
        private readonly string previous = Directory.GetCurrentDirectory();
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected FreshFolder()
        {
            Directory.CreateDirectory(Dir);
            Directory.SetCurrentDirectory(Dir);
        }

        public void Dispose()
        {
            // Leaves Dir first so it is not the current directory while it is deleted with all its
            // contents.
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(Dir, true);
        }

        /// <summary>Writes dbasetouch.mdb with one equipos row per (numero_eqp, prog_eqp, modelo).</summary>
        protected static void ScaleList(params object[][] rows)
        {
            // KScale.BBDD names the file, and OleDbConnection.Open in this program opens that same
            // file as SQLite, throwing if it is missing; tests that want no list simply skip this
            // call.
            using (SqliteConnection db = new SqliteConnection("Data Source=" + KScale.BBDD))
            {
                db.Open();
                new SqliteCommand("create table equipos (numero_eqp integer, prog_eqp text, modelo text)", db).ExecuteNonQuery();
                foreach (object[] row in rows)
                {
                    SqliteCommand insert = new SqliteCommand("insert into equipos values (@n, @ip, @m)", db);
                    // Values are bound as given, so a string such as "x" in the integer column is
                    // stored as text and comes back as that text through OleDbDataAdapter.Fill.
                    insert.Parameters.AddWithValue("@n", row[0]);
                    insert.Parameters.AddWithValue("@ip", row[1]);
                    insert.Parameters.AddWithValue("@m", row[2]);
                    insert.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Lays out the share of each scale at these addresses with the seven folders a scale has.</summary>
        protected static void Share(params string[] addresses)
        {
            // Only empty folders are made here; files go in through Put.
            foreach (string address in addresses)
                foreach (string folder in new[] { "resources/icons/item", "resources/publi", "printer/ticket", "printer/label",
                                                  "printer/images", "keyboard1", "resources/icons/vendor" })
                    Directory.CreateDirectory(Path.Combine("scales", address, "scale", folder));
        }

        protected static void Put(string file, string text)
        {
            // Parent folders are made first, so the path must include a folder part.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }

        /// <summary>Builds the form as Program.Main does and runs its Load.</summary>
        protected static Transfer Start(params string[] args)
        {
            Transfer form = args.Length == 0 ? new Transfer() : new Transfer(args);
            // Show raises Load; with arguments the job runs there and the form is disposed before
            // Show returns, as the command-line tests check.
            form.Show();
            return form;
        }

        protected static T Find<T>(Form form, string name) where T : Control
        {
            // Looks only at the form's direct children, by name.
            return (T)form.Controls[name];
        }

        /// <summary>Ticks folder list items as a click does.</summary>
        protected static void Tick(Form form, params int[] items)
        {
            CheckedListBox list = Find<CheckedListBox>(form, "CheckLBFolders");
            foreach (int item in items)
            {
                // Toggles the current tick and then selects the item, the two things a click does;
                // ticking item 0 (Todas) is expected to tick every item.
                list.SetItemChecked(item, !list.GetItemChecked(item));
                list.SelectedIndex = item;
            }
        }

        protected static KScale Scales(Transfer form)
        {
            // Reads the private TouchKScale field by reflection so tests can call or inspect the
            // scale object directly.
            return (KScale)typeof(Transfer).GetField("TouchKScale", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        protected static string Log()
        {
            return File.ReadAllText("log.txt");
        }
    }
}
