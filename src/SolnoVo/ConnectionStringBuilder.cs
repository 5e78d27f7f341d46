using System.Data.SqlClient;

namespace SolnoVo
{
    /// <summary>
    /// Builds the SQL Server connection strings of the wizard and the data access.
    /// </summary>
    public class ConnectionStringBuilder : ConnectionStrings
    {
        SqlConnectionStringBuilder builder;

        /// <summary>
        /// Connects with Windows authentication.
        /// </summary>
        public ConnectionStringBuilder(string server, string database)
            : this(ConnectionString(server, database))
        {
        }

        /// <summary>
        /// Connects with a SQL Server login.
        /// </summary>
        public ConnectionStringBuilder(string server, string database, string user, string password)
            : this(ConnectionString(server, database, user, password))
        {
        }

        public ConnectionStringBuilder(string connectionString)
        {
            // A malformed string throws ArgumentException here rather than on first use.
            // ConnectionString gives it back in the builder's normalized form.
            builder = new SqlConnectionStringBuilder(connectionString);
        }

        /// <summary>
        /// A call such as ConnectionString(server, database) in this class still reaches the static
        /// base methods, since C# drops non-invocable members when looking up an invoked name. A
        /// bare ConnectionString means this property.
        /// </summary>
        public new string ConnectionString
        {
            get { return builder.ConnectionString; }
        }
    }

    /// <summary>
    /// Formats connection strings; the builder's ConnectionString property stands beside these,
    /// which C# allows only across a base class.
    /// </summary>
    public abstract class ConnectionStrings
    {
        public static string ConnectionString(string server, string database)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = server;
            builder.InitialCatalog = database;
            // Without a login, the connection uses the Windows account of the process.
            builder.IntegratedSecurity = true;
            return builder.ConnectionString;
        }

        public static string ConnectionString(string server, string database, string user, string password)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = server;
            builder.InitialCatalog = database;
            builder.UserID = user;
            builder.Password = password;
            return builder.ConnectionString;
        }
    }
}
