using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace SolnoVo
{
    public class DataAccess
    {
        SqlConnection connection;

        ConnectionStringBuilder connectionDetail;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the DataAccess class. 
        /// </summary>
        public DataAccess(ConnectionStringBuilder connectionDetail)
        {
            this.connectionDetail = connectionDetail;
            this.connection = new SqlConnection(connectionDetail.ConnectionString);
        }
        #endregion

        #region DataTable Selectors

        public DataTable QueryDefault()
        {
            string strSQL = "Exec sp_databases";
            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, strSQL);
            return data.Tables[0];
        }

        public DataTable QueryBuilt()
        {
            StringBuilder qBuilder = new StringBuilder();
            qBuilder.Append("SELECT ").Append(" name AS DATABASE_NAME ")
            .Append(" FROM Master.dbo.sysdatabases ")
            .Append(" ORDER BY name");
            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString());
            return data.Tables[0];
        }

        public DataTable QueryWithPrefix()
        {
            StringBuilder qBuilder = new StringBuilder();
            qBuilder.Append("SELECT ").Append(" schema_name AS DATABASE_NAME ")
            .Append(" FROM information_schema.schemata ")
            .Append(" ORDER BY DATABASE_NAME");
            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString());
            return data.Tables[0];
        }

        public DataTable QueryByParameter(string databaseName)
        {
            StringBuilder qBuilder = new StringBuilder();
            StringBuilder builder = qBuilder.Append("SELECT ").Append(" u.TABLE_NAME, ")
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

            SqlParameter[] parameters = new SqlParameter[]{
                            new SqlParameter("@DATABASE_NAME", SqlDbType.VarChar, 250)
                        };
            parameters[0].Value = databaseName;
            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString(), parameters);
            return data.Tables[0];
        }

        public DataTable QueryWithBuilder()
        {
            StringBuilder qBuilder = new StringBuilder();
            qBuilder.Append("SELECT ")
                                .Append(" DB_NAME() AS DATABASE_NAME, ")
                                .Append( " object_name(i.object_id) as TABLE_NAME, ")
                                .Append(" (SELECT ")
                                .Append(" SUBSTRING((SELECT ', ' + columns.name FROM INFORMATION_SCHEMA.COLUMNS sc INNER JOIN sys.columns columns ON columns.object_id = i.object_id AND columns.column_id = sc.ORDINAL_POSITION ")
                                .Append(" WHERE TABLE_NAME = object_name(ic.object_id) ")
                                .Append(" FOR XML PATH('')), 2, 8000)) AS COLUMN_NAME, ")
                                .Append(" 0 as IS_CALCULATED, ")
                                .Append( " si.name AS INDEX_NAME, ")
                                .Append(" si.type_desc AS INDEX_TYPE, ")
                                .Append( " CAST(si.is_unique as bit) as IS_UNIQUE ")
                                .Append( " FROM sys.indexes si INNER JOIN sys.columns c ON si.object_id = c.object_id INNER JOIN sys.object_columns oc ON c.object_id = oc.object_id ")
                                .Append(" AND c.column_id = oc.column_id ")
                                .Append( " INNER JOIN INFORMATION_SCHEMA.COLUMNS IC ON ic.TABLE_NAME = object_name(si.object_id) AND IC.ORDINAL_POSITION = oc.column_id ");

            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString());
            return data.Tables[0];
        }

        public DataTable QueryById(string databaseName)
        {
            StringBuilder qBuilder = new StringBuilder();
            qBuilder.Append("SELECT ")
                .Append(" TABLE_NAME, ")
                .Append(" COLUMN_NAME, ")
                .Append(" REFERENCED_TABLE_NAME, ")
                .Append(" REFERENCED_COLUMN_NAME ")
                .Append(" FROM information_schema.KEY_COLUMN_USAGE ")
                .Append(" WHERE CONSTRAINT_NAME != 'PRIMARY' AND TABLE_SCHEMA = @DATABASE_NAME");

            SqlParameter[] parameters = new SqlParameter[]{
                            new SqlParameter("@DATABASE_NAME", SqlDbType.VarChar, 250)
                        };
            parameters[0].Value = databaseName;
            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString(), parameters);
            return data.Tables[0];
        }

        public DataTable QueryAll()
        {
            StringBuilder qBuilder = new StringBuilder();
            qBuilder.Append("SELECT ")
                .Append(" SUBSTRING((")
                .Append(" SELECT ',' + USAGE.TABLE_NAME + '.' + USAGE.COLUMN_NAME as Name ")
                .Append(" FROM INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE C ")
                .Append(" INNER JOIN  INFORMATION_SCHEMA.KEY_COLUMN_USAGE USAGE ")
                .Append(" ON C.CONSTRAINT_NAME = COLUMN_DOMAIN_USAGE.CONSTRAINT_CATALOG ")
                .Append(" FOR XML PATH(''))")
                .Append(",2,8000) as Name")
                .Append(" FROM INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE");

            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString());
            return data.Tables[0];
        }

        public DataTable QueryFiltered(string databaseName)
        {
            StringBuilder qBuilder = new StringBuilder();
            qBuilder.Append("SELECT ")
                    .Append(" TABLE_NAME,")
                    .Append(" COLUMN_NAME,")
                    .Append(" DATA_TYPE,")
                    .Append(" ORDINAL_POSITION,")
                    .Append(" CHARACTER_MAXIMUM_LENGTH,")
                    .Append(" CASE ")
                    .Append(" WHEN IS_NULLABLE = 'NO' THEN 0 ELSE 1 END AS IS_NULLABLE, ")
                    .Append(" CASE ")
                    .Append(" WHEN COLUMN_KEY ='PRI' THEN cast(1 as bit) ELSE cast(0 as bit) END AS IS_PRIMARYKEY,")
                    .Append(" CASE ")
                    .Append(" WHEN EXTRA = 'auto_increment' THEN cast(1 as bit) ELSE cast(0 as bit) END AS IS_IDENTITY,")
                    .Append(" COLUMN_DEFAULT,")
                    .Append(" NUMERIC_SCALE,")
                    .Append(" cast(0 as bit) AS IS_CALCULATED ");
            qBuilder.Append(" FROM information_schema.COLUMNS c ");
            qBuilder.Append(" WHERE c.TABLE_SCHEMA= @DATABASE_NAME");

            SqlParameter[] parameters = new SqlParameter[]{
                            new SqlParameter("@DATABASE_NAME", SqlDbType.VarChar, 250)
                        };
            parameters[0].Value = databaseName;
            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString(), parameters);
            return data.Tables[0];
        }

        public DataTable QueryJoined()
        {
            StringBuilder qBuilder = new StringBuilder();
            qBuilder.Append("SELECT ").Append(" c.TABLE_NAME, ")
                    .Append(" c.COLUMN_NAME, ")
                    .Append(" c.DATA_TYPE, ")
                    .Append(" c.ORDINAL_POSITION AS ORDINAL_POSITION, ")
                    .Append(" c.CHARACTER_MAXIMUM_LENGTH, ")
                    .Append(" CASE ")
                    .Append(" WHEN c.IS_NULLABLE = 'NO' then 0 ELSE 1 ")
                    .Append(" END AS IS_NULLABLE, ")
                    .Append(" c.COLUMNPROPERTY(object_id(c.TABLE_NAME), c.COLUMN_NAME, 'IsIdentity') AS IS_IDENTITY, ")
                    .Append(" c.COLUMN_DEFAULT, ")
                    .Append(" c.NUMERIC_SCALE, ")
                    .Append(" CAST(case when pk.COLUMN_NAME = c.COLUMN_NAME then 1 else 0 end as bit) AS IS_PRIMARYKEY ");
            qBuilder.Append(" FROM information_schema.columns c");
            qBuilder.Append(" LEFT JOIN (SELECT ku.TABLE_NAME,ku.COLUMN_NAME FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS AS tc");
            qBuilder.Append(" INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS ku");
            qBuilder.Append(" ON tc.CONSTRAINT_TYPE = 'PRIMARY KEY' AND tc.CONSTRAINT_NAME = ku.CONSTRAINT_NAME) pk ");
            qBuilder.Append(" ON c.TABLE_NAME = pk.TABLE_NAME AND c.COLUMN_NAME = pk.COLUMN_NAME ");

            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString());
            return data.Tables[0];
        }

        public DataTable QueryFirstTable()
        {
            StringBuilder qBuilder = new StringBuilder();
            StringBuilder builder = qBuilder.Append("SELECT ").Append(" TABLE_NAME ");
            builder.Append(" FROM INFORMATION_SCHEMA.TABLES ");

            DataSet data = QueryExecutor.ExecuteDataset(connection, CommandType.Text, qBuilder.ToString());
            return data.Tables[0];
        }

        #endregion
    }
}
