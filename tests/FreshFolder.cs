using System;
using System.IO;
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
        private readonly string previous = Directory.GetCurrentDirectory();
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected FreshFolder()
        {
            Directory.CreateDirectory(Dir);
            Directory.SetCurrentDirectory(Dir);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(Dir, true);
        }

        /// <summary>Writes dbasetouch.mdb with one equipos row per (numero_eqp, prog_eqp, modelo).</summary>
        protected static void ScaleList(params object[][] rows)
        {
            using (SqliteConnection db = new SqliteConnection("Data Source=" + KScale.BBDD))
            {
                db.Open();
                new SqliteCommand("create table equipos (numero_eqp integer, prog_eqp text, modelo text)", db).ExecuteNonQuery();
                foreach (object[] row in rows)
                {
                    SqliteCommand insert = new SqliteCommand("insert into equipos values (@n, @ip, @m)", db);
                    insert.Parameters.AddWithValue("@n", row[0]);
                    insert.Parameters.AddWithValue("@ip", row[1]);
                    insert.Parameters.AddWithValue("@m", row[2]);
                    insert.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Builds the form as Program.Main does and runs its Load.</summary>
        protected static Transfer Start(params string[] args)
        {
            Transfer form = args.Length == 0 ? new Transfer() : new Transfer(args);
            form.Show();
            return form;
        }

        protected static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls[name];
        }

        protected static string Log()
        {
            return File.ReadAllText("log.txt");
        }
    }
}
