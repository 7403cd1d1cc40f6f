// Stand-in for WCF RIA Services (client): the HTTP domain client, its contract types and WebContextBase.
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace System.ServiceModel.DomainServices.Client
{
    /// <summary>
    /// Declares synchronous internal Query and Submit, whereas the library's DomainClient is
    /// asynchronous, with BeginQuery/EndQuery, BeginSubmit/EndSubmit and BeginInvoke/EndInvoke
    /// pairs.
    /// </summary>
    public abstract class DomainClient
    {
        internal abstract Tuple<IList<KeyValuePair<string, Dictionary<string, object>>>, IList<KeyValuePair<string, Dictionary<string, object>>>> Query(EntityQuery query);

        internal abstract IDictionary<int, Dictionary<string, object>> Submit(IList<ChangeSetEntry> entries);

        /// <summary>Turns received values into the types of the entity's members.</summary>
        internal static Dictionary<string, object> Convert(Type entityType, Dictionary<string, object> values)
        {
            return Entity.DataMembers(entityType).Where(p => values.ContainsKey(p.Name))
                .ToDictionary(p => p.Name, p => values[p.Name] == null ? null : JToken.FromObject(values[p.Name]).ToObject(p.PropertyType));
        }
    }

    /// <summary>Talks to the domain service over HTTP; a relative address resolves against the ServerAddress setting.</summary>
    public sealed class WebDomainClient<TContract> : DomainClient where TContract : class
    {
        readonly Uri serviceUri;

        /// <summary>
        /// Resolves a relative address against the ServerAddress app setting, whereas the library's
        /// WebDomainClient resolves it against the Silverlight application's own source address;
        /// calls here are plain synchronous JSON posts through WebClient rather than WCF service
        /// calls.
        /// </summary>
        public WebDomainClient(Uri serviceUri)
        {
            this.serviceUri = serviceUri.IsAbsoluteUri ? serviceUri : new Uri(new Uri(ConfigurationManager.AppSettings["ServerAddress"]), serviceUri);
        }

        JObject Post(string operation, JObject body)
        {
            using (var web = new WebClient())
            {
                web.Headers[HttpRequestHeader.ContentType] = "application/json";
                var reply = JObject.Parse(web.UploadString(serviceUri + "/" + operation, body.ToString()));
                if (reply["Error"] != null)
                    throw new DomainOperationException((string)reply["Error"], null);
                return reply;
            }
        }

        static IList<KeyValuePair<string, Dictionary<string, object>>> Entities(JToken list)
        {
            return list.Select(t => new KeyValuePair<string, Dictionary<string, object>>((string)t["Type"], t["Data"].ToObject<Dictionary<string, object>>())).ToList();
        }

        internal override Tuple<IList<KeyValuePair<string, Dictionary<string, object>>>, IList<KeyValuePair<string, Dictionary<string, object>>>> Query(EntityQuery query)
        {
            var values = new List<object>();
            string where = query.Filter == null ? null : new QueryText(query.Filter.Parameters[0], values).Text(query.Filter.Body);
            var reply = Post("Query", new JObject
            {
                ["Query"] = query.QueryName,
                ["Where"] = where,
                ["Parameters"] = new JArray(values.Select(v => new JObject { ["Type"] = v.GetType().FullName, ["Value"] = JToken.FromObject(v) }))
            });
            return Tuple.Create(Entities(reply["Results"]), Entities(reply["Included"]));
        }

        internal override IDictionary<int, Dictionary<string, object>> Submit(IList<ChangeSetEntry> entries)
        {
            var reply = Post("Submit", new JObject { ["Entries"] = JArray.FromObject(entries) });
            return reply["Entries"].ToDictionary(t => (int)t["Id"], t => t["Entity"].ToObject<Dictionary<string, object>>());
        }
    }

    /// <summary>Writes a query's predicate as text, with each captured value as a numbered parameter.</summary>
    sealed class QueryText
    {
        readonly ParameterExpression parameter;
        readonly List<object> values;

        internal QueryText(ParameterExpression parameter, List<object> values)
        {
            this.parameter = parameter;
            this.values = values;
        }

        static readonly Dictionary<ExpressionType, string> Operators = new Dictionary<ExpressionType, string>
        {
            { ExpressionType.Equal, "==" }, { ExpressionType.NotEqual, "!=" }, { ExpressionType.AndAlso, "&&" }, { ExpressionType.OrElse, "||" },
            { ExpressionType.LessThan, "<" }, { ExpressionType.LessThanOrEqual, "<=" }, { ExpressionType.GreaterThan, ">" }, { ExpressionType.GreaterThanOrEqual, ">=" },
        };

        bool UsesParameter(Expression e)
        {
            var finder = new Finder(parameter);
            finder.Visit(e);
            return finder.Found;
        }

        internal string Text(Expression e)
        {
            if (e is InvocationExpression invocation)
                return new QueryText(((LambdaExpression)invocation.Expression).Parameters[0], values).Text(((LambdaExpression)invocation.Expression).Body);
            if (!UsesParameter(e))
            {
                object value = Expression.Lambda(e).Compile().DynamicInvoke();
                if (value == null)
                    return "null";
                values.Add(value);
                return "@" + (values.Count - 1);
            }
            switch (e)
            {
                case BinaryExpression b when Operators.ContainsKey(b.NodeType):
                    return "(" + Text(b.Left) + " " + Operators[b.NodeType] + " " + Text(b.Right) + ")";
                case UnaryExpression u when u.NodeType == ExpressionType.Not:
                    return "!(" + Text(u.Operand) + ")";
                case UnaryExpression u when u.NodeType == ExpressionType.Convert:
                    return Text(u.Operand);
                case ParameterExpression p:
                    return "it";
                case MemberExpression m:
                    return m.Expression == parameter ? m.Member.Name : Text(m.Expression) + "." + m.Member.Name;
                case MethodCallExpression c when c.Object != null:
                    return Text(c.Object) + "." + c.Method.Name + "(" + string.Join(", ", c.Arguments.Select(Text)) + ")";
            }
            throw new NotSupportedException("Query expression not supported: " + e);
        }

        sealed class Finder : ExpressionVisitor
        {
            readonly ParameterExpression parameter;
            internal bool Found;
            internal Finder(ParameterExpression parameter) { this.parameter = parameter; }
            protected override Expression VisitParameter(ParameterExpression node)
            {
                Found |= node == parameter;
                return node;
            }
        }
    }

    /// <summary>One insert, update or delete sent by SubmitChanges.</summary>
    public sealed class ChangeSetEntry
    {
        /// <summary>
        /// Operation is a plain string here, compared with "Insert", where the library uses the
        /// EntityOperationType enum, and the library's Associations maps each member to an array of
        /// entry ids rather than one id.
        /// </summary>
        internal ChangeSetEntry(int id, Entity entity, string operation)
        {
            Id = id;
            Entity = entity;
            Operation = operation;
            Type = entity.GetType().Name;
            Data = entity.Values();
            if (operation != "Insert" && entity.original != null)
                OriginalData = Entity.DataMembers(entity.GetType()).Where(p => p.IsDefined(typeof(RoundtripOriginalAttribute), true))
                    .ToDictionary(p => p.Name, p => entity.original[p.Name]);
        }

        public int Id { get; }
        public string Operation { get; }
        public string Type { get; }
        public Dictionary<string, object> Data { get; }
        public Dictionary<string, object> OriginalData { get; }
        public Dictionary<string, int> Associations { get; } = new Dictionary<string, int>();
        [JsonIgnore]
        internal Entity Entity { get; }

        /// <summary>Names the new entities this one points to, so the server can join them before keys exist.</summary>
        internal void Associate(IList<ChangeSetEntry> entries)
        {
            foreach (var p in Entity.GetType().GetProperties())
            {
                var association = (AssociationAttribute)Attribute.GetCustomAttribute(p, typeof(AssociationAttribute));
                if (association == null || !association.IsForeignKey)
                    continue;
                var target = entries.FirstOrDefault(x => x.Operation == "Insert" && x.Entity == p.GetValue(Entity, null));
                if (target != null)
                    Associations[p.Name] = target.Id;
            }
        }
    }

    /// <summary>
    /// Empty in this stub, whereas the library's QueryResult&lt;T&gt; carries the root and included
    /// results and a total count, and its DomainServiceFault carries the error code and message.
    /// </summary>
    public sealed class QueryResult<T> { }

    public sealed class DomainServiceFault { }
}

namespace System.ServiceModel.DomainServices.Client.ApplicationServices
{
    using System.Windows;

    /// <summary>The application's web context; it becomes Current when the application starts it.</summary>
    public abstract class WebContextBase : IApplicationService
    {
        public static WebContextBase Current { get; private set; }

        public void StartService(ApplicationServiceContext context) { Current = this; }

        public void StopService() { Current = null; }
    }
}
