// Stand-in for the platform's data access, written for this project: one SQLite file in App_Data, made at the first
// start from schema.sql and seed.sql. Every value goes in as a parameter.
namespace Welririx.Core.Data
{
    using System;
    using System.Data;
    using System.IO;
    using Mono.Data.Sqlite;

    public static class Database
    {
        private static readonly object s_lock = new object();
        private static string s_dataFolder;
        private static bool s_ready;

        /// <summary>App_Data of the web application, or the folder a test sets.</summary>
        public static string DataFolder
        {
            get
            {
                if (s_dataFolder == null)
                {
                    string dd = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
                    s_dataFolder = !string.IsNullOrEmpty(dd) ? dd : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
                }
                return s_dataFolder;
            }
            set { lock (s_lock) { s_dataFolder = value; s_ready = false; } }
        }

        /// <summary>
        /// The database file (App_Data/billing.db, or the file that the environment variable WELRIRIX_DB names); made
        /// from schema.sql and seed.sql when it does not exist.
        /// </summary>
        public static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("WELRIRIX_DB") ?? Path.Combine(DataFolder, "billing.db"); }
        }

        public static SqliteConnection Open()
        {
            lock (s_lock)
            {
                if (!s_ready)
                {
                    if (!File.Exists(FilePath)) Create();
                    s_ready = true;
                }
            }
            var cn = new SqliteConnection("Data Source=" + FilePath + ";Version=3;");
            cn.Open();
            return cn;
        }

        private static void Create()
        {
            string temp = FilePath + ".new";
            if (File.Exists(temp)) File.Delete(temp);
            using (var cn = new SqliteConnection("Data Source=" + temp + ";Version=3;"))
            {
                cn.Open();
                foreach (string file in new[] { "schema.sql", "seed.sql" })
                    using (var cmd = new SqliteCommand(File.ReadAllText(Path.Combine(DataFolder, file)), cn))
                        cmd.ExecuteNonQuery();
            }
            File.Move(temp, FilePath);
        }

        private static SqliteCommand Command(SqliteConnection cn, string sql, object[] args)
        {
            var cmd = new SqliteCommand(sql, cn);
            for (int i = 0; i < args.Length; i++)
            {
                object v = args[i];
                if (v is DateTime) v = (DateTime)v == NullDefault.DateTimeDefault ? (object)DBNull.Value : ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss");
                else if (v is Enum) v = v.ToString();
                cmd.Parameters.AddWithValue("@p" + i, v ?? DBNull.Value);
            }
            return cmd;
        }

        /// <summary>Runs a query whose values are @p0, @p1, ... in the order given.</summary>
        public static DataTable Query(string sql, params object[] args)
        {
            using (var cn = Open())
            using (var cmd = Command(cn, sql, args))
            using (var rd = cmd.ExecuteReader())
            {
                var dt = new DataTable();
                for (int i = 0; i < rd.FieldCount; i++)
                    if (!dt.Columns.Contains(rd.GetName(i))) dt.Columns.Add(rd.GetName(i), typeof(object));
                while (rd.Read())
                {
                    DataRow row = dt.NewRow();
                    for (int i = 0; i < rd.FieldCount; i++) row[rd.GetName(i)] = rd.GetValue(i);
                    dt.Rows.Add(row);
                }
                return dt;
            }
        }

        public static object Scalar(string sql, params object[] args)
        {
            using (var cn = Open())
            using (var cmd = Command(cn, sql, args))
                return cmd.ExecuteScalar();
        }

        /// <summary>Runs a statement; returns the rows it touched.</summary>
        public static int Execute(string sql, params object[] args)
        {
            using (var cn = Open())
            using (var cmd = Command(cn, sql, args))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>Runs an INSERT and returns the new row's key.</summary>
        public static long Insert(string sql, params object[] args)
        {
            using (var cn = Open())
            {
                using (var cmd = Command(cn, sql, args)) cmd.ExecuteNonQuery();
                using (var cmd = new SqliteCommand("SELECT last_insert_rowid()", cn)) return (long)cmd.ExecuteScalar();
            }
        }
    }
}
