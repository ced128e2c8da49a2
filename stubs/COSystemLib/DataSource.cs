// Stand-in for COSystemLib.DataSource of the office system's common library. SQL Server is not to be had here,
// so it runs the callers' T-SQL on a SQLite file through Microsoft.Data.Sqlite, with Schema.sql from the program's folder.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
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
            connection.CreateFunction("getDate", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            connection.CreateFunction<String, String, int>("DateDiff", (from, to) => (Date(to).Date - Date(from).Date).Days);
            connection.CreateFunction<int, String, int, String>("Convert", (length, value, style) =>
            {
                if (value == null)
                {
                    return null;
                }
                String text = Date(value).ToString(style == 108 ? "HH:mm:ss" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                return text.Substring(0, Math.Min(length, text.Length));
            });
            Command(connection, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema.sql")), null).ExecuteNonQuery();
            return connection;
        }

        private static SqliteCommand Command(SqliteConnection connection, String sql, IDataParameter[] parameters)
        {
            sql = Regex.Replace(sql, @"\bSELECT\s+Top\s+(\d+)\s(.*)", "SELECT $2 LIMIT $1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            sql = Regex.Replace(sql, @"\bConvert\(\s*char\((\d+)\)\s*,", "Convert($1,", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bDateDiff\(\s*day\s*,", "DateDiff(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bSCOPE_IDENTITY\(\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = sql;
            if (parameters != null)
            {
                command.Parameters.AddRange(parameters);
            }
            return command;
        }

        private static DateTime Date(String value)
        {
            DateTime result;
            DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
            return result;
        }
    }
}
