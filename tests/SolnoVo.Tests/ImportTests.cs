/*
 * Reads the sample database through the wizard, DataAccess and ProjectStore and checks what comes
 * back. It covers the database list, a refused login, the imported tables, views, columns and
 * constraints, and the raw key and column queries. Each test connects to Sample.Server with the
 * sample login.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using SolnoVo.DbSchema;
using Xunit;

namespace SolnoVo.Tests
{
	public class ImportTests
	{
		[Fact]
		public void WizardListsTheServersDatabases()
		{
			using (SolnoVoWizard dialog = new SolnoVoWizard())
			{
				dialog.serverBox.Text = Sample.Server;
				dialog.userNameBox.Text = Sample.User;
				dialog.passwordBox.Text = Sample.Password;
				// Sample.Call finds the non-public handler by reflection, so the list is filled as
				// when the user opens the drop-down, without the form being shown.
				Sample.Call(dialog, "databaseComboBox_DropDown", dialog, EventArgs.Empty);
				string[] databases = dialog.databaseComboBox.Items.Cast<string>().ToArray();
				Assert.Contains("master", databases);
				Assert.Contains(Sample.Database, databases);
			}
		}

		[Fact]
		public void WrongPasswordIsRefused()
		{
			DataAccess dataAccess = new DataAccess(new ConnectionStringBuilder(Sample.Server, "master", Sample.User, "wrong"));
			// Only the password is wrong, so the SqlException must come from the login itself, and
			// its message must name the user.
			SqlException refusal = Assert.Throws<SqlException>(() => dataAccess.SelectDatabases());
			Assert.Contains("Login failed for user 'sample'", refusal.Message);
		}

		[Fact]
		public void PopulateDatabaseReadsTablesViewsColumnsAndConstraints()
		{
			Database database = Sample.Import().Database;
			// The expected order is by name, with Region among the others though it belongs to the
			// sales schema.
			Assert.Equal(new[] { "Customer", "OrderLine", "Product", "Region", "SalesOrder" }, database.Tables.Cast<DbTable>().Select(t => t.Name));
			Assert.Equal("CustomerOrders", database.Views[0].Name);
			Assert.Equal(new[] { "CompanyName", "OrderID", "OrderDate" }, database.Views[0].Columns.Cast<DbViewColumn>().Select(c => c.Name));
			Assert.Equal("datetime", database.Views[0].Columns[2].DataType);

			DbTable customer = database.Tables["Customer"];
			Assert.Equal("dbo", customer.Owner);
			DbTableColumn id = customer.Columns["CustomerID"];
			Assert.True(id.IsPrimaryKey && id.IsIdentity && !id.IsNullable);
			// An int column is expected with precision 10 and scale 0.
			Assert.Equal(new object[] { "int", 10, 0 }, new object[] { id.DataType, id.NumericPrecision, id.NumericScale });
			DbTableColumn company = customer.Columns["CompanyName"];
			Assert.Equal(new object[] { "nvarchar", 40, 2, false, "The registered name of the company" },
				new object[] { company.DataType, company.Length, company.OrdinalPosition, company.IsNullable, company.Description });
			Assert.True(customer.Columns["ContactName"].IsNullable);
			Assert.True(customer.Columns["Email"].IsUnique);
			Assert.Equal("varchar", customer.Columns["Email"].DataType);
			// The default is expected as the catalogue stores it, wrapped in parentheses, not as
			// the bare literal.
			Assert.Equal(new object[] { "char", 2, "('NL')" }, new object[] { customer.Columns["Country"].DataType, customer.Columns["Country"].Length, customer.Columns["Country"].DefaultValue });
			Assert.Equal("bit", customer.Columns["IsActive"].DataType);

			DbTable product = database.Tables["Product"];
			DbTableColumn price = product.Columns["UnitPrice"];
			Assert.Equal(new object[] { "decimal", 10, 2, true }, new object[] { price.DataType, price.NumericPrecision, price.NumericScale, price.IsCheck });
			Assert.Equal("([UnitPrice] >= (0))", price.CheckClause);
			Assert.Equal("money", product.Columns["ListPrice"].DataType);
			Assert.Equal("uniqueidentifier", product.Columns["RowGuid"].DataType);

			DbTable line = database.Tables["OrderLine"];
			Assert.Equal(new[] { "OrderID", "LineNumber" }, line.PrimaryKeyColumns.Cast<DbTableColumn>().Select(c => c.Name));
			Assert.True(line.Columns["OrderID"].IsForeignKey && line.Columns["ProductID"].IsForeignKey);
			Assert.False(line.Columns["Quantity"].IsForeignKey);
			// a column with a check and another constraint keeps its check clause
			Assert.True(line.Columns["LineNumber"].IsCheck);
			Assert.Equal("([LineNumber] > 0)", line.Columns["LineNumber"].CheckClause);
			// OrderID is part of the composite key but not an identity, so identity must not be
			// inferred from the primary key.
			Assert.False(line.Columns["OrderID"].IsIdentity);

			// a table outside the default schema
			DbTable region = database.Tables["Region"];
			Assert.Equal("sales", region.Owner);
			Assert.True(region.Columns["RegionID"].IsIdentity);
			Assert.Equal("The name of the sales region", region.Columns["Name"].Description);
		}

		[Fact]
		public void KeyAndColumnQueriesReadTheServersCatalogue()
		{
			DataAccess dataAccess = new DataAccess(new ConnectionStringBuilder(Sample.ConnectionString));
			DataTable keys = dataAccess.SelectForeignKeys(Sample.Database);
			DataRow productKey = keys.Select("TABLE_NAME = 'OrderLine' AND COLUMN_NAME = 'ProductID'").Single();
			Assert.Equal(new object[] { "Product", "ProductID" }, new[] { productKey["REFERENCED_TABLE_NAME"], productKey["REFERENCED_COLUMN_NAME"] });
			// Customer.CustomerID, a primary key, must yield no row here, so the key query must
			// not list primary keys by themselves.
			Assert.Empty(keys.Select("TABLE_NAME = 'Customer' AND COLUMN_NAME = 'CustomerID'"));
			Assert.Single(keys.Select("TABLE_NAME = 'Customer' AND COLUMN_NAME = 'Email'"));

			DataTable columns = dataAccess.SelectColumns(Sample.Database);
			DataRow regionId = columns.Select("TABLE_NAME = 'Region' AND COLUMN_NAME = 'RegionID'").Single();
			// The casts throw unless IS_PRIMARYKEY and IS_IDENTITY come back as booleans, so these
			// checks also fix the column types of the query's result.
			Assert.True((bool)regionId["IS_PRIMARYKEY"] && (bool)regionId["IS_IDENTITY"]);
			DataRow lineNumber = columns.Select("TABLE_NAME = 'OrderLine' AND COLUMN_NAME = 'LineNumber'").Single();
			// LineNumber is a key column without identity, the opposite case to RegionID.
			Assert.True((bool)lineNumber["IS_PRIMARYKEY"] && !(bool)lineNumber["IS_IDENTITY"]);
			Assert.False((bool)columns.Select("TABLE_NAME = 'Customer' AND COLUMN_NAME = 'Email'").Single()["IS_PRIMARYKEY"]);
		}
	}
}
