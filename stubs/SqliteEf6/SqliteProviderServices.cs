// Stand-in for SQL Server's EF6 provider: serves the invariant name System.Data.SqlClient from a
// SQLite file through Microsoft.Data.Sqlite, with only what this library's jobs use.
using Microsoft.Data.Sqlite;
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Xml;

namespace SqliteEf6
{
    /// <summary>
    /// Named by the application's configuration (entityFramework codeConfigurationType).
    /// </summary>
    public class SqliteConfiguration : DbConfiguration
    {
        public SqliteConfiguration()
        {
            SetProviderFactory("System.Data.SqlClient", SqliteFactory.Instance);
            SetProviderServices("System.Data.SqlClient", SqliteProviderServices.Instance);
        }
    }

    public class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // Fixed in this stub, whereas the SQL Server provider derives the token from the
            // server version of the connection.
            return "2012";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new SqliteProviderManifest();
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return CreateCommandDefinition(SqlGenerator.Generate(commandTree));
        }

        protected override DbCommand CloneDbCommand(DbCommand fromDbCommand)
        {
            var command = new SqliteCommand(fromDbCommand.CommandText);
            foreach (SqliteParameter parameter in fromDbCommand.Parameters)
                command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value);
            return command;
        }
    }

    /// <summary>
    /// The store types that the model's SSDL uses, under SQL Server's names.
    /// </summary>
    public class SqliteProviderManifest : DbXmlEnabledProviderManifest
    {
        /// <summary>
        /// Only six store types are declared, far fewer than SQL Server's manifest provides.
        /// </summary>
        private const string Xml = @"<ProviderManifest Namespace=""SqlServer"" xmlns=""http://schemas.microsoft.com/ado/2006/04/edm/providermanifest""><Types>
<Type Name=""int"" PrimitiveTypeKind=""Int32"" />
<Type Name=""tinyint"" PrimitiveTypeKind=""Byte"" />
<Type Name=""bit"" PrimitiveTypeKind=""Boolean"" />
<Type Name=""uniqueidentifier"" PrimitiveTypeKind=""Guid"" />
<Type Name=""datetime"" PrimitiveTypeKind=""DateTime""><FacetDescriptions><Precision DefaultValue=""3"" Constant=""true"" /></FacetDescriptions></Type>
<Type Name=""nvarchar"" PrimitiveTypeKind=""String""><FacetDescriptions><MaxLength Minimum=""1"" Maximum=""4000"" DefaultValue=""4000"" Constant=""false"" /><Unicode DefaultValue=""true"" Constant=""true"" /><FixedLength DefaultValue=""false"" Constant=""true"" /></FacetDescriptions></Type>
</Types></ProviderManifest>";

        public SqliteProviderManifest() : base(XmlReader.Create(new StringReader(Xml)))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var edmType = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            if (edmType.PrimitiveTypeKind == PrimitiveTypeKind.String)
                return TypeUsage.CreateStringTypeUsage(edmType, true, false);
            return TypeUsage.CreateDefaultTypeUsage(edmType);
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            // Throws for every type here, whereas SQL Server's manifest maps each EDM type to a
            // store type.
            throw new NotSupportedException();
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            throw new NotSupportedException(informationType);
        }
    }
}
