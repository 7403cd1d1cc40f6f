// Stand-in for an Entity Framework 4 provider for PostgreSQL: turns EF4 command trees into PostgreSQL SQL, every value a parameter.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common.CommandTrees;
using System.Data.Metadata.Edm;
using System.Linq;

namespace Npgsql.EF4
{
    sealed class SqlGenerator
    {
        /// <summary>One SELECT being built; Row says how the input variable's members read (an alias, or a join's inputs).</summary>
        sealed class Select
        {
            internal string From, Columns, Where, OrderBy, Limit, Offset;
            internal bool Distinct;
            internal object Row;

            internal bool Open { get { return Columns == null && Where == null && OrderBy == null && Limit == null && Offset == null && !Distinct; } }

            public override string ToString()
            {
                return "SELECT " + (Distinct ? "DISTINCT " : "") + (Columns ?? "*") + " FROM " + From + (Where == null ? "" : " WHERE " + Where)
                    + (OrderBy == null ? "" : " ORDER BY " + OrderBy) + (Limit == null ? "" : " LIMIT " + Limit) + (Offset == null ? "" : " OFFSET " + Offset);
            }
        }

        /// <summary>A table or subquery alias; null for the unqualified target of an insert, update or delete.</summary>
        sealed class Alias
        {
            internal string Name;
        }

        readonly NpgsqlCommand command = new NpgsqlCommand();
        readonly Dictionary<string, object> variables = new Dictionary<string, object>();
        int aliases;

        internal static NpgsqlCommand Generate(DbCommandTree tree)
        {
            var generator = new SqlGenerator();
            foreach (var parameter in tree.Parameters)
                generator.command.Parameters.Add(new NpgsqlParameter(parameter.Key, DbTypeOf(parameter.Value)));
            generator.command.CommandText = generator.Statement(tree);
            return generator.command;
        }

        string Statement(DbCommandTree tree)
        {
            switch (tree)
            {
                case DbQueryCommandTree query:
                    return Relation(query.Query).ToString();
                case DbInsertCommandTree insert:
                    Target(insert.Target);
                    return "INSERT INTO " + Table(insert.Target) + (insert.SetClauses.Count == 0 ? " DEFAULT VALUES" :
                        " (" + string.Join(", ", insert.SetClauses.Cast<DbSetClause>().Select(c => Column(c.Property))) + ") VALUES ("
                        + string.Join(", ", insert.SetClauses.Cast<DbSetClause>().Select(c => Scalar(c.Value))) + ")") + Returning(insert.Returning);
                case DbUpdateCommandTree update:
                    Target(update.Target);
                    string key = "\"" + ((EntitySet)((DbScanExpression)update.Target.Expression).Target).ElementType.KeyMembers[0].Name + "\"";
                    var sets = update.SetClauses.Count == 0 ? new[] { key + " = " + key } : update.SetClauses.Cast<DbSetClause>().Select(c => Column(c.Property) + " = " + Scalar(c.Value));
                    return "UPDATE " + Table(update.Target) + " SET " + string.Join(", ", sets) + " WHERE " + Scalar(update.Predicate) + Returning(update.Returning);
                case DbDeleteCommandTree delete:
                    Target(delete.Target);
                    return "DELETE FROM " + Table(delete.Target) + " WHERE " + Scalar(delete.Predicate);
            }
            // Function command trees, used for stored procedure imports, fall through to this
            // throw here, while the Npgsql provider generates calls for them.
            throw new NotSupportedException("Command tree not supported: " + tree.GetType().Name);
        }

        void Target(DbExpressionBinding target) { variables[target.VariableName] = new Alias(); }

        string Returning(DbExpression returning)
        {
            return returning == null ? "" : " RETURNING " + Columns(returning);
        }

        static string Table(DbExpressionBinding target) { return Table(((DbScanExpression)target.Expression).Target); }

        static string Table(EntitySetBase set)
        {
            MetadataProperty schema, table;
            string name = set.MetadataProperties.TryGetValue("Table", false, out table) && table.Value != null ? (string)table.Value : set.Name;
            return (set.MetadataProperties.TryGetValue("Schema", false, out schema) && schema.Value != null ? "\"" + schema.Value + "\"." : "") + "\"" + name + "\"";
        }

        static string Column(DbExpression property) { return "\"" + ((DbPropertyExpression)property).Property.Name + "\""; }

        string Parameter(object value)
        {
            string name = "p" + command.Parameters.Count;
            command.Parameters.Add(new NpgsqlParameter(name, value));
            return "@" + name;
        }

        static DbType DbTypeOf(TypeUsage type)
        {
            switch (((PrimitiveType)type.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Int16: return DbType.Int16;
                case PrimitiveTypeKind.Int32: return DbType.Int32;
                case PrimitiveTypeKind.Int64: return DbType.Int64;
                case PrimitiveTypeKind.Boolean: return DbType.Boolean;
                case PrimitiveTypeKind.DateTime: return DbType.DateTime;
                case PrimitiveTypeKind.Decimal: return DbType.Decimal;
            }
            // Any kind not listed, such as Guid, Double, Single, Byte or Binary, is sent as
            // DbType.String. The Npgsql provider gives each of these its own parameter type.
            return DbType.String;
        }

        string NewAlias() { return "t" + aliases++; }

        Select Wrap(Select inner)
        {
            var alias = NewAlias();
            return new Select { From = "(" + inner + ") AS " + alias, Row = new Alias { Name = alias } };
        }

        /// <summary>Translates a binding's input and names its variable; a finished SELECT becomes a subquery first.</summary>
        Select Bind(DbExpressionBinding binding, Func<Select, bool> mustWrap)
        {
            var select = Relation(binding.Expression);
            if (mustWrap(select))
                select = Wrap(select);
            variables[binding.VariableName] = select.Row;
            return select;
        }

        /// <summary>A join's input: a bare table or join stays in the FROM clause, anything else is a subquery.</summary>
        Select JoinInput(DbExpressionBinding binding)
        {
            var select = Bind(binding, s => !s.Open);
            if (select.From.Contains(" JOIN "))
                select.From = "(" + select.From + ")";
            return select;
        }

        Select Relation(DbExpression e)
        {
            switch (e)
            {
                case DbScanExpression scan:
                    var alias = NewAlias();
                    return new Select { From = Table(scan.Target) + " AS " + alias, Row = new Alias { Name = alias } };
                case DbFilterExpression filter:
                    var filtered = Bind(filter.Input, s => s.Columns != null || s.OrderBy != null || s.Limit != null || s.Offset != null || s.Distinct);
                    string condition = Scalar(filter.Predicate);
                    filtered.Where = filtered.Where == null ? condition : "(" + filtered.Where + ") AND (" + condition + ")";
                    return filtered;
                case DbProjectExpression project:
                    var projected = Bind(project.Input, s => s.Columns != null || s.Distinct);
                    projected.Columns = Columns(project.Projection);
                    return projected;
                case DbSortExpression sort:
                    var sorted = Bind(sort.Input, s => s.Columns != null || s.Limit != null || s.Offset != null || s.Distinct);
                    sorted.OrderBy = OrderBy(sort.SortOrder);
                    return sorted;
                case DbSkipExpression skip:
                    var skipped = Bind(skip.Input, s => s.Columns != null || s.Limit != null || s.Offset != null || s.Distinct);
                    skipped.OrderBy = OrderBy(skip.SortOrder);
                    skipped.Offset = Scalar(skip.Count);
                    return skipped;
                case DbLimitExpression limit:
                    var limited = Relation(limit.Argument);
                    if (limited.Limit != null || limited.Distinct)
                        limited = Wrap(limited);
                    limited.Limit = Scalar(limit.Limit);
                    return limited;
                case DbDistinctExpression distinct:
                    var unique = Relation(distinct.Argument);
                    if (unique.Limit != null || unique.Offset != null)
                        unique = Wrap(unique);
                    unique.Distinct = true;
                    return unique;
                case DbJoinExpression join:
                    var left = JoinInput(join.Left);
                    var right = JoinInput(join.Right);
                    string kind = join.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN " : join.ExpressionKind == DbExpressionKind.LeftOuterJoin ? " LEFT OUTER JOIN " : " FULL OUTER JOIN ";
                    return new Select
                    {
                        From = left.From + kind + right.From + " ON " + Scalar(join.JoinCondition),
                        Row = new Dictionary<string, object> { { join.Left.VariableName, left.Row }, { join.Right.VariableName, right.Row } }
                    };
                case DbCrossJoinExpression cross:
                    var inputs = cross.Inputs.Select(JoinInput).ToList();
                    return new Select
                    {
                        From = string.Join(" CROSS JOIN ", inputs.Select(i => i.From)),
                        Row = cross.Inputs.Zip(inputs, (b, i) => new { b.VariableName, i.Row }).ToDictionary(x => x.VariableName, x => x.Row)
                    };
                case DbApplyExpression apply:
                    var outer = JoinInput(apply.Input);
                    var applied = Bind(apply.Apply, s => true);
                    return new Select
                    {
                        From = outer.From + (apply.ExpressionKind == DbExpressionKind.OuterApply ? " LEFT JOIN LATERAL " : " INNER JOIN LATERAL ") + applied.From + " ON TRUE",
                        Row = new Dictionary<string, object> { { apply.Input.VariableName, outer.Row }, { apply.Apply.VariableName, applied.Row } }
                    };
                case DbUnionAllExpression union:
                    var unionAlias = NewAlias();
                    return new Select { From = "((" + Relation(union.Left) + ") UNION ALL (" + Relation(union.Right) + ")) AS " + unionAlias, Row = new Alias { Name = unionAlias } };
            }
            // Group by, intersect, except, element, outer-apply-free quantifiers and other query
            // kinds not matched above throw here. The Npgsql provider translates them into SQL.
            throw new NotSupportedException("Query expression not supported: " + e.ExpressionKind);
        }

        string OrderBy(IEnumerable<DbSortClause> keys)
        {
            return string.Join(", ", keys.Select(k => Scalar(k.Expression) + (k.Ascending ? " ASC" : " DESC")));
        }

        string Columns(DbExpression projection)
        {
            var row = (DbNewInstanceExpression)projection;
            var members = ((RowType)row.ResultType.EdmType).Properties;
            return string.Join(", ", row.Arguments.Select((a, i) => Scalar(a) + " AS \"" + members[i].Name + "\""));
        }

        /// <summary>What a variable or member names: an alias, a join's inputs, or a column.</summary>
        object Resolve(DbExpression e)
        {
            if (e is DbVariableReferenceExpression variable)
                return variables[variable.VariableName];
            var property = (DbPropertyExpression)e;
            var owner = Resolve(property.Instance);
            if (owner is Dictionary<string, object> inputs)
                return inputs[property.Property.Name];
            var alias = (Alias)owner;
            return (alias.Name == null ? "" : alias.Name + ".") + "\"" + property.Property.Name + "\"";
        }

        static readonly Dictionary<DbExpressionKind, string> Operators = new Dictionary<DbExpressionKind, string>
        {
            { DbExpressionKind.Equals, " = " }, { DbExpressionKind.NotEquals, " <> " }, { DbExpressionKind.LessThan, " < " }, { DbExpressionKind.LessThanOrEquals, " <= " },
            { DbExpressionKind.GreaterThan, " > " }, { DbExpressionKind.GreaterThanOrEquals, " >= " }, { DbExpressionKind.And, " AND " }, { DbExpressionKind.Or, " OR " },
            { DbExpressionKind.Plus, " + " }, { DbExpressionKind.Minus, " - " }, { DbExpressionKind.Multiply, " * " }, { DbExpressionKind.Divide, " / " }, { DbExpressionKind.Modulo, " % " },
        };

        string Scalar(DbExpression e)
        {
            switch (e)
            {
                case DbPropertyExpression _:
                case DbVariableReferenceExpression _:
                    return (string)Resolve(e);
                case DbConstantExpression constant:
                    return Parameter(constant.Value);
                case DbNullExpression _:
                    return "CAST(NULL AS " + NpgsqlManifest.StoreTypeName(e.ResultType) + ")";
                case DbParameterReferenceExpression parameter:
                    return "@" + parameter.ParameterName;
                case DbBinaryExpression binary when Operators.ContainsKey(e.ExpressionKind):
                    return "(" + Scalar(binary.Left) + Operators[e.ExpressionKind] + Scalar(binary.Right) + ")";
                case DbArithmeticExpression arithmetic:
                    return arithmetic.Arguments.Count == 1 ? "(-" + Scalar(arithmetic.Arguments[0]) + ")"
                        : "(" + Scalar(arithmetic.Arguments[0]) + Operators[e.ExpressionKind] + Scalar(arithmetic.Arguments[1]) + ")";
                case DbNotExpression not:
                    return "(NOT " + Scalar(not.Argument) + ")";
                case DbIsNullExpression isNull:
                    return "(" + Scalar(isNull.Argument) + " IS NULL)";
                case DbLikeExpression like:
                    return "(" + Scalar(like.Argument) + " LIKE " + Scalar(like.Pattern) + (like.Escape is DbNullExpression ? "" : " ESCAPE " + Scalar(like.Escape)) + ")";
                case DbCaseExpression choice:
                    return "CASE" + string.Concat(choice.When.Select((w, i) => " WHEN " + Scalar(w) + " THEN " + Scalar(choice.Then[i]))) + " ELSE " + Scalar(choice.Else) + " END";
                case DbCastExpression cast:
                    return "CAST(" + Scalar(cast.Argument) + " AS " + NpgsqlManifest.StoreTypeName(cast.ResultType) + ")";
                case DbFunctionExpression function:
                    var args = function.Arguments.Select(Scalar).ToList();
                    switch (function.Function.Name)
                    {
                        case "Contains": return "(strpos(" + args[0] + ", " + args[1] + ") > 0)";
                        case "StartsWith": return "(strpos(" + args[0] + ", " + args[1] + ") = 1)";
                        case "EndsWith": return "(right(" + args[0] + ", char_length(" + args[1] + ")) = " + args[1] + ")";
                        case "IndexOf": return "strpos(" + args[1] + ", " + args[0] + ")";
                        case "Length": return "char_length(" + args[0] + ")";
                        case "ToLower": return "lower(" + args[0] + ")";
                        case "ToUpper": return "upper(" + args[0] + ")";
                        case "Trim": return "btrim(" + args[0] + ")";
                    }
                    // Any canonical function other than the eight above is written out under its
                    // EDM name with its arguments unchanged. The Npgsql provider maps many more
                    // functions to PostgreSQL forms, such as date parts, Substring and Round.
                    return function.Function.Name + "(" + string.Join(", ", args) + ")";
            }
            throw new NotSupportedException("Expression not supported: " + e.ExpressionKind);
        }
    }
}
