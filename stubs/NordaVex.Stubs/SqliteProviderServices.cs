// Stand-in: a small EF6 provider for SQLite through Mono's own ADO.NET provider, Mono.Data.Sqlite.
// No EF6 provider for a database that runs here is served; this one turns the command trees that
// AutoCare's queries and saves produce into SQLite SQL, and nothing more.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Xml;

namespace NordaVex.Stubs
{
    public class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        protected override string GetDbProviderManifestToken(DbConnection connection) => "sqlite";

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => new Manifest();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateCommand();
            command.CommandText = new SqlWriter(command).Write(commandTree);
            // Each parameter gets only its name, with no DbType, size or value, whereas full EF6
            // providers usually also set the type and facets from each parameter's TypeUsage.
            foreach (var p in commandTree.Parameters)
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = p.Key;
                command.Parameters.Add(parameter);
            }
            return CreateCommandDefinition(command);
        }
    }

    class Manifest : DbXmlEnabledProviderManifest
    {
        public Manifest() : base(XmlReader.Create(typeof(Manifest).Assembly.GetManifestResourceStream("ProviderManifest.xml"))) { }

        public override TypeUsage GetEdmType(TypeUsage storeType) =>
            Usage(PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind));

        public override TypeUsage GetStoreType(TypeUsage edmType) =>
            Usage(GetStoreTypes().First(t => t.PrimitiveTypeKind == ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind));

        static TypeUsage Usage(PrimitiveType type) =>
            type.PrimitiveTypeKind == PrimitiveTypeKind.String ? TypeUsage.CreateStringTypeUsage(type, true, false) : TypeUsage.CreateDefaultTypeUsage(type);

        /// <summary>
        /// Returns null for every information type, so no store schema definition or mapping is
        /// available here, unlike full EF6 providers, which supply readers for these.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType) => null;

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = '~';
            return true;
        }

        public override string EscapeLikeArgument(string argument) => argument.Replace("~", "~~").Replace("%", "~%").Replace("_", "~_");
    }

    // Each relational node becomes a subquery aliased by its variable name; the rows of a join are
    // flattened into "<var>_<column>" columns, and a property path a.b.c reads column "a"."b_c".
    class SqlWriter
    {
        readonly DbCommand command;
        readonly Dictionary<string, string> alias = new Dictionary<string, string>();
        string target; // the row an insert, update or delete works on: its columns go unqualified

        public SqlWriter(DbCommand command) { this.command = command; }

        public string Write(DbCommandTree tree)
        {
            var query = tree as DbQueryCommandTree;
            if (query != null) return Rel(query.Query);
            var modification = (DbModificationCommandTree)tree;
            target = modification.Target.VariableName;
            var table = Table(modification.Target.Expression);
            var insert = tree as DbInsertCommandTree;
            if (insert != null)
            {
                var sets = insert.SetClauses.Cast<DbSetClause>().ToList();
                var sql = "INSERT INTO " + table + " (" + string.Join(", ", sets.Select(s => Expr(s.Property)))
                    + ") VALUES (" + string.Join(", ", sets.Select(s => Expr(s.Value))) + ")";
                if (insert.Returning != null)
                    sql += "; SELECT " + Columns(insert.Returning, null) + " FROM " + table + " WHERE rowid = last_insert_rowid()";
                return sql;
            }
            var update = tree as DbUpdateCommandTree;
            if (update != null)
                return "UPDATE " + table + " SET " + string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(s => Expr(s.Property) + " = " + Expr(s.Value)))
                    + " WHERE " + Expr(update.Predicate);
            return "DELETE FROM " + table + " WHERE " + Expr(((DbDeleteCommandTree)tree).Predicate);
        }

        string Rel(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    return "SELECT * FROM " + Table(e);
                case DbExpressionKind.Filter:
                    var filter = (DbFilterExpression)e;
                    return "SELECT * FROM " + From(filter.Input) + " WHERE " + Expr(filter.Predicate);
                case DbExpressionKind.Project:
                    var project = (DbProjectExpression)e;
                    var sort = project.Input.Expression as DbSortExpression;
                    if (sort == null) return "SELECT " + Columns(project.Projection, null) + " FROM " + From(project.Input);
                    // one SELECT with ORDER BY, so that the order reaches the reader
                    alias[sort.Input.VariableName] = project.Input.VariableName;
                    return "SELECT " + Columns(project.Projection, null) + " FROM (" + Rel(sort.Input.Expression) + ") AS "
                        + Quote(project.Input.VariableName) + OrderBy(sort);
                case DbExpressionKind.Sort:
                    var sorted = (DbSortExpression)e;
                    return "SELECT * FROM " + From(sorted.Input) + OrderBy(sorted);
                case DbExpressionKind.Limit:
                    var limit = (DbLimitExpression)e;
                    return "SELECT * FROM (" + Rel(limit.Argument) + ") LIMIT " + Expr(limit.Limit);
                case DbExpressionKind.InnerJoin:
                case DbExpressionKind.LeftOuterJoin:
                    var join = (DbJoinExpression)e;
                    var columns = new[] { join.Left, join.Right }.SelectMany(b => Names(b.Expression.ResultType, "")
                        .Select(c => Quote(b.VariableName) + "." + Quote(c) + " AS " + Quote(b.VariableName + "_" + c)));
                    return "SELECT " + string.Join(", ", columns) + " FROM " + From(join.Left)
                        + (e.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN " : " LEFT OUTER JOIN ") + From(join.Right) + " ON " + Expr(join.JoinCondition);
            }
            // Only scans, filters, projections, sorts, limits and inner or left outer joins
            // translate here; any other relational node, such as grouping, distinct or cross
            // apply, throws, where a full EF6 provider writes SQL for it.
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }

        string From(DbExpressionBinding binding) => "(" + Rel(binding.Expression) + ") AS " + Quote(binding.VariableName);

        string OrderBy(DbSortExpression sort) =>
            " ORDER BY " + string.Join(", ", sort.SortOrder.Select(k => Expr(k.Expression) + (k.Ascending ? "" : " DESC")));

        static string Table(DbExpression scan)
        {
            var set = ((DbScanExpression)scan).Target;
            return Quote(set.Table ?? set.Name);
        }

        static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        // the primitive columns of a row, entity or collection type, nested rows flattened
        static IEnumerable<string> Names(TypeUsage type, string prefix)
        {
            var collection = type.EdmType as CollectionType;
            var edm = collection != null ? collection.TypeUsage.EdmType : type.EdmType;
            foreach (var p in ((StructuralType)edm).Members.OfType<EdmProperty>())
            {
                if (p.TypeUsage.EdmType is PrimitiveType) yield return prefix + p.Name;
                else foreach (var n in Names(p.TypeUsage, prefix + p.Name + "_")) yield return n;
            }
        }

        string Columns(DbExpression e, string name)
        {
            var row = e as DbNewInstanceExpression;
            if (row != null)
                return string.Join(", ", ((StructuralType)row.ResultType.EdmType).Members.Zip(row.Arguments,
                    (m, a) => Columns(a, name == null ? m.Name : name + "_" + m.Name)));
            if (e.ResultType.EdmType is PrimitiveType) return Expr(e) + " AS " + Quote(name);
            return string.Join(", ", Names(e.ResultType, "").Select(n => Column(e, n) + " AS " + Quote(name == null ? n : name + "_" + n)));
        }

        string Column(DbExpression e, string rest)
        {
            var names = new List<string>();
            for (var p = e as DbPropertyExpression; p != null; p = e as DbPropertyExpression)
            {
                names.Insert(0, p.Property.Name);
                e = p.Instance;
            }
            if (rest != null) names.Add(rest);
            var column = Quote(string.Join("_", names));
            var variable = ((DbVariableReferenceExpression)e).VariableName;
            if (variable == target) return column;
            string renamed;
            return Quote(alias.TryGetValue(variable, out renamed) ? renamed : variable) + "." + column;
        }

        string Expr(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Property: return Column(e, null);
                case DbExpressionKind.Null: return "NULL";
                case DbExpressionKind.ParameterReference: return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Constant:
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = "c" + command.Parameters.Count;
                    parameter.Value = ((DbConstantExpression)e).Value;
                    command.Parameters.Add(parameter);
                    return "@" + parameter.ParameterName;
                case DbExpressionKind.Equals: return Binary(e, " = ");
                case DbExpressionKind.NotEquals: return Binary(e, " <> ");
                case DbExpressionKind.LessThan: return Binary(e, " < ");
                case DbExpressionKind.GreaterThan: return Binary(e, " > ");
                case DbExpressionKind.And: return Binary(e, " AND ");
                case DbExpressionKind.Or: return Binary(e, " OR ");
                case DbExpressionKind.Not: return "(NOT " + Expr(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.IsNull: return "(" + Expr(((DbIsNullExpression)e).Argument) + " IS NULL)";
                // A cast drops its target type and yields the bare operand, whereas full EF6
                // providers emit a SQL CAST to the store type.
                case DbExpressionKind.Cast: return Expr(((DbCastExpression)e).Argument);
                case DbExpressionKind.Like:
                    var like = (DbLikeExpression)e;
                    return "(" + Expr(like.Argument) + " LIKE " + Expr(like.Pattern)
                        + (like.Escape is DbNullExpression ? "" : " ESCAPE " + Expr(like.Escape)) + ")";
                case DbExpressionKind.Case:
                    var c = (DbCaseExpression)e;
                    return "CASE" + string.Concat(c.When.Zip(c.Then, (w, t) => " WHEN " + Expr(w) + " THEN " + Expr(t))) + " ELSE " + Expr(c.Else) + " END";
            }
            // Scalar nodes outside this list, such as arithmetic, function calls, IN or
            // greater-or-equal comparisons, throw here instead of being translated as a full EF6
            // provider would.
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }

        string Binary(DbExpression e, string op)
        {
            var b = (DbBinaryExpression)e;
            return "(" + Expr(b.Left) + op + Expr(b.Right) + ")";
        }
    }
}
