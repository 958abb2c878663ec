// Stand-in for the Couchbase.Lite package (not served here): the query builder and value indexes.
// A query is evaluated by reading every stored document of its database and applying the where
// clause, the ordering and the selected columns to it.
using System.Collections;
using System.Globalization;

namespace Couchbase.Lite.Query
{
    public interface IDataSourceAs
    {
    }

    public static class DataSource
    {
        public static IDataSourceAs Database(Lite.Database database) => new DatabaseSource(database);
    }

    public interface IExpression
    {
        IExpression EqualTo(IExpression expression);

        IExpression And(IExpression expression);
    }

    public interface IPropertyExpression : IExpression
    {
        /// <summary>
        /// Reads the property inside the object named by alias, e.g. Property("X").From("Entity") reads Entity.X.
        /// </summary>
        IExpression From(string alias);
    }

    public interface IVariableExpression : IExpression
    {
    }

    public static class Expression
    {
        /// <summary>
        /// A document property by dotted path; selected, its column is named after the last step.
        /// </summary>
        public static IPropertyExpression Property(string path) => new Expr(path.Split('.').Last(), scope => Values.At(scope.Document, path), path);

        public static IExpression String(string value) => new Expr(null, _ => value);
    }

    public static class Meta
    {
        /// <summary>
        /// The document id; selected, its column is named "id".
        /// </summary>
        public static IExpression ID { get; } = new Expr("id", scope => scope.Id);
    }

    public static class ArrayExpression
    {
        /// <summary>
        /// A variable bound by Any; "Name.Path" reads a path inside the bound element.
        /// </summary>
        public static IVariableExpression Variable(string name) => new Expr(name, scope =>
        {
            var parts = name.Split('.', 2);
            scope.Variables.TryGetValue(parts[0], out var value);
            return parts.Length == 1 ? value : Values.At(value, parts[1]);
        });

        public static ArrayIn Any(IVariableExpression variable) => new ArrayIn(((Expr)variable).Name);
    }

    public sealed class ArrayIn
    {
        private readonly string variable;

        internal ArrayIn(string variable)
        {
            this.variable = variable;
        }

        public ArraySatisfies In(IExpression array) => new ArraySatisfies(this.variable, (Expr)array);
    }

    public sealed class ArraySatisfies
    {
        private readonly string variable;
        private readonly Expr array;

        internal ArraySatisfies(string variable, Expr array)
        {
            this.variable = variable;
            this.array = array;
        }

        /// <summary>
        /// True when some element of the array, bound to the variable, meets the condition.
        /// </summary>
        public IExpression Satisfies(IExpression condition) => new Expr(null, scope =>
            this.array.Evaluate(scope) is List<object> items
            && items.Any(item => ((Expr)condition).Evaluate(scope.With(this.variable, item)) is true));
    }

    public interface ISelectResult
    {
    }

    public static class SelectResult
    {
        /// <summary>
        /// The whole document, as a column named after the database.
        /// </summary>
        public static ISelectResult All() => new Column(null);

        public static ISelectResult Expression(IExpression expression) => new Column((Expr)expression);
    }

    public interface IOrdering
    {
    }

    public interface ISortOrder : IOrdering
    {
        IOrdering Descending();
    }

    public static class Ordering
    {
        public static ISortOrder Property(string path) => new SortOrder((Expr)Expression.Property(path));
    }

    public interface IQuery : IDisposable
    {
        IResultSet Execute();
    }

    public interface ISelect
    {
        IFrom From(IDataSourceAs dataSource);
    }

    public interface IFrom : IQuery
    {
        IWhere Where(IExpression expression);
    }

    public interface IWhere : IQuery
    {
        IOrderBy OrderBy(params IOrdering[] orderings);
    }

    public interface IOrderBy : IQuery
    {
    }

    public static class QueryBuilder
    {
        public static ISelect Select(params ISelectResult[] results) => new Query(results.Cast<Column>().ToList());
    }

    public interface IResultSet : IEnumerable<Result>
    {
        List<Result> AllResults();
    }

    /// <summary>
    /// One row: the selected columns in order, each under its name.
    /// </summary>
    public sealed class Result
    {
        private readonly List<KeyValuePair<string, object>> columns;

        internal Result(List<KeyValuePair<string, object>> columns)
        {
            this.columns = columns;
        }

        public Fragment this[string key] => new Fragment(this.Value(key));

        public DictionaryObject GetDictionary(int index) => Values.Wrap(this.columns[index].Value) as DictionaryObject;

        public ArrayObject GetArray(int index) => Values.Wrap(this.columns[index].Value) as ArrayObject;

        public ArrayObject GetArray(string key) => Values.Wrap(this.Value(key)) as ArrayObject;

        public string GetString(string key) => this.Value(key) as string;

        /// <summary>
        /// Parses the ISO date string stored under key; default when there is none.
        /// </summary>
        public DateTimeOffset GetDate(string key) =>
            this.Value(key) is string text ? DateTimeOffset.Parse(text, CultureInfo.InvariantCulture) : default;

        private object Value(string key) => this.columns.FirstOrDefault(column => column.Key == key).Value;
    }

    public sealed class Fragment
    {
        private readonly object value;

        internal Fragment(object value)
        {
            this.value = value;
        }

        public string String => this.value as string;
    }

    public interface IIndex
    {
    }

    public interface IValueIndex : IIndex
    {
    }

    public interface IValueIndexItem
    {
    }

    public static class IndexBuilder
    {
        /// <summary>
        /// This stub only records the items, and Execute never consults an index. In Couchbase
        /// Lite, a value index created on the database lets queries on those properties avoid a
        /// full scan.
        /// </summary>
        public static IValueIndex ValueIndex(params IValueIndexItem[] items) => new ValueIndexDefinition(items);

        private sealed record ValueIndexDefinition(IValueIndexItem[] Items) : IValueIndex;
    }

    public static class ValueIndexItem
    {
        public static IValueIndexItem Property(string path) => new PropertyItem(path);

        private sealed record PropertyItem(string Path) : IValueIndexItem;
    }

    internal sealed class DatabaseSource : IDataSourceAs
    {
        internal DatabaseSource(Lite.Database database)
        {
            this.Database = database;
        }

        internal Lite.Database Database { get; }
    }

    /// <summary>
    /// What an expression is evaluated against: one document and the array variables bound so far.
    /// </summary>
    internal sealed class Scope
    {
        internal Scope(string id, Dictionary<string, object> document, Dictionary<string, object> variables)
        {
            this.Id = id;
            this.Document = document;
            this.Variables = variables;
        }

        internal string Id { get; }

        internal Dictionary<string, object> Document { get; }

        internal Dictionary<string, object> Variables { get; }

        internal Scope With(string name, object value) =>
            new Scope(this.Id, this.Document, new Dictionary<string, object>(this.Variables) { [name] = value });
    }

    internal sealed class Expr : IPropertyExpression, IVariableExpression
    {
        private readonly Func<Scope, object> evaluate;
        private readonly string path;

        internal Expr(string name, Func<Scope, object> evaluate, string path = null)
        {
            this.Name = name;
            this.evaluate = evaluate;
            this.path = path;
        }

        internal string Name { get; }

        internal object Evaluate(Scope scope) => this.evaluate(scope);

        public IExpression EqualTo(IExpression expression) => new Expr(null, scope =>
        {
            var left = this.Evaluate(scope);
            var right = ((Expr)expression).Evaluate(scope);
            return left != null && right != null && Values.Compare(left, right) == 0;
        });

        public IExpression And(IExpression expression) =>
            new Expr(null, scope => this.Evaluate(scope) is true && ((Expr)expression).Evaluate(scope) is true);

        public IExpression From(string alias) => Expression.Property(alias + "." + this.path);
    }

    internal sealed class Column : ISelectResult
    {
        internal Column(Expr expression)
        {
            this.Expression = expression;
        }

        internal Expr Expression { get; }
    }

    internal sealed class SortOrder : ISortOrder
    {
        internal SortOrder(Expr expression)
        {
            this.Expression = expression;
        }

        internal Expr Expression { get; }

        internal int Sign { get; private set; } = 1;

        public IOrdering Descending()
        {
            this.Sign = -1;
            return this;
        }
    }

    internal sealed class Query : ISelect, IFrom, IWhere, IOrderBy
    {
        private readonly List<Column> columns;
        private DatabaseSource source;
        private Expr where;
        private List<SortOrder> orderings = new List<SortOrder>();

        internal Query(List<Column> columns)
        {
            this.columns = columns;
        }

        public IFrom From(IDataSourceAs dataSource)
        {
            this.source = (DatabaseSource)dataSource;
            return this;
        }

        public IWhere Where(IExpression expression)
        {
            this.where = (Expr)expression;
            return this;
        }

        public IOrderBy OrderBy(params IOrdering[] orderings)
        {
            this.orderings = orderings.Cast<SortOrder>().ToList();
            return this;
        }

        public IResultSet Execute()
        {
            var variables = new Dictionary<string, object>();
            var rows = this.source.Database.All()
                .Select(doc => new Scope(doc.Id, doc.Properties, variables))
                .Where(scope => this.where == null || this.where.Evaluate(scope) is true)
                .ToList();
            rows.Sort((a, b) => this.orderings
                .Select(order => order.Sign * Values.Compare(order.Expression.Evaluate(a), order.Expression.Evaluate(b)))
                .FirstOrDefault(result => result != 0));
            return new ResultSet(rows.Select(scope => new Result(this.columns.Select(column => column.Expression == null
                ? new KeyValuePair<string, object>(this.source.Database.Name, scope.Document)
                : new KeyValuePair<string, object>(column.Expression.Name, column.Expression.Evaluate(scope))).ToList())).ToList());
        }

        /// <summary>
        /// Does nothing in this stub, whereas disposing a Couchbase Lite query releases its native
        /// query object.
        /// </summary>
        public void Dispose()
        {
        }
    }

    internal sealed class ResultSet : IResultSet
    {
        private readonly List<Result> rows;

        internal ResultSet(List<Result> rows)
        {
            this.rows = rows;
        }

        public List<Result> AllResults() => this.rows;

        public IEnumerator<Result> GetEnumerator() => this.rows.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }
}
