using System;
using System.Configuration;
using System.Data.Entity;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace Lanravia.MySystemData
{
    /// <summary>
    /// The Entity Framework context of the system's database (SQLite, connection string
    /// "MySystemData" of Web.config); its model is what every data service maps.
    /// </summary>
    public class MySystemDataContext : DbContext
    {
        static MySystemDataContext()
        {
            Database.SetInitializer<MySystemDataContext>(null);
        }
        public MySystemDataContext() : base(new SQLiteConnection(ConnectionString), true)
        {
            // Cached models outlive their context, and CopyToModel copies navigation properties.
            Configuration.ProxyCreationEnabled = false;
            Configuration.LazyLoadingEnabled = false;
        }
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["MySystemData"].ConnectionString; }
        }

        /// <summary>
        /// Calls ModelCreating of every data service of this assembly.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            foreach (Type type in typeof(MySystemDataContext).Assembly.GetTypes().Where(t => !t.IsAbstract && IsDataService(t)))
            {
                type.GetMethod("ModelCreating").Invoke(Activator.CreateInstance(type), new object[] { modelBuilder });
            }
        }
        private static bool IsDataService(Type type)
        {
            for (Type baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
            {
                if (baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(MySystemDataServiceBase<>))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Creates the database file from the schema script when the file is missing.
        /// </summary>
        /// <param name="schemaFile">path of the SQL script</param>
        public static void CreateDatabase(string schemaFile)
        {
            string dataSource = new SQLiteConnectionStringBuilder(ConnectionString).DataSource;
            string path = dataSource.Replace("|DataDirectory|", (AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? "") + Path.DirectorySeparatorChar);
            if (File.Exists(path))
                return;
            using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(File.ReadAllText(schemaFile), connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
