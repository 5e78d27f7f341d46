-- Part of the SQL Server stand-in: run at the start of every session, it lays over PostgreSQL's live
-- catalogue the T-SQL objects that SolnoVo's queries name (INFORMATION_SCHEMA views, sys.extended_properties,
-- OBJECT_ID, COLUMNPROPERTY, QUOTENAME, DB_NAME, sp_databases), with data types in SQL Server's words.
-- Character columns with the "C" collation are SQL Server's non-Unicode varchar/char/text; the others nvarchar/nchar/ntext.
SET search_path = dbo, public;

CREATE FUNCTION pg_temp.db_name() RETURNS text LANGUAGE sql STABLE AS
$$ SELECT CASE current_database() WHEN 'postgres' THEN 'master' ELSE current_database()::text END $$;

CREATE FUNCTION pg_temp.object_id(name text) RETURNS int LANGUAGE sql STABLE AS $$
  WITH p AS (SELECT regexp_split_to_array(translate(name, '[]"', ''), '\.') AS part)
  SELECT c.oid::bigint::int FROM p, pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
  WHERE lower(c.relname) = lower(p.part[array_length(p.part, 1)])
    AND CASE WHEN array_length(p.part, 1) > 1 THEN lower(n.nspname) = lower(p.part[array_length(p.part, 1) - 1])
        ELSE n.nspname = ANY (current_schemas(false)) END
  ORDER BY array_position(current_schemas(false), n.nspname::text) LIMIT 1 $$;

CREATE FUNCTION pg_temp.object_name(id int) RETURNS text LANGUAGE sql STABLE AS
$$ SELECT relname::text FROM pg_class WHERE oid = id::oid $$;

CREATE FUNCTION pg_temp.columnproperty(id int, col text, property text) RETURNS int LANGUAGE sql STABLE AS $$
  SELECT CASE lower(property)
    WHEN 'isidentity' THEN (a.attidentity <> '' OR coalesce(pg_get_expr(d.adbin, d.adrelid), '') LIKE 'nextval(%')::int
    WHEN 'iscomputed' THEN (a.attgenerated <> '')::int
    WHEN 'allowsnull' THEN (NOT a.attnotnull)::int
    WHEN 'columnid' THEN a.attnum::int END
  FROM pg_attribute a LEFT JOIN pg_attrdef d ON d.adrelid = a.attrelid AND d.adnum = a.attnum
  WHERE a.attrelid = id::oid AND lower(a.attname) = lower(col) AND a.attnum > 0 AND NOT a.attisdropped $$;

CREATE FUNCTION pg_temp.mssql_type(t oid, coll oid) RETURNS text LANGUAGE sql STABLE AS $$
  SELECT CASE typname
    WHEN 'int2' THEN 'smallint' WHEN 'int4' THEN 'int' WHEN 'int8' THEN 'bigint' WHEN 'bool' THEN 'bit'
    WHEN 'numeric' THEN 'decimal' WHEN 'float4' THEN 'real' WHEN 'float8' THEN 'float'
    WHEN 'varchar' THEN CASE WHEN c.collname = 'C' THEN 'varchar' ELSE 'nvarchar' END
    WHEN 'bpchar' THEN CASE WHEN c.collname = 'C' THEN 'char' ELSE 'nchar' END
    WHEN 'text' THEN CASE WHEN c.collname = 'C' THEN 'text' ELSE 'ntext' END
    WHEN 'timestamp' THEN 'datetime' WHEN 'timestamptz' THEN 'datetimeoffset'
    WHEN 'uuid' THEN 'uniqueidentifier' WHEN 'bytea' THEN 'varbinary'
    ELSE typname::text END
  FROM pg_type LEFT JOIN pg_collation c ON c.oid = coll WHERE pg_type.oid = t $$;

CREATE FUNCTION pg_temp.quotename(name text) RETURNS text LANGUAGE sql IMMUTABLE AS
$$ SELECT '[' || replace(name, ']', ']]') || ']' $$;

-- A default or check expression as SQL Server writes it: no casts, [names], 1/0 for true/false, T-SQL functions.
CREATE FUNCTION pg_temp.tsql_expression(expression text) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT replace(replace(regexp_replace(regexp_replace(regexp_replace(regexp_replace(expression,
    '::[a-z ]+', '', 'g'), '"([^"]+)"', '[\1]', 'g'), '\mtrue\M', '1', 'g'), '\mfalse\M', '0', 'g'),
    'gen_random_uuid()', 'newid()'), 'CURRENT_TIMESTAMP', 'getdate()') $$;

CREATE TEMP VIEW objects AS
  SELECT c.oid, n.nspname::text AS table_schema, c.relname::text AS table_name, c.relkind
  FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
  WHERE c.relkind IN ('r', 'p', 'v') AND n.nspname NOT IN ('pg_catalog', 'information_schema')
    AND n.nspname NOT LIKE 'pg\_toast%' AND n.nspname NOT LIKE 'pg\_temp%';

CREATE TEMP VIEW information_schema_tables AS
  SELECT pg_temp.db_name() AS table_catalog, table_schema, table_name,
    CASE relkind WHEN 'v' THEN 'VIEW' ELSE 'BASE TABLE' END AS table_type
  FROM pg_temp.objects;

CREATE TEMP VIEW information_schema_views AS
  SELECT pg_temp.db_name() AS table_catalog, table_schema, table_name, pg_get_viewdef(oid) AS view_definition,
    'NONE' AS check_option, 'NO' AS is_updatable
  FROM pg_temp.objects WHERE relkind = 'v';

CREATE TEMP VIEW information_schema_columns AS
  SELECT pg_temp.db_name() AS table_catalog, o.table_schema, o.table_name, a.attname::text AS column_name,
    a.attnum::int AS ordinal_position,
    CASE WHEN d.adbin IS NULL OR a.attidentity <> '' OR pg_get_expr(d.adbin, d.adrelid) LIKE 'nextval(%' THEN NULL
      ELSE '(' || pg_temp.tsql_expression(pg_get_expr(d.adbin, d.adrelid)) || ')' END AS column_default,
    CASE WHEN a.attnotnull THEN 'NO' ELSE 'YES' END AS is_nullable,
    pg_temp.mssql_type(a.atttypid, a.attcollation) AS data_type,
    CASE WHEN t.typname IN ('varchar', 'bpchar') THEN CASE WHEN a.atttypmod > 0 THEN a.atttypmod - 4 ELSE -1 END
      WHEN t.typname = 'text' THEN 1073741823 WHEN t.typname = 'bytea' THEN -1 END AS character_maximum_length,
    CASE t.typname WHEN 'int2' THEN 5 WHEN 'int4' THEN 10 WHEN 'int8' THEN 19 WHEN 'float4' THEN 24
      WHEN 'float8' THEN 53 WHEN 'money' THEN 19
      WHEN 'numeric' THEN CASE WHEN a.atttypmod > 0 THEN ((a.atttypmod - 4) >> 16) & 65535 ELSE 18 END END AS numeric_precision,
    CASE t.typname WHEN 'int2' THEN 0 WHEN 'int4' THEN 0 WHEN 'int8' THEN 0 WHEN 'money' THEN 4
      WHEN 'numeric' THEN CASE WHEN a.atttypmod > 0 THEN (a.atttypmod - 4) & 65535 ELSE 0 END END AS numeric_scale
  FROM pg_temp.objects o JOIN pg_attribute a ON a.attrelid = o.oid JOIN pg_type t ON t.oid = a.atttypid
    LEFT JOIN pg_attrdef d ON d.adrelid = a.attrelid AND d.adnum = a.attnum
  WHERE a.attnum > 0 AND NOT a.attisdropped;

CREATE TEMP VIEW information_schema_table_constraints AS
  SELECT pg_temp.db_name() AS constraint_catalog, o.table_schema AS constraint_schema, co.conname::text AS constraint_name,
    pg_temp.db_name() AS table_catalog, o.table_schema, o.table_name,
    CASE co.contype WHEN 'p' THEN 'PRIMARY KEY' WHEN 'f' THEN 'FOREIGN KEY' WHEN 'u' THEN 'UNIQUE' ELSE 'CHECK' END AS constraint_type,
    CASE WHEN co.condeferrable THEN 'YES' ELSE 'NO' END AS is_deferrable,
    CASE WHEN co.condeferred THEN 'YES' ELSE 'NO' END AS initially_deferred
  FROM pg_constraint co JOIN pg_temp.objects o ON o.oid = co.conrelid
  WHERE co.contype IN ('p', 'f', 'u', 'c');

CREATE TEMP VIEW information_schema_constraint_column_usage AS
  SELECT pg_temp.db_name() AS table_catalog, o.table_schema, o.table_name, a.attname::text AS column_name,
    pg_temp.db_name() AS constraint_catalog, o.table_schema AS constraint_schema, co.conname::text AS constraint_name
  FROM pg_constraint co JOIN pg_temp.objects o ON o.oid = co.conrelid
    JOIN pg_attribute a ON a.attrelid = co.conrelid AND a.attnum = ANY (co.conkey)
  WHERE co.contype IN ('p', 'f', 'u', 'c');

CREATE TEMP VIEW information_schema_key_column_usage AS
  SELECT pg_temp.db_name() AS constraint_catalog, o.table_schema AS constraint_schema, co.conname::text AS constraint_name,
    pg_temp.db_name() AS table_catalog, o.table_schema, o.table_name, a.attname::text AS column_name, k.position::int AS ordinal_position
  FROM pg_constraint co JOIN pg_temp.objects o ON o.oid = co.conrelid
    CROSS JOIN LATERAL unnest(co.conkey) WITH ORDINALITY AS k(attnum, position)
    JOIN pg_attribute a ON a.attrelid = co.conrelid AND a.attnum = k.attnum
  WHERE co.contype IN ('p', 'f', 'u');

CREATE TEMP VIEW information_schema_referential_constraints AS
  SELECT pg_temp.db_name() AS constraint_catalog, o.table_schema AS constraint_schema, co.conname::text AS constraint_name,
    pg_temp.db_name() AS unique_constraint_catalog, r.table_schema AS unique_constraint_schema, uc.conname::text AS unique_constraint_name
  FROM pg_constraint co JOIN pg_temp.objects o ON o.oid = co.conrelid
    JOIN pg_constraint uc ON uc.conrelid = co.confrelid AND uc.conindid = co.conindid AND uc.contype IN ('p', 'u')
    JOIN pg_temp.objects r ON r.oid = uc.conrelid
  WHERE co.contype = 'f';

CREATE TEMP VIEW information_schema_check_constraints AS
  SELECT pg_temp.db_name() AS constraint_catalog, o.table_schema AS constraint_schema, co.conname::text AS constraint_name,
    pg_temp.tsql_expression(regexp_replace(pg_get_constraintdef(co.oid), '^CHECK \((.*)\)$', '\1')) AS check_clause
  FROM pg_constraint co JOIN pg_temp.objects o ON o.oid = co.conrelid
  WHERE co.contype = 'c';

CREATE TEMP VIEW sys_extended_properties AS
  SELECT 1 AS class, 'OBJECT_OR_COLUMN' AS class_desc, objoid::bigint::int AS major_id, objsubid AS minor_id,
    'MS_Description' AS name, description AS value
  FROM pg_description WHERE classoid = 'pg_class'::regclass;

CREATE TEMP VIEW sp_databases AS
  SELECT CASE datname WHEN 'postgres' THEN 'master' ELSE datname::text END AS "DATABASE_NAME",
    (pg_database_size(oid) / 1024)::int AS "DATABASE_SIZE", NULL::text AS "REMARKS"
  FROM pg_database WHERE datallowconn AND NOT datistemplate AND has_database_privilege(oid, 'CONNECT');
