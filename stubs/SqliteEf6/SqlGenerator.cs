// Stand-in for SQL Server's SQL generation: renders the EF6 command trees that this library's jobs
// produce as SQLite SQL. Each relational node is a nested sub-select; each constant is a parameter.
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;

namespace SqliteEf6
{
    internal class SqlGenerator
    {
        private readonly SqliteCommand command = new SqliteCommand();

        // In INSERT and UPDATE the target's columns are written without a table alias.
        private bool changingRows;

        public static SqliteCommand Generate(DbCommandTree tree)
        {
            var generator = new SqlGenerator();
            foreach (var parameter in tree.Parameters)
                generator.command.Parameters.AddWithValue(parameter.Key, null);
            generator.command.CommandText = generator.Statement(tree);
            return generator.command;
        }

        private string Statement(DbCommandTree tree)
        {
            switch (tree)
            {
                case DbQueryCommandTree query:
                    return Sql(query.Query);
                case DbInsertCommandTree insert:
                    changingRows = true;
                    var clauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                    // SQL Server's generator reads a generated key back with scope_identity();
                    // here the inserted row is found by SQLite's last_insert_rowid().
                    return $"INSERT INTO {Table(insert.Target)} ({string.Join(", ", clauses.Select(c => Sql(c.Property)))}) " +
                        $"VALUES ({string.Join(", ", clauses.Select(c => Sql(c.Value)))})" +
                        Returning(insert.Returning, insert.Target, "rowid = last_insert_rowid()");
                case DbUpdateCommandTree update:
                    changingRows = true;
                    var predicate = Sql(update.Predicate);
                    var sets = update.SetClauses.Cast<DbSetClause>().Select(c => Sql(c.Property) + " = " + Sql(c.Value));
                    return $"UPDATE {Table(update.Target)} SET {string.Join(", ", sets)} WHERE {predicate}" +
                        Returning(update.Returning, update.Target, predicate);
                default:
                    // Delete and function command trees throw here, whereas EF6's SQL Server
                    // provider generates SQL for them.
                    throw new NotSupportedException(tree.CommandTreeKind.ToString());
            }
        }

        private string Returning(DbExpression returning, DbExpressionBinding target, string predicate)
        {
            return returning == null ? "" : $"; SELECT {Columns(returning)} FROM {Table(target)} WHERE {predicate}";
        }

        private static string Table(DbExpressionBinding target)
        {
            return Quote(((DbScanExpression)target.Expression).Target.Name);
        }

        private string From(DbExpressionBinding input)
        {
            return $"({Sql(input.Expression)}) AS {Quote(input.VariableName)}";
        }

        private string Columns(DbExpression projection)
        {
            var row = (DbNewInstanceExpression)projection;
            var names = ((RowType)row.ResultType.EdmType).Properties;
            return string.Join(", ", row.Arguments.Select((a, i) => Sql(a) + " AS " + Quote(names[i].Name)));
        }

        private static readonly Dictionary<DbExpressionKind, string> Comparisons = new Dictionary<DbExpressionKind, string>
        {
            { DbExpressionKind.Equals, "=" }, { DbExpressionKind.NotEquals, "<>" },
            { DbExpressionKind.LessThan, "<" }, { DbExpressionKind.LessThanOrEquals, "<=" },
            { DbExpressionKind.GreaterThan, ">" }, { DbExpressionKind.GreaterThanOrEquals, ">=" }
        };

        private string Sql(DbExpression e)
        {
            switch (e)
            {
                case DbScanExpression scan:
                    return "SELECT * FROM " + Quote(scan.Target.Name);
                case DbFilterExpression filter:
                    return $"SELECT * FROM {From(filter.Input)} WHERE {Sql(filter.Predicate)}";
                case DbProjectExpression project:
                    return $"SELECT {Columns(project.Projection)} FROM {From(project.Input)}";
                case DbSortExpression sort:
                    return $"SELECT * FROM {From(sort.Input)} ORDER BY " +
                        string.Join(", ", sort.SortOrder.Select(k => Sql(k.Expression) + (k.Ascending ? "" : " DESC")));
                case DbLimitExpression limit:
                    // WithTies is ignored here, whereas SQL Server's generator emits TOP WITH TIES
                    // when it is set.
                    return $"SELECT * FROM ({Sql(limit.Argument)}) LIMIT {Sql(limit.Limit)}";
                case DbPropertyExpression property:
                    return (changingRows ? "" : Sql(property.Instance) + ".") + Quote(property.Property.Name);
                case DbVariableReferenceExpression variable:
                    return Quote(variable.VariableName);
                case DbParameterReferenceExpression parameter:
                    return "@" + parameter.ParameterName;
                case DbConstantExpression constant:
                    return "@" + command.Parameters.AddWithValue("c" + command.Parameters.Count, constant.Value).ParameterName;
                case DbNullExpression _:
                    return "NULL";
                case DbComparisonExpression comparison:
                    return $"({Sql(comparison.Left)} {Comparisons[e.ExpressionKind]} {Sql(comparison.Right)})";
                case DbAndExpression and:
                    return $"({Sql(and.Left)} AND {Sql(and.Right)})";
                case DbOrExpression or:
                    return $"({Sql(or.Left)} OR {Sql(or.Right)})";
                case DbNotExpression not:
                    return $"(NOT {Sql(not.Argument)})";
                case DbIsNullExpression isNull:
                    return $"({Sql(isNull.Argument)} IS NULL)";
                case DbIsEmptyExpression isEmpty:
                    return $"(NOT EXISTS ({Sql(isEmpty.Argument)}))";
                default:
                    // Kinds not listed, such as joins, casts, LIKE and function calls, throw here,
                    // while SQL Server's generator translates them.
                    throw new NotSupportedException(e.ExpressionKind.ToString());
            }
        }

        private static string Quote(string name)
        {
            return "\"" + name + "\"";
        }
    }
}
