// Stand-in for the Jet OLE DB provider (System.Data.OleDb), which Mono does not implement: the
// file named by "Data source=" is opened as an SQLite database through Mono.Data.Sqlite.
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection Sqlite;

        public string ConnectionString { get; set; }

        public OleDbConnection() { }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public void Open()
        {
            string file = null;
            foreach (string part in ConnectionString.Split(';'))
            {
                string[] pair = part.Split(new char[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim().Equals("Data source", StringComparison.OrdinalIgnoreCase))
                    file = pair[1].Trim();
            }
            // Jet does not create a missing database, so neither does this.
            if (!File.Exists(file)) throw new FileNotFoundException("Could not find file", file);
            Sqlite = new SqliteConnection("Data Source=" + file);
            Sqlite.Open();
        }

        public void Close()
        {
            if (Sqlite != null) Sqlite.Close();
        }

        public void Dispose()
        {
            Close();
        }

        public OleDbCommand CreateCommand()
        {
            OleDbCommand command = new OleDbCommand();
            command.Connection = this;
            return command;
        }
    }

    public class OleDbCommand : IDisposable
    {
        public string CommandText { get; set; }
        internal OleDbConnection Connection;

        public void Dispose() { }
    }

    public class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataTable table)
        {
            using (SqliteCommand command = new SqliteCommand(SelectCommand.CommandText, SelectCommand.Connection.Sqlite))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++) table.Columns.Add(reader.GetName(i), typeof(object));
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    for (int i = 0; i < values.Length; i++) values[i] = Stored(reader, i);
                    table.Rows.Add(values);
                }
            }
            return table.Rows.Count;
        }

        // SQLite keeps text that is not a number as text even in a numeric column; it is handed
        // on as that text, where reading it by the column's type would turn it into 0.
        private static object Stored(SqliteDataReader reader, int i)
        {
            if (reader.IsDBNull(i)) return DBNull.Value;
            try { return reader.GetString(i); }
            catch (InvalidCastException) { return reader.GetValue(i); }
        }
    }
}
