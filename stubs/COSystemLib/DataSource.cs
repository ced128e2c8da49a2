// Stand-in for COSystemLib.DataSource of the office system's common library. SQL Server is not to be had here,
// so it runs the callers' SQL on a SQLite file through Microsoft.Data.Sqlite, with Schema.sql from the program's folder.
using System;
using System.Data;
using System.IO;
using Microsoft.Data.Sqlite;

namespace COSystemLib
{
    public class DataSource
    {
        public static String ConnectionString = "Data Source=COSystem.db";

        public static void Query(String sql, IDataParameter[] parameters, DataTable result)
        {
            using (SqliteConnection connection = Open())
            using (SqliteDataReader reader = Command(connection, sql, parameters).ExecuteReader())
            {
                result.Load(reader);
            }
        }

        public static int Execute(String sql, IDataParameter[] parameters)
        {
            using (SqliteConnection connection = Open())
            {
                return Command(connection, sql, parameters).ExecuteNonQuery();
            }
        }

        private static SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection(ConnectionString);
            connection.Open();
            Command(connection, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema.sql")), null).ExecuteNonQuery();
            return connection;
        }

        private static SqliteCommand Command(SqliteConnection connection, String sql, IDataParameter[] parameters)
        {
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = sql;
            if (parameters != null)
            {
                command.Parameters.AddRange(parameters);
            }
            return command;
        }
    }
}
