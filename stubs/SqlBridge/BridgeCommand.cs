// Stand-in (see SqlBridgeFactory): a command that translates its text and hands on to a Mono.Data.Sqlite command.
using System.Data;
using System.Data.Common;

namespace SqlBridge
{
    internal sealed class BridgeCommand : DbCommand
    {
        private readonly DbCommand inner;
        private BridgeConnection connection;
        private string text;

        public BridgeCommand(DbCommand inner)
        {
            this.inner = inner;
        }

        public override string CommandText
        {
            get { return text; }
            set { text = value; inner.CommandText = SqlTranslator.Translate(value); }
        }

        public override int CommandTimeout
        {
            get { return inner.CommandTimeout; }
            set { inner.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return inner.CommandType; }
            set { inner.CommandType = value; }
        }

        public override bool DesignTimeVisible
        {
            get { return inner.DesignTimeVisible; }
            set { inner.DesignTimeVisible = value; }
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return inner.UpdatedRowSource; }
            set { inner.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (BridgeConnection)value; inner.Connection = connection == null ? null : connection.Inner; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return inner.Parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return inner.Transaction; }
            set { inner.Transaction = value; }
        }

        public override void Cancel()
        {
            inner.Cancel();
        }

        protected override DbParameter CreateDbParameter()
        {
            return inner.CreateParameter();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return inner.ExecuteReader(behavior);
        }

        public override int ExecuteNonQuery()
        {
            string name;
            System.Collections.Generic.List<string> args;
            if (ProcedureRunner.TryParse(text, out name, out args)) return ProcedureRunner.Run(inner, name, args);
            return inner.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            return inner.ExecuteScalar();
        }

        public override void Prepare()
        {
            inner.Prepare();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
