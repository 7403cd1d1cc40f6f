// Stand-in for an Entity Framework 4 provider for PostgreSQL: the factory, provider services and manifest, handing the work to Npgsql.
using System;
using System.Data;
using System.Data.Common;
using System.Data.Common.CommandTrees;
using System.Data.Metadata.Edm;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Npgsql.EF4
{
    /// <summary>The factory registered under the invariant name Npgsql.EF4.</summary>
    public sealed class NpgsqlEF4Factory : DbProviderFactory, IServiceProvider
    {
        public static readonly NpgsqlEF4Factory Instance = new NpgsqlEF4Factory();

        /// <summary>
        /// Mono's System.Data.Entity is built without its schema files (CSDL, SSDL, MSL and provider manifest XSDs);
        /// the EntityFramework package carries the same files under the same names, so they are served from there.
        /// </summary>
        static NpgsqlEF4Factory()
        {
            AppDomain.CurrentDomain.ResourceResolve += (sender, e) => e.Name.StartsWith("System.Data.Resources.", StringComparison.Ordinal) ? Assembly.Load("EntityFramework") : null;
        }

        public override DbConnection CreateConnection() { return new NpgsqlConnection(); }
        public override DbCommand CreateCommand() { return new NpgsqlCommand(); }
        public override DbParameter CreateParameter() { return new NpgsqlParameter(); }
        public override DbConnectionStringBuilder CreateConnectionStringBuilder() { return new NpgsqlConnectionStringBuilder(); }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(DbProviderServices) ? NpgsqlServices.Instance : null;
        }
    }

    sealed class NpgsqlServices : DbProviderServices
    {
        internal static readonly NpgsqlServices Instance = new NpgsqlServices();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return CreateCommandDefinition(SqlGenerator.Generate(commandTree));
        }

        /// <summary>
        /// The manifest token is fixed at "15" and the connection is never opened or asked
        /// anything. The Npgsql provider reads the token from the server's version on the
        /// connection.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) { return "15"; }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) { return new NpgsqlManifest(); }
    }

    sealed class NpgsqlManifest : DbXmlEnabledProviderManifest
    {
        /// <summary>
        /// Only six store types are declared, so only Int32, Int16, Boolean, DateTime and String
        /// properties can be mapped. Npgsql's manifest also covers types such as int8, numeric,
        /// float8, bytea and uuid.
        /// </summary>
        const string Xml = @"<ProviderManifest Namespace='Npgsql' xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'><Types>
<Type Name='int4' PrimitiveTypeKind='Int32' /><Type Name='int2' PrimitiveTypeKind='Int16' /><Type Name='bool' PrimitiveTypeKind='Boolean' />
<Type Name='timestamp' PrimitiveTypeKind='DateTime'><FacetDescriptions><Precision Minimum='0' Maximum='6' DefaultValue='6' Constant='false' /></FacetDescriptions></Type>
<Type Name='varchar' PrimitiveTypeKind='String'><FacetDescriptions><MaxLength Minimum='1' Maximum='10485760' DefaultValue='10485760' Constant='false' /><Unicode DefaultValue='true' Constant='true' /><FixedLength DefaultValue='false' Constant='true' /></FacetDescriptions></Type>
<Type Name='text' PrimitiveTypeKind='String'><FacetDescriptions><MaxLength DefaultValue='1073741823' Constant='true' /><Unicode DefaultValue='true' Constant='true' /><FixedLength DefaultValue='false' Constant='true' /></FacetDescriptions></Type>
</Types></ProviderManifest>";

        internal NpgsqlManifest() : base(XmlReader.Create(new StringReader(Xml))) { }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var edm = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            Facet maxLength;
            if (storeType.EdmType.Name == "varchar" && storeType.Facets.TryGetValue("MaxLength", false, out maxLength) && maxLength.Value is int)
                return TypeUsage.CreateStringTypeUsage(edm, true, false, (int)maxLength.Value);
            if (edm.PrimitiveTypeKind == PrimitiveTypeKind.String)
                return TypeUsage.CreateStringTypeUsage(edm, true, false);
            return TypeUsage.CreateDefaultTypeUsage(edm);
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            string name = StoreTypeName(edmType);
            var store = StoreTypeNameToStorePrimitiveType[name];
            Facet maxLength;
            if (name == "varchar" && edmType.Facets.TryGetValue("MaxLength", false, out maxLength))
                return TypeUsage.CreateStringTypeUsage(store, true, false, (int)maxLength.Value);
            return TypeUsage.CreateDefaultTypeUsage(store);
        }

        internal static string StoreTypeName(TypeUsage type)
        {
            switch (((PrimitiveType)type.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Int32: return "int4";
                case PrimitiveTypeKind.Int16: return "int2";
                case PrimitiveTypeKind.Boolean: return "bool";
                case PrimitiveTypeKind.DateTime: return "timestamp";
                case PrimitiveTypeKind.String:
                    Facet maxLength;
                    return type.Facets.TryGetValue("MaxLength", false, out maxLength) && maxLength.Value is int ? "varchar" : "text";
            }
            throw new NotSupportedException("No PostgreSQL type for " + type.EdmType.Name);
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Every kind of information request throws here. Npgsql's manifest returns the store
            // schema definition and mapping XML, which schema tools read from the database.
            throw new ProviderIncompatibleException("The provider offers no store schema information.");
        }
    }
}
