// Stand-in for the database engines the code was written for (SQL Server at head office, Access in the store):
// an ADO.NET provider, registered under the invariant name "SqlBridge", that hands every call on to SQLite through
// Mono's Mono.Data.Sqlite provider and first translates what SQLite lacks of T-SQL and Jet SQL (see SqlTranslator).
using System.Data.Common;

namespace SqlBridge
{
    public sealed class SqlBridgeFactory : DbProviderFactory
    {
        public const string InnerProvider = "Mono.Data.Sqlite";

        public static readonly SqlBridgeFactory Instance = new SqlBridgeFactory();

        internal static DbProviderFactory Inner
        {
            get { return DbProviderFactories.GetFactory(InnerProvider); }
        }

        public override DbConnection CreateConnection()
        {
            return new BridgeConnection(Inner.CreateConnection());
        }

        public override DbCommand CreateCommand()
        {
            return new BridgeCommand(Inner.CreateCommand());
        }

        public override DbParameter CreateParameter()
        {
            return Inner.CreateParameter();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new BridgeDataAdapter();
        }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return Inner.CreateConnectionStringBuilder();
        }
    }

    internal sealed class BridgeDataAdapter : DbDataAdapter
    {
    }
}
