/*
 * Builds, saves and reloads a project model of a database schema. PopulateDatabase fills a
 * Database with tables and views from DataAccess result sets. It groups consecutive column rows
 * into one object per table or view and marks table columns with constraint flags and check
 * clauses. CreateProjectDocument turns a Project's settings and database into an in-memory
 * XmlDocument of nested elements whose attributes hold every value as text, and LoadProject parses
 * such a file back, reading settings before the database. Numbers and flags are written with
 * ToString and read back with int.Parse and bool.Parse, so the writer and reader must agree on
 * element and attribute names.
 */
namespace SolnoVo {
    using System;
    using System.Data;
    using System.Web;
    using System.Xml;
    using SolnoVo.DbSchema;
    
    
    public partial class ProjectStore {
        
        /// <summary>
        /// Builds a ConnectionStringBuilder from the given string and a DataAccess over it. It then
        /// replaces the database's Tables and Views with freshly loaded collections and returns the
        /// same Database instance it was given. Tables are loaded before views, and each loader
        /// runs its own queries.
        /// </summary>
        public Database PopulateDatabase(Database database, string connectionString, ProgressHandler progress) {
            ConnectionStringBuilder builder = new ConnectionStringBuilder(connectionString);
            DataAccess dataAccess = new DataAccess(builder);
            database.Tables = this.LoadTables(dataAccess);
            database.Views = this.LoadViews(dataAccess);
            return database;
        }
        
        /// <summary>
        /// Turns the column result set into DbTable objects. Rows must arrive grouped by table
        /// name, because a new DbTable starts whenever the name differs from the previous row's; a
        /// table whose rows are split apart would appear twice. The constraint and check result
        /// sets are fetched once up front and then filtered per table.
        /// </summary>
        private DbTables LoadTables(DataAccess dataAccess) {
            DataTable columnRows = dataAccess.SelectTableColumns();
            DataTable constraintRows = dataAccess.SelectConstraints();
            DataTable checkRows = dataAccess.SelectCheckConstraints();
            DbTable table = null;
            DbTables tables = new DbTables();
            DbTableColumn column = null;
            DbTableColumns columns = null;
            DataRow[] tableConstraints = null;
            string currentTable = string.Empty;
            foreach (DataRow row in columnRows.Rows) {
                string tableName = Convert.ToString(row[StringTable.Get("", 94311226)]);
                string owner = Convert.ToString(row[StringTable.Get("", 1342557259)]);
                // Switching tables closes the previous one by applying its constraints before the
                // new table is created. For rows A.c1, A.c2, B.c1, reaching B.c1 applies A's
                // constraints, and B's are applied after the loop. columns is null only before the
                // first table is opened, so nothing is applied on the first row.
                if (currentTable != tableName) {
                    if (columns != null) {
                        this.ApplyConstraints(table.Columns, tableConstraints, checkRows);
                    }
                    // The new table's column collection is assigned before any rows are added.
                    // This makes table.Columns and columns one object, so ApplyConstraints later
                    // sees every column added for that table.
                    table = new DbTable(tableName, owner);
                    tables.Add(table);
                    columns = new DbTableColumns();
                    table.Columns = columns;
                    currentTable = tableName;
                    // Filters the constraint rows down to this table once and keeps them in
                    // tableConstraints until the table is closed. The filter expression is built
                    // by placing the table name between two looked-up fragments.
                    tableConstraints = constraintRows.Select(StringTable.Get("", 558694837) + tableName + StringTable.Get("", 1198325412));
                }
                string columnName = Convert.ToString(row[StringTable.Get("", 1124652926)]);
                // Each column takes its owner from the current row's owner value, the same one
                // given to the table.
                column = new DbTableColumn(columnName, owner);
                // Each property is converted from the row value under its own looked-up column
                // key. The integer and boolean conversions go through Convert, which throws on
                // values it cannot convert, such as DBNull.
                column.OrdinalPosition = Convert.ToInt32(row[StringTable.Get("", 290512222)]);
                column.DataType = Convert.ToString(row[StringTable.Get("", 102674004)]);
                column.Length = Convert.ToInt32(row[StringTable.Get("", 269299936)]);
                column.NumericPrecision = Convert.ToInt32(row[StringTable.Get("", 703654660)]);
                column.NumericScale = Convert.ToInt32(row[StringTable.Get("", 1354108234)]);
                // Convert.ToString turns a DBNull default or description into an empty string
                // rather than null.
                column.DefaultValue = Convert.ToString(row[StringTable.Get("", 280841806)]);
                column.Description = Convert.ToString(row[StringTable.Get("", 1606811193)]);
                column.IsNullable = Convert.ToBoolean(row[StringTable.Get("", 1874286527)]);
                column.IsComputed = Convert.ToBoolean(row[StringTable.Get("", 2138698919)]);
                column.IsIdentity = Convert.ToBoolean(row[StringTable.Get("", 379130386)]);
                columns.Add(column);
            }
            // Applies the last table's constraints, which the loop never reaches because no later
            // name change closes that table. On an empty result columns stays null, and an empty
            // DbTables is returned.
            if (columns != null) {
                this.ApplyConstraints(table.Columns, tableConstraints, checkRows);
            }
            return tables;
        }
        
        /// <summary>
        /// Uses the same grouping as LoadTables for view columns, but without constraints.
        /// Consecutive rows with the same view name go into one DbView, so the rows must come
        /// ordered by view.
        /// </summary>
        private DbViews LoadViews(DataAccess dataAccess) {
            DataTable rows = dataAccess.SelectViewColumns();
            DbView view = null;
            DbViews views = new DbViews();
            DbViewColumn column = null;
            DbViewColumns columns = null;
            string currentView = string.Empty;
            foreach (DataRow row in rows.Rows) {
                string viewName = Convert.ToString(row[StringTable.Get("", 764036546)]);
                string owner = Convert.ToString(row[StringTable.Get("", 341832474)]);
                if (currentView != viewName) {
                    view = new DbView(viewName, owner);
                    views.Add(view);
                    columns = new DbViewColumns();
                    view.Columns = columns;
                    currentView = viewName;
                }
                string columnName = Convert.ToString(row[StringTable.Get("", 1603709807)]);
                column = new DbViewColumn(columnName, owner);
                column.OrdinalPosition = Convert.ToInt32(row[StringTable.Get("", 1344745904)]);
                column.DataType = Convert.ToString(row[StringTable.Get("", 1640386157)]);
                column.Length = Convert.ToInt32(row[StringTable.Get("", 1648071121)]);
                column.NumericPrecision = Convert.ToInt32(row[StringTable.Get("", 1416185734)]);
                column.NumericScale = Convert.ToInt32(row[StringTable.Get("", 236501871)]);
                // View columns get an empty Description rather than a value from the result set.
                column.Description = string.Empty;
                columns.Add(column);
            }
            return views;
        }
        
        /// <summary>
        /// Marks table columns using constraint rows already filtered to one table. Each row names
        /// a column, and rows whose column the collection doesn't return are skipped. A row sets at
        /// most one flag, chosen by comparing its type with four looked-up values. Flags from
        /// several rows for one column add up, so a column can be both primary key and foreign key.
        /// </summary>
        private void ApplyConstraints(DbTableColumns columns, DataRow[] constraintRows, DataTable checkRows) {
            foreach (DataRow row in constraintRows) {
                string columnName = Convert.ToString(row[StringTable.Get("", 851809461)]);
                DbTableColumn column = columns[columnName];
                if (column == null) {
                    continue;
                }
                string constraintName = Convert.ToString(row[StringTable.Get("", 820709520)]);
                string constraintType = Convert.ToString(row[StringTable.Get("", 34243700)]);
                if (constraintType != null) {
                    if (constraintType == StringTable.Get("", 877729950)) {
                        column.IsPrimaryKey = true;
                    }
                    else if (constraintType == StringTable.Get("", 1093503854)) {
                        column.IsForeignKey = true;
                    }
                    else if (constraintType == StringTable.Get("", 1346417629)) {
                        column.IsUnique = true;
                    }
                    else if (constraintType == StringTable.Get("", 866149114)) {
                        column.IsCheck = true;
                    }
                }
                // Only a row whose type matches this looked-up value fetches a clause from the
                // check result set, by constraint name. Any other row just turns a null
                // CheckClause into an empty one, so a clause already set is kept. A clause row
                // followed by another row leaves the clause in place. Another row followed by a
                // clause row first sets it empty and then fills it.
                if (constraintType == StringTable.Get("", 321449110)) {
                    DataRow[] clauses = checkRows.Select(StringTable.Get("", 1569796078) + constraintName + StringTable.Get("", 1220952229));
                    // Only the first matching clause row is used. The constraint name goes into
                    // the filter the same way the table name does for constraints.
                    column.CheckClause = Convert.ToString(clauses[0][StringTable.Get("", 300945417)]);
                }
                else if (column.CheckClause == null) {
                    column.CheckClause = string.Empty;
                }
            }
        }
        
        /// <summary>
        /// Builds the project XML in memory: a declaration, a root element with name and guid
        /// attributes taken from the setting, then a settings element and a database element, in
        /// that order. Each of the last two is written only when present, and nothing is written to
        /// disk here.
        /// </summary>
        public XmlDocument CreateProjectDocument(Project project) {
            if (project == null) {
                // A null project is rejected before any document is built.
                throw new NullReferenceException();
            }
            ProjectSetting setting = project.Setting;
            Database database = project.Database;
            XmlDocument document = new XmlDocument();
            // The declaration is built from two looked-up strings with no standalone value. It is
            // appended before the root so it stays the document's first node.
            XmlDeclaration declaration = document.CreateXmlDeclaration(StringTable.Get("", 1011059046), StringTable.Get("", 1869933092), null);
            document.AppendChild(declaration);
            XmlElement root = document.CreateElement(StringTable.Get("", 795526280));
            XmlAttribute nameAttribute = document.CreateAttribute(StringTable.Get("", 1142102113));
            // The null-conditional lets a project without a setting still get both root
            // attributes, carrying a null value.
            nameAttribute.Value = setting?.Name;
            root.Attributes.Append(nameAttribute);
            XmlAttribute guidAttribute = document.CreateAttribute(StringTable.Get("", 1440999085));
            guidAttribute.Value = setting?.Guid;
            root.Attributes.Append(guidAttribute);
            // The root is attached after its attributes are set and before any children, since the
            // settings and database writers append directly to it.
            document.AppendChild(root);
            if (setting != null) {
                this.WriteSettings(setting, document, root);
                // DoEvents lets the Windows Forms message loop handle pending messages between the
                // larger steps, so a UI thread keeps responding while the document grows.
                System.Windows.Forms.Application.DoEvents();
            }
            if (database != null) {
                this.WriteDatabase(database, document, root);
                System.Windows.Forms.Application.DoEvents();
            }
            return document;
        }
        
        /// <summary>
        /// Writes each setting as one child of a single settings element through WriteSetting, in a
        /// fixed order. Flags and the language value are written through ToString. The element is
        /// attached to the parent only after all children are added.
        /// </summary>
        private void WriteSettings(ProjectSetting setting, XmlDocument document, XmlElement parent) {
            XmlElement element = document.CreateElement(StringTable.Get("", 1615622874));
            // The connection string is written only after ConnectionStringCipher transforms it in
            // the Encrypt direction. The file therefore holds the transformed value rather than
            // the string as given.
            string connectionString = ConnectionStringCipher.Transform(setting.ConnectionString, ConnectionStringCipher.Direction.Encrypt);
            this.WriteSetting(document, element, StringTable.Get("", 1428650980), connectionString);
            this.WriteSetting(document, element, StringTable.Get("", 824615646), setting.SPPrefix);
            this.WriteSetting(document, element, StringTable.Get("", 179892874), setting.DALVariableName);
            this.WriteSetting(document, element, StringTable.Get("", 645770093), setting.BELVariableName);
            this.WriteSetting(document, element, StringTable.Get("", 1908325177), setting.BLLVariableName);
            this.WriteSetting(document, element, StringTable.Get("", 2076302548), setting.DALFieldName);
            this.WriteSetting(document, element, StringTable.Get("", 1835471826), setting.BELFieldName);
            this.WriteSetting(document, element, StringTable.Get("", 1469143124), setting.BLLFieldName);
            this.WriteSetting(document, element, StringTable.Get("", 2095334473), setting.DALNamespace);
            this.WriteSetting(document, element, StringTable.Get("", 304490449), setting.BELNamespace);
            this.WriteSetting(document, element, StringTable.Get("", 1837753502), setting.BLLNamespace);
            this.WriteSetting(document, element, StringTable.Get("", 1630186078), setting.RootNamespace);
            this.WriteSetting(document, element, StringTable.Get("", 1319864534), setting.WinUINamespace);
            this.WriteSetting(document, element, StringTable.Get("", 346515951), setting.WebUINamespace);
            this.WriteSetting(document, element, StringTable.Get("", 919153110), setting.GenWinUI.ToString());
            this.WriteSetting(document, element, StringTable.Get("", 740662079), setting.GenWebUI.ToString());
            this.WriteSetting(document, element, StringTable.Get("", 303943406), setting.DALClassNameSuffix);
            this.WriteSetting(document, element, StringTable.Get("", 1560265919), setting.BELClassNameSuffix);
            this.WriteSetting(document, element, StringTable.Get("", 251242050), setting.BLLClassNameSuffix);
            this.WriteSetting(document, element, StringTable.Get("", 265229735), setting.SelectAllSPName);
            this.WriteSetting(document, element, StringTable.Get("", 1487694299), setting.SelectBySPName);
            this.WriteSetting(document, element, StringTable.Get("", 1503650944), setting.DeleteSPName);
            this.WriteSetting(document, element, StringTable.Get("", 242271318), setting.InsertSPName);
            this.WriteSetting(document, element, StringTable.Get("", 1382700697), setting.UpdateSPName);
            this.WriteSetting(document, element, StringTable.Get("", 1973744210), setting.SelectByPKsSPName);
            this.WriteSetting(document, element, StringTable.Get("", 1139713653), setting.DotNetLanguage.ToString());
            this.WriteSetting(document, element, StringTable.Get("", 240553280), setting.OutputPath);
            parent.AppendChild(element);
        }
        
        /// <summary>
        /// Each setting becomes an element with two attributes, one carrying the setting name and
        /// one its value. A null value is passed straight to the attribute.
        /// </summary>
        private void WriteSetting(XmlDocument document, XmlElement parent, string name, string value) {
            XmlElement element = document.CreateElement(StringTable.Get("", 69768105));
            XmlAttribute attribute = document.CreateAttribute(StringTable.Get("", 942986433));
            attribute.Value = name;
            element.Attributes.Append(attribute);
            attribute = document.CreateAttribute(StringTable.Get("", 844859877));
            attribute.Value = value;
            element.Attributes.Append(attribute);
            parent.AppendChild(element);
        }
        
        /// <summary>
        /// Writes the database element with name, owner and code name, then nested tables and views
        /// elements when those collections are set. The element joins the parent only after its
        /// children are built.
        /// </summary>
        private void WriteDatabase(Database database, XmlDocument document, XmlElement parent) {
            XmlElement element = document.CreateElement(StringTable.Get("", 505969008));
            XmlAttribute attribute = document.CreateAttribute(StringTable.Get("", 1900461147));
            attribute.Value = database.Name;
            element.Attributes.Append(attribute);
            attribute = document.CreateAttribute(StringTable.Get("", 619383029));
            attribute.Value = database.Owner;
            element.Attributes.Append(attribute);
            attribute = document.CreateAttribute(StringTable.Get("", 1423816933));
            attribute.Value = database.CodeName;
            element.Attributes.Append(attribute);
            if (database.Tables != null) {
                this.WriteTables(database.Tables, document, element);
                System.Windows.Forms.Application.DoEvents();
            }
            if (database.Views != null) {
                this.WriteViews(database.Views, document, element);
                System.Windows.Forms.Application.DoEvents();
            }
            parent.AppendChild(element);
        }
        
        /// <summary>
        /// Writes one element per table in collection order, with its columns nested inside through
        /// WriteTableColumns. Flags are written as True or False text, which bool.Parse in
        /// ReadTables accepts.
        /// </summary>
        private void WriteTables(DbTables tables, XmlDocument document, XmlElement parent) {
            XmlElement tablesElement = document.CreateElement(StringTable.Get("", 600919379));
            foreach (DbTable table in tables) {
                XmlElement element = document.CreateElement(StringTable.Get("", 1327524760));
                this.AddAttribute(document, element, StringTable.Get("", 1409974874), table.Name);
                this.AddAttribute(document, element, StringTable.Get("", 405274908), table.Owner);
                this.AddAttribute(document, element, StringTable.Get("", 1637645930), table.CodeName);
                this.AddAttribute(document, element, StringTable.Get("", 207983137), table.IsExcluded.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 1082088483), table.GenerateSelectAllSP.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 206039368), table.GenerateSelectBySP.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 1985735179), table.GenerateInsertSP.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 981238458), table.GenerateDeleteSP.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 944778120), table.GenerateUpdateSP.ToString());
                this.WriteTableColumns(table.Columns, document, element);
                tablesElement.AppendChild(element);
            }
            parent.AppendChild(tablesElement);
        }
        
        /// <summary>
        /// Views carry fewer attributes than tables: besides the names, only the exclusion flag and
        /// the select-all flag. Their columns are nested through WriteViewColumns.
        /// </summary>
        private void WriteViews(DbViews views, XmlDocument document, XmlElement parent) {
            XmlElement viewsElement = document.CreateElement(StringTable.Get("", 1059867990));
            foreach (DbView view in views) {
                XmlElement element = document.CreateElement(StringTable.Get("", 1750729230));
                this.AddAttribute(document, element, StringTable.Get("", 1312823849), view.Name);
                this.AddAttribute(document, element, StringTable.Get("", 1041927180), view.Owner);
                this.AddAttribute(document, element, StringTable.Get("", 1194251287), view.CodeName);
                this.AddAttribute(document, element, StringTable.Get("", 53114304), view.IsExcluded.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 352841775), view.GenerateSelectAllSP.ToString());
                this.WriteViewColumns(view.Columns, document, element);
                viewsElement.AppendChild(element);
            }
            parent.AppendChild(viewsElement);
        }
        
        /// <summary>
        /// Writes every table column with all of its loaded and constraint data. Integers are
        /// written via ToString so int.Parse in ReadTableColumn can read them back.
        /// </summary>
        private void WriteTableColumns(DbTableColumns columns, XmlDocument document, XmlElement parent) {
            XmlElement columnsElement = document.CreateElement(StringTable.Get("", 1838678159));
            foreach (DbTableColumn column in columns) {
                XmlElement element = document.CreateElement(StringTable.Get("", 730219439));
                this.AddAttribute(document, element, StringTable.Get("", 892975382), column.Name);
                this.AddAttribute(document, element, StringTable.Get("", 1791934546), column.Owner);
                this.AddAttribute(document, element, StringTable.Get("", 139742700), column.CodeName);
                this.AddAttribute(document, element, StringTable.Get("", 1124449336), column.IsExcluded.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 624283247), column.OrdinalPosition.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 892792593), column.DataType);
                this.AddAttribute(document, element, StringTable.Get("", 1288942148), column.Length.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 1882067919), column.NumericPrecision.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 1548282360), column.NumericScale.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 1114096015), column.DefaultValue);
                this.AddAttribute(document, element, StringTable.Get("", 898725541), column.Description);
                this.AddAttribute(document, element, StringTable.Get("", 1722502160), column.IsNullable.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 2006534443), column.IsComputed.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 2074912027), column.IsIdentity.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 892485393), column.IsPrimaryKey.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 797090508), column.IsForeignKey.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 1157134993), column.IsUnique.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 1470601855), column.IsCheck.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 1078757291), column.CheckClause);
                columnsElement.AppendChild(element);
            }
            parent.AppendChild(columnsElement);
        }
        
        /// <summary>
        /// View columns keep only their names, exclusion flag, position and type sizes, which is
        /// exactly what ReadViewColumn reads back.
        /// </summary>
        private void WriteViewColumns(DbViewColumns columns, XmlDocument document, XmlElement parent) {
            XmlElement columnsElement = document.CreateElement(StringTable.Get("", 1111881397));
            foreach (DbViewColumn column in columns) {
                XmlElement element = document.CreateElement(StringTable.Get("", 2045883922));
                this.AddAttribute(document, element, StringTable.Get("", 1175324572), column.Name);
                this.AddAttribute(document, element, StringTable.Get("", 140476583), column.Owner);
                this.AddAttribute(document, element, StringTable.Get("", 1391559063), column.CodeName);
                this.AddAttribute(document, element, StringTable.Get("", 1507151615), column.IsExcluded.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 1339740850), column.OrdinalPosition.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 18676106), column.DataType);
                this.AddAttribute(document, element, StringTable.Get("", 1210347966), column.Length.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 1649551370), column.NumericPrecision.ToString());
                this.AddAttribute(document, element, StringTable.Get("", 1984548274), column.NumericScale.ToString());
                columnsElement.AppendChild(element);
            }
            parent.AppendChild(columnsElement);
        }
        
        /// <summary>
        /// Shared helper for the table, view and column writers; it creates a named attribute, sets
        /// its text and appends it to the element.
        /// </summary>
        private void AddAttribute(XmlDocument document, XmlElement element, string name, string value) {
            XmlAttribute attribute = document.CreateAttribute(name);
            attribute.Value = value;
            element.Attributes.Append(attribute);
        }
        
        /// <summary>
        /// Reads a saved project file into a new Project, settings first and then the database.
        /// XmlResolver is set to null before Load so the parser does not fetch external resources
        /// such as a referenced DTD.
        /// </summary>
        public Project LoadProject(string path) {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(path);
            XmlElement root = document.DocumentElement;
            Project project = new Project();
            this.ReadSettings(root, project);
            this.ReadDatabase(root, project);
            return project;
        }
        
        /// <summary>
        /// Expects the database node to exist with its name, owner and code name attributes;
        /// SelectSingleNode takes the first match. The Database is attached to the project before
        /// its tables and views are read into it.
        /// </summary>
        private void ReadDatabase(XmlElement root, Project project) {
            XmlNode node = root.SelectSingleNode(StringTable.Get("", 1379046096));
            // Name and owner go to the constructor, and the code name is set afterwards.
            Database database = new Database(node.Attributes[StringTable.Get("", 808495521)].Value, node.Attributes[StringTable.Get("", 1792525604)].Value);
            database.CodeName = node.Attributes[StringTable.Get("", 1482469873)].Value;
            project.Database = database;
            this.ReadTables(root, database);
            this.ReadViews(root, database);
        }
        
        /// <summary>
        /// Selects the table nodes by XPath from the root element and rebuilds each DbTable,
        /// parsing its flags with bool.Parse. That call accepts True or False in any letter case
        /// and throws FormatException on any other text. Each table is added to the collection
        /// before its columns are read. The collection replaces database.Tables only after every
        /// table has been read, so a failure partway leaves the earlier value.
        /// </summary>
        private void ReadTables(XmlElement root, Database database) {
            DbTables tables = new DbTables();
            XmlNodeList nodes = root.SelectNodes(StringTable.Get("", 217086329));
            foreach (XmlNode node in nodes) {
                // Name and owner go to the DbTable constructor; every other value is assigned from
                // attribute text.
                DbTable table = new DbTable(node.Attributes[StringTable.Get("", 964744938)].Value, node.Attributes[StringTable.Get("", 836228089)].Value);
                table.CodeName = node.Attributes[StringTable.Get("", 924637660)].Value;
                table.IsExcluded = bool.Parse(node.Attributes[StringTable.Get("", 956346386)].Value);
                table.GenerateSelectAllSP = bool.Parse(node.Attributes[StringTable.Get("", 947385263)].Value);
                table.GenerateSelectBySP = bool.Parse(node.Attributes[StringTable.Get("", 370869324)].Value);
                table.GenerateInsertSP = bool.Parse(node.Attributes[StringTable.Get("", 1219779660)].Value);
                table.GenerateDeleteSP = bool.Parse(node.Attributes[StringTable.Get("", 486049666)].Value);
                table.GenerateUpdateSP = bool.Parse(node.Attributes[StringTable.Get("", 918468364)].Value);
                tables.Add(table);
                this.ReadTableColumns(root, database, table);
            }
            database.Tables = tables;
        }
        
        /// <summary>
        /// Mirrors ReadTables for views, reading only the exclusion and select-all flags.
        /// database.Views is assigned once all views have been read.
        /// </summary>
        private void ReadViews(XmlElement root, Database database) {
            DbViews views = new DbViews();
            XmlNodeList nodes = root.SelectNodes(StringTable.Get("", 629720817));
            foreach (XmlNode node in nodes) {
                DbView view = new DbView(node.Attributes[StringTable.Get("", 2024668893)].Value, node.Attributes[StringTable.Get("", 797435060)].Value);
                view.CodeName = node.Attributes[StringTable.Get("", 1899905240)].Value;
                view.IsExcluded = bool.Parse(node.Attributes[StringTable.Get("", 518630931)].Value);
                view.GenerateSelectAllSP = bool.Parse(node.Attributes[StringTable.Get("", 1776608270)].Value);
                views.Add(view);
                this.ReadViewColumns(root, database, view);
            }
            database.Views = views;
        }
        
        /// <summary>
        /// Finds this table's column nodes with an XPath built around the table's Name, so columns
        /// attach to a table by name alone. The rebuilt collection, in document order, is then
        /// assigned to the table.
        /// </summary>
        private void ReadTableColumns(XmlElement root, Database database, DbTable table) {
            DbTableColumns columns = new DbTableColumns();
            string xpath = StringTable.Get("", 783416292) + table.Name + StringTable.Get("", 19869335);
            XmlNodeList nodes = root.SelectNodes(xpath);
            foreach (XmlNode node in nodes) {
                DbTableColumn column = this.ReadTableColumn(node);
                columns.Add(column);
            }
            table.Columns = columns;
        }
        
        /// <summary>
        /// Works like ReadTableColumns for a view, building the XPath around the view's Name.
        /// </summary>
        private void ReadViewColumns(XmlElement root, Database database, DbView view) {
            DbViewColumns columns = new DbViewColumns();
            XmlNodeList nodes = root.SelectNodes(StringTable.Get("", 247879989) + view.Name + StringTable.Get("", 1357195480));
            foreach (XmlNode node in nodes) {
                DbViewColumn column = this.ReadViewColumn(node);
                columns.Add(column);
            }
            view.Columns = columns;
        }
        
        /// <summary>
        /// Rebuilds one table column from its attributes, setting again each property that
        /// WriteTableColumns writes. int.Parse and bool.Parse throw FormatException on text they
        /// cannot parse.
        /// </summary>
        private DbTableColumn ReadTableColumn(XmlNode node) {
            DbTableColumn column = new DbTableColumn(node.Attributes[StringTable.Get("", 1378862810)].Value, node.Attributes[StringTable.Get("", 1812660645)].Value);
            column.CodeName = node.Attributes[StringTable.Get("", 896657107)].Value;
            column.IsExcluded = bool.Parse(node.Attributes[StringTable.Get("", 186863891)].Value);
            column.OrdinalPosition = int.Parse(node.Attributes[StringTable.Get("", 1081100494)].Value);
            column.DataType = node.Attributes[StringTable.Get("", 1496023379)].Value;
            column.Length = int.Parse(node.Attributes[StringTable.Get("", 591283037)].Value);
            column.NumericPrecision = int.Parse(node.Attributes[StringTable.Get("", 1191304102)].Value);
            column.NumericScale = int.Parse(node.Attributes[StringTable.Get("", 1378149011)].Value);
            column.IsNullable = bool.Parse(node.Attributes[StringTable.Get("", 1721719918)].Value);
            column.DefaultValue = node.Attributes[StringTable.Get("", 304869884)].Value;
            column.Description = node.Attributes[StringTable.Get("", 2138800685)].Value;
            column.IsComputed = bool.Parse(node.Attributes[StringTable.Get("", 1720846790)].Value);
            column.IsIdentity = bool.Parse(node.Attributes[StringTable.Get("", 1218241188)].Value);
            column.IsPrimaryKey = bool.Parse(node.Attributes[StringTable.Get("", 996493165)].Value);
            column.IsForeignKey = bool.Parse(node.Attributes[StringTable.Get("", 214048654)].Value);
            column.IsUnique = bool.Parse(node.Attributes[StringTable.Get("", 189428602)].Value);
            column.IsCheck = bool.Parse(node.Attributes[StringTable.Get("", 1860408035)].Value);
            column.CheckClause = node.Attributes[StringTable.Get("", 118827500)].Value;
            return column;
        }
        
        /// <summary>
        /// Rebuilds a view column from the same nine values WriteViewColumns writes. Description is
        /// not read, so it keeps whatever DbViewColumn's constructor gives it.
        /// </summary>
        private DbViewColumn ReadViewColumn(XmlNode node) {
            DbViewColumn column = new DbViewColumn(node.Attributes[StringTable.Get("", 1670054034)].Value, node.Attributes[StringTable.Get("", 1071054620)].Value);
            column.CodeName = node.Attributes[StringTable.Get("", 1955599601)].Value;
            column.IsExcluded = bool.Parse(node.Attributes[StringTable.Get("", 1102002290)].Value);
            column.OrdinalPosition = int.Parse(node.Attributes[StringTable.Get("", 1225711401)].Value);
            column.DataType = node.Attributes[StringTable.Get("", 683925334)].Value;
            column.Length = int.Parse(node.Attributes[StringTable.Get("", 1859890050)].Value);
            column.NumericPrecision = int.Parse(node.Attributes[StringTable.Get("", 593128216)].Value);
            column.NumericScale = int.Parse(node.Attributes[StringTable.Get("", 197508991)].Value);
            return column;
        }
    }
}
