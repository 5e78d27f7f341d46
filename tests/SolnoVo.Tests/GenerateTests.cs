/*
 * Generates code from the imported sample database into a temporary folder and checks chosen files
 * and their contents. For C# and Visual Basic it also builds the generated solution with dotnet.
 * Every test starts from Sample.Import, which reads the sample database, so that database must be
 * reachable.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using SolnoVo.DbSchema;
using Xunit;

namespace SolnoVo.Tests
{
	public class GenerateTests
	{
		static string Generate(Project project, string name)
		{
			string output = Path.Combine(Path.GetTempPath(), "solnovo-" + name);
			// Deleting an earlier output first keeps files from a previous run from satisfying the
			// existence checks.
			if (Directory.Exists(output))
				Directory.Delete(output, true);
			project.Setting.OutputPath = output;
			using (StatusConsole console = new StatusConsole())
			{
				new ProjectGenerator().GenerateWithTemplates(MainForm.BasePath, project, console);
				// The console must report completion, or the test fails before any generated file
				// is checked.
				Assert.Contains("Generation complete.", console.Text);
			}
			return output;
		}

		internal static void AssertBuilds(string solution)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet", "build \"" + solution + "\" -nologo");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			// The child build starts without these MSBuild variables, so paths set in the test
			// process's environment do not steer which MSBuild it uses.
			foreach (string variable in new[] { "MSBUILD_EXE_PATH", "MSBuildExtensionsPath", "MSBuildSDKsPath" })
				start.EnvironmentVariables.Remove(variable);
			using (Process build = Process.Start(start))
			{
				// Reading all output before WaitForExit keeps a full redirected pipe from blocking
				// the build while the test waits on it.
				string log = build.StandardOutput.ReadToEnd();
				build.WaitForExit();
				// A failed build puts its whole log into the assertion message.
				Assert.True(build.ExitCode == 0, log);
			}
		}

		[Fact]
		public void GeneratedCSharpSolutionBuilds()
		{
			Project project = Sample.Import();
			string output = Generate(project, "csharp");
			Assert.True(File.Exists(Path.Combine(output, "WinUI", "Forms", "OrderLineEditForm.cs")));
			Assert.Contains("usp_OrderLine_SelectByPKs", File.ReadAllText(Path.Combine(output, "DAL", "Sql", "StoredProcedures.sql")));
			AssertBuilds(Path.Combine(output, "SampleShop.sln"));
		}

		[Fact]
		public void GeneratedVisualBasicSolutionBuilds()
		{
			Project project = Sample.Import();
			project.Setting.DotNetLanguage = eDotNetLanguage.VisualBasic;
			string output = Generate(project, "vbnet");
			Assert.True(File.Exists(Path.Combine(output, "WinUI", "Forms", "OrderLineEditForm.vb")));
			Assert.True(File.Exists(Path.Combine(output, "DAL", "AssemblyInfo.vb")));
			Assert.Empty(Directory.GetFiles(output, "*.cs", SearchOption.AllDirectories));
			AssertBuilds(Path.Combine(output, "SampleShop.sln"));
		}

		[Fact]
		public void ExcludedItemsAndWinUIOffLeaveNoTrace()
		{
			Project project = Sample.Import();
			project.Setting.GenWinUI = false;
			project.Database.Tables["Product"].IsExcluded = true;
			project.Database.Views["CustomerOrders"].IsExcluded = true;
			project.Database.Tables["Customer"].Columns["ContactName"].IsExcluded = true;
			// Generating twice into the same name makes the assertions see a repeated run, whose
			// folder Generate deletes first.
			Generate(project, "excluded");
			string output = Generate(project, "excluded");
			Assert.False(Directory.Exists(Path.Combine(output, "WinUI")));
			// Besides the output itself, generation must leave no Temp folder under
			// MainForm.BasePath.
			Assert.False(Directory.Exists(Path.Combine(MainForm.BasePath, "Temp")));
			string[] files = Directory.GetFiles(output, "*", SearchOption.AllDirectories);
			Assert.Contains(files, f => f.EndsWith("SalesOrderData.cs"));
			Assert.DoesNotContain(files, f => Path.GetFileName(f).StartsWith("Product") || Path.GetFileName(f).StartsWith("CustomerOrders"));
			string all = string.Concat(files.Select(File.ReadAllText));
			Assert.DoesNotContain("usp_Product_", all);
			Assert.DoesNotContain("ContactName", all);
			Assert.DoesNotContain("WinUI", File.ReadAllText(Path.Combine(output, "SampleShop.sln")));
		}
	}
}
