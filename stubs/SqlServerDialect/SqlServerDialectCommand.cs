// Stand-in for System.Data.SqlClient.SqlCommand (SQL Server) in part 008: a DbCommand over
// MySqlConnector that turns what the services send into MariaDB before it runs:
//  - `exec pr_x @a, @b` text becomes `CALL pr_x(@a, @b, NULL…)`, padded to the procedure's arity;
//  - `dbo.` / `[dbo].` prefixes go, `[name]` becomes `name`; a `dbo.f(…)` call given fewer
//    arguments than the function declares gets NULL for the rest (the products pass 1–2, 2–4, 13–14);
//  - a CommandType.StoredProcedure call binds its parameters by name, as SQL Server does: each
//    declared parameter (`p_x` in the scripts answers to `x`) gets the given value or NULL, output
//    ones are filled back, parameters the procedure does not declare are left out.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerDialect
{
    /// <summary>
    /// Runs SQL Server-style commands through a MySqlConnector command. Before each execute,
    /// Translate rewrites CommandText: it strips dbo prefixes and brackets, pads calls that are
    /// short of the routine's declared parameters with NULL, and rebinds stored-procedure
    /// parameters by name. Each routine's parameter list is read from information_schema and cached
    /// statically under its kind, database and name, so the connection must be set first.
    /// </summary>
    public class SqlServerDialectCommand : DbCommand
    {
        private static readonly ConcurrentDictionary<string, List<KeyValuePair<string, ParameterDirection>>> Routines =
            new ConcurrentDictionary<string, List<KeyValuePair<string, ParameterDirection>>>();
        private static readonly Regex DboCall = new Regex(@"(?:\[dbo\]|\bdbo)\s*\.\s*(\w+)\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex DboPrefix = new Regex(@"\[dbo\]\s*\.|\bdbo\s*\.", RegexOptions.IgnoreCase);
        private static readonly Regex Bracketed = new Regex(@"\[([A-Za-z_][\w]*)\]");
        private static readonly Regex Exec = new Regex(@"^\s*exec(?:ute)?\s+([\w`]+)\s*(.*?)\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private readonly MySqlCommand inner = new MySqlCommand();
        private SqlServerDialectConnection connection;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get => inner.CommandTimeout; set => inner.CommandTimeout = value; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get => inner.UpdatedRowSource; set => inner.UpdatedRowSource = value; }
        protected override DbParameterCollection DbParameterCollection => inner.Parameters;

        protected override DbConnection DbConnection
        {
            get => connection;
            set
            {
                connection = (SqlServerDialectConnection)value;
                inner.Connection = connection?.Inner;
            }
        }

        protected override DbTransaction DbTransaction
        {
            get => inner.Transaction;
            set => inner.Transaction = (MySqlTransaction)value;
        }

        protected override DbParameter CreateDbParameter() => inner.CreateParameter();
        public override void Cancel() => inner.Cancel();
        /// <summary>
        /// Does nothing, unlike SqlCommand.Prepare, which creates a prepared version of the command
        /// on the server.
        /// </summary>
        public override void Prepare() { }

        public override int ExecuteNonQuery()
        {
            Translate();
            return inner.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            Translate();
            return inner.ExecuteScalar();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            Translate();
            return inner.ExecuteReader(behavior);
        }

        private void Translate()
        {
            var text = CommandText ?? "";
            if (CommandType != CommandType.StoredProcedure)
                text = PadFunctionCalls(text);
            text = Bracketed.Replace(DboPrefix.Replace(text, ""), "$1");
            if (CommandType == CommandType.StoredProcedure)
            {
                inner.CommandType = CommandType.StoredProcedure;
                inner.CommandText = text.Trim();
                BindByName(Declared(inner.CommandText, "PROCEDURE"));
                return;
            }
            var exec = Exec.Match(text);
            if (exec.Success)
            {
                var name = exec.Groups[1].Value;
                var args = exec.Groups[2].Value.Split(',').Select(a => a.Trim()).Where(a => a.Length > 0).ToList();
                var declared = Declared(name, "PROCEDURE");
                // Missing trailing arguments become NULL here, where SQL Server rejects a call to
                // a procedure parameter that has no default. For example, exec pr_x @a against
                // three declared parameters becomes CALL pr_x(@a, NULL, NULL).
                while (args.Count < declared.Count)
                    args.Add("NULL");
                text = "CALL " + name + "(" + string.Join(", ", args) + ")";
            }
            inner.CommandType = CommandType.Text;
            inner.CommandText = text;
        }

        private string PadFunctionCalls(string text)
        {
            // SQL Server rejects a function call with too few arguments, but here the missing ones
            // are inserted as NULL before the closing parenthesis. dbo.f(1) on a three-parameter
            // function counts one argument and becomes f(1, NULL, NULL), and dbo.f() with two
            // parameters becomes f(NULL, NULL).
            foreach (var call in DboCall.Matches(text).Cast<Match>().Reverse())
            {
                int depth = 0, args = 0, i = call.Index + call.Length;
                bool quoted = false, any = false;
                for (; i < text.Length; i++)
                {
                    var c = text[i];
                    if (c == '\'') quoted = !quoted;
                    if (quoted) { any = true; continue; }
                    if (c == '(') depth++;
                    else if (c == ')' && depth-- == 0) break;
                    else if (c == ',' && depth == 0) args++;
                    if (!char.IsWhiteSpace(c)) any = true;
                }
                if (any) args++;
                var missing = Declared(call.Groups[1].Value, "FUNCTION").Count - args;
                if (missing > 0 && i < text.Length)
                    text = text.Insert(i, string.Concat(Enumerable.Repeat(any ? ", NULL" : "NULL, ", missing)).TrimEnd(',', ' '));
            }
            return text;
        }

        private void BindByName(List<KeyValuePair<string, ParameterDirection>> declared)
        {
            var given = inner.Parameters.Cast<MySqlParameter>().ToList();
            inner.Parameters.Clear();
            // A declared parameter that is not given gets NULL, and a given one the procedure does
            // not declare is dropped. SQL Server reports both cases as errors instead.
            foreach (var param in declared)
            {
                var match = given.FirstOrDefault(g => Same(g.ParameterName, param.Key));
                if (match == null)
                    match = new MySqlParameter { Value = DBNull.Value };
                match.ParameterName = param.Key;
                match.Direction = param.Value;
                inner.Parameters.Add(match);
            }
        }

        private static bool Same(string given, string declared)
        {
            given = given.TrimStart('@', '?');
            return string.Equals(given, declared, StringComparison.OrdinalIgnoreCase)
                || (declared.StartsWith("p_", StringComparison.OrdinalIgnoreCase)
                    && string.Equals(given, declared.Substring(2), StringComparison.OrdinalIgnoreCase));
        }

        // The routine's parameters in declared order, read once per database, kind and name.
        private List<KeyValuePair<string, ParameterDirection>> Declared(string name, string kind)
        {
            var conn = connection.Inner;
            if (conn.State != ConnectionState.Open)
                conn.Open();
            return Routines.GetOrAdd(kind + ":" + conn.Database + "." + name.Trim('`').ToLowerInvariant(), _ =>
            {
                var list = new List<KeyValuePair<string, ParameterDirection>>();
                using (var cmd = new MySqlCommand(
                    "SELECT PARAMETER_NAME, PARAMETER_MODE FROM information_schema.PARAMETERS " +
                    "WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @name AND ROUTINE_TYPE = @kind " +
                    "AND ORDINAL_POSITION > 0 ORDER BY ORDINAL_POSITION", conn, inner.Transaction))
                {
                    cmd.Parameters.AddWithValue("@name", name.Trim('`'));
                    cmd.Parameters.AddWithValue("@kind", kind);
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read())
                            list.Add(new KeyValuePair<string, ParameterDirection>(reader.GetString(0),
                                reader.GetString(1) == "OUT" ? ParameterDirection.Output
                                : reader.GetString(1) == "INOUT" ? ParameterDirection.InputOutput
                                : ParameterDirection.Input));
                }
                return list;
            });
        }
    }
}
