/*
 * Saves an imported project to XML, loads it back and compares the two. It also checks that the
 * connection string cipher hides the password and still restores the original text.
 */
using System.IO;
using SolnoVo.DbSchema;
using Xunit;

namespace SolnoVo.Tests
{
	public class ProjectFileTests
	{
		[Fact]
		public void SavedProjectLoadsBackEqual()
		{
			Project project = Sample.Import();
			ProjectSetting setting = project.Setting;
			setting.DotNetLanguage = eDotNetLanguage.VisualBasic;
			setting.GenWinUI = false;
			setting.GenWebUI = true;
			setting.OutputPath = "/tmp/out";
			// Every other writable string setting gets its own name plus X, so each holds a
			// distinct value. A setting lost or swapped on save or load then changes the XML.
			foreach (System.Reflection.PropertyInfo property in typeof(ProjectSetting).GetProperties())
				if (property.PropertyType == typeof(string) && property.CanWrite && property.Name != "ConnectionString" && property.Name != "FilePath" && property.Name != "OutputPath")
					property.SetValue(setting, property.Name + "X", null);
			project.Database.CodeName = "Shop";
			project.Database.Tables[0].IsExcluded = true;
			project.Database.Tables[1].GenerateDeleteSP = false;
			project.Database.Tables[1].Columns[2].CodeName = "Renamed";
			project.Database.Tables[1].Columns[3].IsExcluded = true;
			project.Database.Views[0].IsExcluded = true;
			project.Database.Views[0].Columns[0].CodeName = "Company";
			string path = Path.Combine(Path.GetTempPath(), "solnovo-roundtrip.trproj");
			ProjectStore store = new ProjectStore();
			string saved = store.CreateProjectDocument(project).OuterXml;
			File.WriteAllText(path, saved);

			Project loaded = store.LoadProject(path);

			// Writing the loaded project again must give the very same XML, so any change above
			// that save or load drops shows as a difference.
			Assert.Equal(saved, store.CreateProjectDocument(loaded).OuterXml);
			Assert.Equal(setting.ConnectionString, loaded.Setting.ConnectionString);
			Assert.Equal(eDotNetLanguage.VisualBasic, loaded.Setting.DotNetLanguage);
			Assert.Equal("Renamed", loaded.Database.Tables[1].Columns[2].CodeName);
			// The saved file must not hold the password in plain text.
			Assert.DoesNotContain(Sample.Password, File.ReadAllText(path));
		}

		[Fact]
		public void CipherHidesAndRestoresTheConnectionString()
		{
			string encrypted = ConnectionStringCipher.Transform(Sample.ConnectionString, ConnectionStringCipher.Direction.Encrypt);
			Assert.NotEqual(Sample.ConnectionString, encrypted);
			Assert.DoesNotContain(Sample.Password, encrypted);
			Assert.Equal(Sample.ConnectionString, ConnectionStringCipher.Transform(encrypted, ConnectionStringCipher.Direction.Decrypt));
		}
	}
}
