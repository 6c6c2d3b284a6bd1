// Stand-in for System.Data.SqlClient.SqlClientFactory in part 008: the provider factory that a
// connection setting can name, handing out SqlServerDialectConnection over MariaDB.
using System.Data.Common;
using MySqlConnector;

namespace SqlServerDialect
{
    public sealed class SqlServerDialectFactory : DbProviderFactory
    {
        public static readonly SqlServerDialectFactory Instance = new SqlServerDialectFactory();

        public override DbConnection CreateConnection() => new SqlServerDialectConnection();
        public override DbCommand CreateCommand() => new SqlServerDialectCommand();
        public override DbParameter CreateParameter() => new MySqlParameter();
        public override DbConnectionStringBuilder CreateConnectionStringBuilder() => new DbConnectionStringBuilder();
    }
}
