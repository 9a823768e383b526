using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using Renvenor.BRAVEBEX.AppSecurity.Auth;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL
{
    /// <summary>
    /// The stand-alone SQLite database dlspronet.db. When the file is missing it is created, with
    /// its folders, from the schema file shipped beside the program, and given the default operator
    /// admin / 1234. Every value goes in as a parameter: @p0, @p1, ... in the order given.
    /// </summary>
    public static class DLSProDatabase
    {
        /// <summary>
        /// The schema file, in the program's folder.
        /// </summary>
        public const string SchemaFile = "dlspronet.sql";

        private static readonly object createLock = new object();

        /// <summary>
        /// The database file, by default ..\Database\SQLite\dlspronet.db from the program's folder.
        /// A test may point it at another file.
        /// </summary>
        public static string DatabasePath { get; set; } =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Database", "SQLite", "dlspronet.db");

        /// <summary>
        /// Opens a connection, creating the database first when it is missing. The caller disposes it.
        /// </summary>
        public static SqliteConnection Open()
        {
            string path = Path.GetFullPath(DatabasePath);
            lock (createLock)
            {
                if (!File.Exists(path))
                {
                    Create(path);
                }
            }
            SqliteConnection connection = new SqliteConnection("Data Source=" + path);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// A command on the connection with the values bound to @p0, @p1, ...
        /// </summary>
        public static SqliteCommand Command(SqliteConnection connection, string sql, params object[] values)
        {
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            return command;
        }

        /// <summary>
        /// Runs a statement and returns the number of rows it changed.
        /// </summary>
        public static int Execute(string sql, params object[] values)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, values))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The first column of the first row, or null when there is none or it is NULL.
        /// </summary>
        public static object Scalar(string sql, params object[] values)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, values))
            {
                object value = command.ExecuteScalar();
                return value is DBNull ? null : value;
            }
        }

        /// <summary>
        /// The rows of a query, each column typed object (INTEGER as long, DATETIME as DateTime).
        /// </summary>
        public static DataTable Query(string sql, params object[] values)
        {
            DataTable table = new DataTable();
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, values))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    table.Columns.Add(reader.GetName(i), typeof(object));
                }
                object[] row = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(row);
                    table.Rows.Add(row);
                }
            }
            return table;
        }

        /// <summary>
        /// Builds the database in a side file and moves it into place, so a failure leaves no
        /// half-made database behind.
        /// </summary>
        private static void Create(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SchemaFile));
            string newFile = path + ".new";
            File.Delete(newFile);
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + newFile))
            {
                connection.Open();
                using (SqliteTransaction transaction = connection.BeginTransaction())
                {
                    Command(connection, schema).ExecuteNonQuery();
                    Command(connection, "INSERT INTO Operators (UserName, PasswordHash, RoleID, PasswordChanged) VALUES (@p0, @p1, @p2, @p3)",
                        "admin", PasswordHash.Create("1234"), 1, DateTime.Now).ExecuteNonQuery();
                    transaction.Commit();
                }
            }
            File.Move(newFile, path);
        }
    }
}
