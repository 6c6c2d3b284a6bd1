// Stand-in for System.Data.SqlClient.SqlConnection (SQL Server) in part 008: a DbConnection over
// MySqlConnector that reaches the MariaDB stand-in store database (stubs/StoreDb) and hands out
// SqlServerDialectCommand, which makes the T-SQL the services send run there unchanged.
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace SqlServerDialect
{
    public class SqlServerDialectConnection : DbConnection
    {
        private string connectionString;

        public SqlServerDialectConnection() : this(null) { }

        public SqlServerDialectConnection(string connectionString)
        {
            Inner = new MySqlConnection();
            ConnectionString = connectionString;
        }

        public MySqlConnection Inner { get; }

        // A SQL Server style string (Data Source, Initial Catalog, User ID, Password) is read as is;
        // user variables stay allowed for `exec` arguments and a command may run outside the open
        // transaction, as SQL Server lets it.
        public override string ConnectionString
        {
            get => connectionString;
            set
            {
                connectionString = value;
                var builder = new MySqlConnectionStringBuilder(value ?? "")
                {
                    AllowUserVariables = true,
                    IgnoreCommandTransaction = true,
                };
                Inner.ConnectionString = builder.ConnectionString;
            }
        }

        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void Open() => Inner.Open();
        public override void Close() => Inner.Close();

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) =>
            Inner.BeginTransaction(isolationLevel);

        protected override DbCommand CreateDbCommand() => new SqlServerDialectCommand { Connection = this };

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
