/*
 * Reads SQL Server catalog metadata (databases, schemas, table and view columns, keys and
 * constraints) and returns each result as a DataTable. One SqlConnection, built in the constructor
 * from the supplied connection string, is shared by every selector. Each selector passes it to
 * QueryExecutor.ExecuteDataset along with the query text and, in three methods, a @DATABASE_NAME
 * parameter. Each method returns only the first table of the resulting DataSet. The
 * INFORMATION_SCHEMA queries describe whichever database the connection is using;
 * SelectPrimaryKeys, SelectForeignKeys and SelectColumns also filter on the catalog name they are
 * given.
 */
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace SolnoVo
{
    /// <summary>
    /// Each selector builds its SQL from fixed text and runs it on the same connection, so the
    /// class holds no per-query state.
    /// </summary>
    public class DataAccess
    {
        /// <summary>
        /// Created once in the constructor and reused by every selector rather than built per call.
        /// </summary>
        SqlConnection connection;

        /// <summary>
        /// Kept alongside the connection, but the selectors read only the connection built from its
        /// ConnectionString.
        /// </summary>
        ConnectionStringBuilder connectionDetail;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the DataAccess class. 
        /// </summary>
        public DataAccess(ConnectionStringBuilder connectionDetail)
        {
            this.connectionDetail = connectionDetail;
            // The connection string is read once here, so later changes to connectionDetail do not
            // reach this connection.
            this.connection = new SqlConnection(connectionDetail.ConnectionString);
        }
        #endregion

        #region DataTable Selectors

        /// <summary>
        /// Runs the sp_databases system procedure as plain text through "Exec", so the columns come
        /// from that procedure rather than from a query written here.
        /// </summary>
        public DataTable SelectDatabases()
        {
            string strSQL = "Exec sp_databases";
            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, strSQL);
            // Only the first result set is returned; any further tables in the DataSet are
            // dropped.
            return data.Tables[0];
        }

        /// <summary>
        /// Lists every database recorded in the server-wide sysdatabases view, sorted by name. This
        /// does not depend on which database the connection is using.
        /// </summary>
        public DataTable SelectDatabaseNames()
        {
            StringBuilder qBuilder = new StringBuilder();
            qBuilder.Append("SELECT ").Append(" name AS DATABASE_NAME ")
            .Append(" FROM Master.dbo.sysdatabases ")
            .Append(" ORDER BY name");
            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString());
            return data.Tables[0];
        }

        /// <summary>
        /// Aliases schema_name to DATABASE_NAME, so rows read the same way as rows from
        /// SelectDatabaseNames.
        /// </summary>
        public DataTable SelectSchemas()
        {
            StringBuilder qBuilder = new StringBuilder();
            qBuilder.Append("SELECT ").Append(" schema_name AS DATABASE_NAME ")
            .Append(" FROM information_schema.schemata ")
            .Append(" ORDER BY DATABASE_NAME");
            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString());
            return data.Tables[0];
        }

        public DataTable SelectPrimaryKeys(string databaseName)
        {
            StringBuilder qBuilder = new StringBuilder();
            // Joins each key column to its constraint by name and keeps only PRIMARY KEY rows in
            // the given catalog. A two-column key yields two rows sharing one CONSTRAINT_NAME.
            qBuilder.Append("SELECT ").Append(" u.TABLE_NAME, ")
                            .Append(" u.COLUMN_NAME, ")
                            .Append(" tc.CONSTRAINT_TYPE, ")
                            .Append(" tc.CONSTRAINT_NAME, ")
                            .Append(" tc.TABLE_CATALOG, ")
                            .Append(" tc.INITIALLY_DEFERRED ")
                            .Append(" FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS u ")
                            .Append(" INNER JOIN INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc ")
                            .Append(" ON u.CONSTRAINT_NAME = tc.CONSTRAINT_NAME ")
                            .Append(" INNER JOIN information_schema.columns C ")
                            .Append(" ON u.COLUMN_NAME = C.COLUMN_NAME AND u.TABLE_NAME = C.TABLE_NAME ")
                            .Append(" WHERE tc.TABLE_CATALOG = @DATABASE_NAME AND tc.CONSTRAINT_TYPE = 'PRIMARY KEY'");

            // The catalog name is bound as a VarChar parameter of size 250 rather than spliced
            // into the SQL text.
            SqlParameter[] parameters = new SqlParameter[]{
                            new SqlParameter("@DATABASE_NAME", SqlDbType.VarChar, 250)
                        };
            parameters[0].Value = databaseName;
            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString(), parameters);
            return data.Tables[0];
        }

        /// <summary>
        /// Takes no database argument; it describes base tables (views excluded by TABLE_TYPE) in
        /// the connection's current database, ordered by table and then column position.
        /// </summary>
        public DataTable SelectTableColumns()
        {
            StringBuilder qBuilder = new StringBuilder();
            // COALESCE turns missing values into 0 or an empty string. An int column has no
            // CHARACTER_MAXIMUM_LENGTH and gets 0, and IS_NULLABLE 'NO' becomes 0 while 'YES'
            // becomes 1. The object id comes from QUOTENAME, so schema dbo and table Order resolve
            // "[dbo].[Order]". The LEFT JOIN attaches the column's MS_Description extended
            // property, if any, as DESCRIPTION.
            qBuilder.Append("SELECT ")
                                .Append(" c.TABLE_NAME, c.TABLE_SCHEMA, c.COLUMN_NAME, c.ORDINAL_POSITION, c.DATA_TYPE, ")
                                .Append(" COALESCE(c.CHARACTER_MAXIMUM_LENGTH, 0) AS CHARACTER_MAXIMUM_LENGTH, ")
                                .Append(" COALESCE(c.NUMERIC_PRECISION, 0) AS NUMERIC_PRECISION, COALESCE(c.NUMERIC_SCALE, 0) AS NUMERIC_SCALE, ")
                                .Append(" COALESCE(c.COLUMN_DEFAULT, '') AS COLUMN_DEFAULT, ")
                                .Append(" COALESCE(CAST(ep.value AS nvarchar(4000)), '') AS DESCRIPTION, ")
                                .Append(" CASE WHEN c.IS_NULLABLE = 'NO' THEN 0 ELSE 1 END AS IS_NULLABLE, ")
                                .Append(" COALESCE(COLUMNPROPERTY(OBJECT_ID(CONCAT(QUOTENAME(c.TABLE_SCHEMA), '.', QUOTENAME(c.TABLE_NAME))), c.COLUMN_NAME, 'IsComputed'), 0) AS IS_COMPUTED, ")
                                .Append(" COALESCE(COLUMNPROPERTY(OBJECT_ID(CONCAT(QUOTENAME(c.TABLE_SCHEMA), '.', QUOTENAME(c.TABLE_NAME))), c.COLUMN_NAME, 'IsIdentity'), 0) AS IS_IDENTITY ")
                                .Append(" FROM INFORMATION_SCHEMA.COLUMNS c INNER JOIN INFORMATION_SCHEMA.TABLES t ")
                                .Append(" ON t.TABLE_SCHEMA = c.TABLE_SCHEMA AND t.TABLE_NAME = c.TABLE_NAME AND t.TABLE_TYPE = 'BASE TABLE' ")
                                .Append(" LEFT JOIN sys.extended_properties ep ON ep.major_id = OBJECT_ID(CONCAT(QUOTENAME(c.TABLE_SCHEMA), '.', QUOTENAME(c.TABLE_NAME))) ")
                                .Append(" AND ep.minor_id = COLUMNPROPERTY(OBJECT_ID(CONCAT(QUOTENAME(c.TABLE_SCHEMA), '.', QUOTENAME(c.TABLE_NAME))), c.COLUMN_NAME, 'ColumnId') AND ep.name = 'MS_Description' ")
                                .Append(" ORDER BY c.TABLE_NAME, c.ORDINAL_POSITION ");

            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString());
            return data.Tables[0];
        }

        public DataTable SelectForeignKeys(string databaseName)
        {
            StringBuilder qBuilder = new StringBuilder();
            // Pairs each key column with the referenced column at the same ORDINAL_POSITION. For a
            // two-column foreign key, column 1 maps to referenced column 1 and column 2 to
            // referenced column 2. Both joins are LEFT, so a non-primary key that is not a foreign
            // key, such as a UNIQUE constraint, still appears with null REFERENCED_TABLE_NAME and
            // REFERENCED_COLUMN_NAME.
            qBuilder.Append("SELECT ")
                .Append(" u.TABLE_NAME, ")
                .Append(" u.COLUMN_NAME, ")
                .Append(" r.TABLE_NAME AS REFERENCED_TABLE_NAME, ")
                .Append(" r.COLUMN_NAME AS REFERENCED_COLUMN_NAME ")
                .Append(" FROM information_schema.KEY_COLUMN_USAGE u ")
                .Append(" INNER JOIN INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc ON tc.CONSTRAINT_SCHEMA = u.CONSTRAINT_SCHEMA AND tc.CONSTRAINT_NAME = u.CONSTRAINT_NAME ")
                .Append(" LEFT JOIN INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS rc ON rc.CONSTRAINT_SCHEMA = u.CONSTRAINT_SCHEMA AND rc.CONSTRAINT_NAME = u.CONSTRAINT_NAME ")
                .Append(" LEFT JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE r ON r.CONSTRAINT_SCHEMA = rc.UNIQUE_CONSTRAINT_SCHEMA ")
                .Append(" AND r.CONSTRAINT_NAME = rc.UNIQUE_CONSTRAINT_NAME AND r.ORDINAL_POSITION = u.ORDINAL_POSITION ")
                .Append(" WHERE tc.CONSTRAINT_TYPE <> 'PRIMARY KEY' AND u.TABLE_CATALOG = @DATABASE_NAME");

            SqlParameter[] parameters = new SqlParameter[]{
                            new SqlParameter("@DATABASE_NAME", SqlDbType.VarChar, 250)
                        };
            parameters[0].Value = databaseName;
            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString(), parameters);
            return data.Tables[0];
        }

        /// <summary>
        /// Same column shape as the first eight columns of SelectTableColumns, but joined to
        /// INFORMATION_SCHEMA.VIEWS, so only view columns are returned. It also has no description,
        /// nullability, computed or identity flags.
        /// </summary>
        public DataTable SelectViewColumns()
        {
            StringBuilder qBuilder = new StringBuilder();
            qBuilder.Append("SELECT ")
                .Append(" c.TABLE_NAME, c.TABLE_SCHEMA, c.COLUMN_NAME, c.ORDINAL_POSITION, c.DATA_TYPE, ")
                .Append(" COALESCE(c.CHARACTER_MAXIMUM_LENGTH, 0) AS CHARACTER_MAXIMUM_LENGTH, ")
                .Append(" COALESCE(c.NUMERIC_PRECISION, 0) AS NUMERIC_PRECISION, COALESCE(c.NUMERIC_SCALE, 0) AS NUMERIC_SCALE ")
                .Append(" FROM INFORMATION_SCHEMA.COLUMNS c INNER JOIN INFORMATION_SCHEMA.VIEWS v ")
                .Append(" ON v.TABLE_SCHEMA = c.TABLE_SCHEMA AND v.TABLE_NAME = c.TABLE_NAME ")
                .Append(" ORDER BY c.TABLE_NAME, c.ORDINAL_POSITION");

            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString());
            return data.Tables[0];
        }

        public DataTable SelectColumns(string databaseName)
        {
            StringBuilder qBuilder = new StringBuilder();
            // IS_PRIMARYKEY is 1 when an EXISTS subquery finds the column in a PRIMARY KEY
            // constraint of the same schema and table. IS_IDENTITY is 1 when COLUMNPROPERTY
            // reports IsIdentity = 1, and any other result, including null, gives 0. IS_CALCULATED
            // is the constant 0 for every row. Unlike SelectTableColumns, nulls in
            // CHARACTER_MAXIMUM_LENGTH, COLUMN_DEFAULT and NUMERIC_SCALE are returned as they are.
            qBuilder.Append("SELECT ")
                    .Append(" TABLE_NAME,")
                    .Append(" COLUMN_NAME,")
                    .Append(" DATA_TYPE,")
                    .Append(" ORDINAL_POSITION,")
                    .Append(" CHARACTER_MAXIMUM_LENGTH,")
                    .Append(" CASE ")
                    .Append(" WHEN IS_NULLABLE = 'NO' THEN 0 ELSE 1 END AS IS_NULLABLE, ")
                    .Append(" CASE ")
                    .Append(" WHEN EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE u ")
                    .Append(" ON u.CONSTRAINT_SCHEMA = tc.CONSTRAINT_SCHEMA AND u.CONSTRAINT_NAME = tc.CONSTRAINT_NAME WHERE tc.CONSTRAINT_TYPE = 'PRIMARY KEY' ")
                    .Append(" AND u.TABLE_SCHEMA = c.TABLE_SCHEMA AND u.TABLE_NAME = c.TABLE_NAME AND u.COLUMN_NAME = c.COLUMN_NAME) THEN cast(1 as bit) ELSE cast(0 as bit) END AS IS_PRIMARYKEY,")
                    .Append(" CASE ")
                    .Append(" WHEN COLUMNPROPERTY(OBJECT_ID(CONCAT(QUOTENAME(c.TABLE_SCHEMA), '.', QUOTENAME(c.TABLE_NAME))), c.COLUMN_NAME, 'IsIdentity') = 1 THEN cast(1 as bit) ELSE cast(0 as bit) END AS IS_IDENTITY,")
                    .Append(" COLUMN_DEFAULT,")
                    .Append(" NUMERIC_SCALE,")
                    .Append(" cast(0 as bit) AS IS_CALCULATED ");
            qBuilder.Append(" FROM information_schema.COLUMNS c ");
            // Filters on the catalog name, and the rows are not sorted because no ORDER BY is
            // added.
            qBuilder.Append(" WHERE c.TABLE_CATALOG= @DATABASE_NAME");

            SqlParameter[] parameters = new SqlParameter[]{
                            new SqlParameter("@DATABASE_NAME", SqlDbType.VarChar, 250)
                        };
            parameters[0].Value = databaseName;
            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString(), parameters);
            return data.Tables[0];
        }

        public DataTable SelectConstraints()
        {
            StringBuilder qBuilder = new StringBuilder();
            // Lists every constraint type with each column it uses, joined on both schema and
            // name, so one constraint over three columns gives three rows.
            qBuilder.Append("SELECT ").Append(" tc.TABLE_NAME, ")
                    .Append(" cu.COLUMN_NAME, ")
                    .Append(" tc.CONSTRAINT_NAME, ")
                    .Append(" tc.CONSTRAINT_TYPE ");
            qBuilder.Append(" FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS AS tc");
            qBuilder.Append(" INNER JOIN INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE AS cu");
            qBuilder.Append(" ON tc.CONSTRAINT_SCHEMA = cu.CONSTRAINT_SCHEMA AND tc.CONSTRAINT_NAME = cu.CONSTRAINT_NAME ");

            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString());
            return data.Tables[0];
        }

        public DataTable SelectCheckConstraints()
        {
            StringBuilder qBuilder = new StringBuilder();
            // Returns each check constraint's name and clause text. No table name is included, so
            // rows link to tables only through CONSTRAINT_NAME as listed by SelectConstraints.
            qBuilder.Append("SELECT ").Append(" CONSTRAINT_NAME, CHECK_CLAUSE ");
            qBuilder.Append(" FROM INFORMATION_SCHEMA.CHECK_CONSTRAINTS ");

            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString());
            return data.Tables[0];
        }

        #endregion
    }
}
