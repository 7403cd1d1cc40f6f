// Stand-in for WCF RIA Services (server): the hosting part, answering a client's queries and submits for a domain service.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Server;
using Newtonsoft.Json.Linq;

namespace System.ServiceModel.DomainServices.Hosting
{
    public static class DomainServiceEndpoint
    {
        /// <summary>The address a client uses for a domain service: its full name with dashes, ending in .svc.</summary>
        public static string Address(Type serviceType) { return serviceType.FullName.Replace('.', '-') + ".svc"; }

        /// <summary>Answers one request (Query or Submit) with JSON; a failure answers with its message.</summary>
        public static string Process(Type serviceType, string operation, string request)
        {
            try
            {
                using (var service = (DomainService)Activator.CreateInstance(serviceType))
                {
                    var body = JObject.Parse(request);
                    return (operation == "Query" ? Query(service, body) : Submit(service, body)).ToString();
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.GetBaseException().Message);
                return new JObject { ["Error"] = ex.GetBaseException().Message }.ToString();
            }
        }

        static JObject Query(DomainService service, JObject body)
        {
            var method = service.GetType().GetMethod((string)body["Query"]);
            // The query method is invoked with no arguments, so a query method that takes
            // parameters fails here; RIA Services passes the parameters the client sends.
            var query = (IQueryable)method.Invoke(service, null);
            if (body["Where"] != null && body["Where"].Type != JTokenType.Null)
                query = query.Where((string)body["Where"], body["Parameters"].Select(p => p["Value"].ToObject(Type.GetType((string)p["Type"]))).ToArray());
            var results = new JArray();
            var included = new JArray();
            var seen = new HashSet<object>();
            foreach (var entity in Enumerable.ToList(Enumerable.Cast<object>(query)))
            {
                results.Add(Wire(entity));
                Include(entity, included, seen);
            }
            return new JObject { ["Results"] = results, ["Included"] = included };
        }

        static JObject Wire(object entity)
        {
            return new JObject { ["Type"] = entity.GetType().Name, ["Data"] = JObject.FromObject(Members(entity.GetType()).ToDictionary(p => p.Name, p => p.GetValue(entity, null))) };
        }

        static IEnumerable<PropertyInfo> Members(Type type)
        {
            return type.GetProperties().Where(p => p.IsDefined(typeof(DataMemberAttribute), true) && IsSimple(p.PropertyType));
        }

        static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal);
        }

        /// <summary>Adds the entities of the associations that the entity's metadata class marks [Include].</summary>
        static void Include(object entity, JArray included, HashSet<object> seen)
        {
            // Only [Include] marks on the metadata class's properties count here; RIA Services
            // also honours [Include] placed on the entity's own properties.
            var metadata = (MetadataTypeAttribute)Attribute.GetCustomAttribute(entity.GetType(), typeof(MetadataTypeAttribute));
            if (metadata == null)
                return;
            foreach (var member in metadata.MetadataClassType.GetProperties().Where(p => p.IsDefined(typeof(IncludeAttribute), true)))
            {
                var value = entity.GetType().GetProperty(member.Name).GetValue(entity, null);
                foreach (var related in value is IEnumerable list ? list.Cast<object>() : new[] { value })
                    if (related != null && seen.Add(related))
                    {
                        included.Add(Wire(related));
                        Include(related, included, seen);
                    }
            }
        }

        sealed class Entry
        {
            internal JToken Wire;
            internal object Entity;
        }

        static JObject Submit(DomainService service, JObject body)
        {
            var types = service.GetType().GetMethods().Where(m => m.ReturnType.IsGenericType && m.ReturnType.GetGenericTypeDefinition() == typeof(IQueryable<>))
                .Select(m => m.ReturnType.GetGenericArguments()[0]).Distinct().ToDictionary(t => t.Name);
            service.ChangeSet = new ChangeSet();
            var entries = body["Entries"].ToDictionary(e => (int)e["Id"], e => new Entry { Wire = e, Entity = Build(types[(string)e["Type"]], (JObject)e["Data"]) });
            foreach (var entry in entries.Values)
            {
                if (entry.Wire["OriginalData"] is JObject original)
                    service.ChangeSet.Originals[entry.Entity] = Build(entry.Entity.GetType(), original);
                foreach (JProperty association in entry.Wire["Associations"])
                    entry.Entity.GetType().GetProperty(association.Name).SetValue(entry.Entity, entries[(int)association.Value].Entity, null);
            }
            // New entities that others point to are handed over first, so a new ticket goes in before its new notes.
            foreach (var entry in entries.Values.OrderBy(e => e.Wire["Associations"].Count()))
            {
                string name = (string)entry.Wire["Operation"] + entry.Entity.GetType().Name;
                // Only a method named exactly for the operation plus the entity type is found
                // here; RIA Services also accepts its other name conventions and the [Insert],
                // [Update] and [Delete] attributes.
                var method = service.GetType().GetMethod(name) ?? throw new InvalidOperationException("The domain service has no method " + name + ".");
                method.Invoke(service, new[] { entry.Entity });
            }
            service.PersistChangeSet();
            return new JObject
            {
                ["Entries"] = new JArray(entries.Where(e => (string)e.Value.Wire["Operation"] != "Delete")
                    .Select(e => new JObject { ["Id"] = e.Key, ["Entity"] = Wire(e.Value.Entity)["Data"] }))
            };
        }

        /// <summary>A new entity with the given members set; members that did not come, or came null, stay at their defaults.</summary>
        static object Build(Type type, JObject data)
        {
            var entity = Activator.CreateInstance(type);
            foreach (var member in Members(type))
                if (data.TryGetValue(member.Name, out JToken value) && value.Type != JTokenType.Null)
                    member.SetValue(entity, value.ToObject(member.PropertyType), null);
            return entity;
        }
    }
}
