/*
 * Builds a generated solution on disk from a database project and a set of templates.
 * GenerateWithTemplates prepares a working template folder and a shared template engine. It then
 * works through fixed stages in order: a project-wide DAL file, entity layer, data access layer,
 * business logic layer, an optional WinForms UI, files shared by every layer, and solution-level
 * files. Each rendered stage copies a source template into the working folder under a new GUID
 * name, fills a fresh Hashtable of variables, renders through RenderTemplate and saves the text
 * with WriteToFile. Per-table and per-view stages repeat the render once for each entry of the
 * database's available tables or views. Some outputs are not rendered at all but copied verbatim
 * from the template base path into the output folders.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using SolnoVo.DbSchema;

namespace SolnoVo
{
	
	///<summary>
	///Generates the source code of a project from its templates.
	///</summary>
	public class ProjectGenerator
	{
		
		#region Class methods
		
		private const string TemplateExtension = ".tpl";
		private const string TemplateFolder = "Templates";
		private const string TempFolder = "Temp";

		/// <summary>
		/// Generates from the templates.
		/// </summary>
		/// <param name="templateBasePath">The base path in which to search for templates.</param>
		/// <param name="dbProject">The database project.</param>
		/// <param name="statusConsole">The console that shows the progress.</param>
		public void GenerateWithTemplates(string templateBasePath, Project dbProject, StatusConsole statusConsole)
		{
			// The start time is subtracted at the very end to report elapsed time. Every stage
			// below runs synchronously inside this call, so the figure covers all rendering,
			// copying and post-processing.
			DateTime startTime = DateTime.Now;
			// A full collection is forced once here before any work starts, and once more after
			// post-processing.
			GC.Collect();

			// Setting supplies every output path, namespace, name flag and class-name helper used
			// below. Database supplies the table and view collections that drive the per-entry
			// loops.
			ProjectSetting setting = dbProject.Setting;
			DbSchema.Database database = dbProject.Database;
			// These locals are shared by every stage and reassigned before each use. Any new stage
			// must set each one it reads, or it would pick up a value left by the stage before it.
			bool csharp;
			string templateName;
			string workingTemplate;
			string outputDirectory;
			string outputFile;
			string sourceFile;
			string targetFile;
			Hashtable variables;
			StringBuilder output;

			// Clearing the console first means the progress lines that follow describe only this
			// run.
			statusConsole.Text = string.Empty;
			statusConsole.WriteLine(StringLookup.Get("", 230816718));
			statusConsole.WriteLine(StringLookup.Get("", 1348233800));

			// Two folders are derived from the base path: the source folder holding the original
			// templates, and the working folder the engine renders from. Templates are never
			// rendered in place; each one is copied from the first folder to the second before
			// use.
			string templateSourcePath = Path.Combine(templateBasePath, StringLookup.Get("", 186036283));
			string workingTemplatePath = Path.Combine(templateBasePath, StringLookup.Get("", 1150594131));
			// The engine name and template directory are static settings on TemplateEngineHost, so
			// they must be set before CreateEngine. RenderTemplate calls CreateEngine again when
			// it needs a replacement engine, and relies on these same settings.
			TemplateEngineHost.EngineName = StringLookup.Get("", 1381253268);
			TemplateEngineHost.TemplateDirectory = workingTemplatePath;
			TemplateEngine engine = TemplateEngineHost.CreateEngine();

			// Directory.CreateDirectory also creates any missing parent folders. The Exists check
			// only skips a call that would otherwise do nothing.
			if (!Directory.Exists(workingTemplatePath))
				Directory.CreateDirectory(workingTemplatePath);
			if (!Directory.Exists(Path.Combine(workingTemplatePath, StringLookup.Get("", 2002778737))))
				Directory.CreateDirectory(Path.Combine(workingTemplatePath, StringLookup.Get("", 283249381)));

			// Overwrite is enabled, so a copy left by an earlier run is replaced. Both this file
			// and the extracted resource are in the working folder before the first render starts.
			File.Copy(Path.Combine(templateBasePath, StringLookup.Get("", 562997393)),
				Path.Combine(workingTemplatePath, StringLookup.Get("", 1792811147)), true);
			// Writes the named embedded resource into the working folder; see ExtractResource for
			// how the bytes are copied.
			ExtractResource(StringLookup.Get("", 444577347), workingTemplatePath);
			statusConsole.WriteLine(StringLookup.Get("", 332180675));
			statusConsole.WriteLine(StringLookup.Get("", 226900525));

			//Project wide file in the DAL
			templateName = StringLookup.Get("", 482493747);
			// Each working copy gets a fresh GUID-based name, so File.Copy without overwrite never
			// meets an existing file. This holds even though earlier copies stay in the folder and
			// the same source may be copied more than once.
			workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 1906748633);
			// The copy goes into the folder configured as TemplateDirectory, and only the bare
			// working file name is handed to the engine.
			File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
			// Every render gets its own Hashtable of objects the template may reference; this
			// stage exposes the whole project under one key.
			variables = new Hashtable();
			variables.Add(StringLookup.Get("", 406869799), dbProject);
			// The engine is passed by reference, so if RenderTemplate has to replace it, every
			// later stage uses the replacement.
			output = this.RenderTemplate(ref engine, workingTemplate, variables);
			// This output lands in a subfolder of the DAL namespace folder under OutputPath;
			// CreateDirectory builds both levels if needed.
			outputDirectory = Path.Combine(setting.OutputPath, setting.DALNamespace);
			outputDirectory = Path.Combine(outputDirectory, StringLookup.Get("", 503065427));
			Directory.CreateDirectory(outputDirectory);
			outputFile = Path.Combine(outputDirectory, StringLookup.Get("", 987921500));
			// WriteToFile overwrites, so regenerating into the same OutputPath replaces earlier
			// files instead of appending to them.
			WriteToFile(outputFile, output.ToString());
			statusConsole.WriteLine(StringLookup.Get("", 1449105210));
			statusConsole.WriteLine(StringLookup.Get("", 291916685));

			// Business Entity Layer
			csharp = setting.DotNetLanguage == eDotNetLanguage.CSharp;
			// Any DotNetLanguage value other than CSharp selects the second template name. The
			// same flag picks the output file suffix inside the loop.
			templateName = csharp ? StringLookup.Get("", 829868257) : StringLookup.Get("", 1311018485);
			workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 1585603111);
			File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
			// Entity classes are written into the folder named after the BEL namespace, directly
			// under OutputPath.
			outputDirectory = Path.Combine(setting.OutputPath, setting.BELNamespace);
			Directory.CreateDirectory(outputDirectory);
			// Produces one file per available table. With three tables, the template renders three
			// times, each with the same setting and a different table, giving three files named by
			// GetBELClassName. If two tables map to the same class name, the later write replaces
			// the earlier file. With no tables the folder is still created, but nothing is written
			// to it.
			foreach (DbTable table in database.AvailableTables)
			{
				// A new Hashtable is needed on each pass, because Hashtable.Add throws when the
				// key is already present, and the same two keys are added for every table.
				variables = new Hashtable();
				variables.Add(StringLookup.Get("", 744320663), setting);
				variables.Add(StringLookup.Get("", 1792594030), table);
				output = this.RenderTemplate(ref engine, workingTemplate, variables);
				if (csharp)
					outputFile = Path.Combine(outputDirectory, setting.GetBELClassName(table) + StringLookup.Get("", 1188057806));
				else
					outputFile = Path.Combine(outputDirectory, setting.GetBELClassName(table) + StringLookup.Get("", 1436693846));
				WriteToFile(outputFile, output.ToString());
			}

			// After the per-table files, one aggregate entity file is rendered from the whole
			// project. It is named after the BEL namespace itself; for example, a namespace
			// Shop.Entities gives Shop.Entities followed by the looked-up suffix.
			templateName = csharp ? StringLookup.Get("", 267478979) : StringLookup.Get("", 952688536);
			workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 74752440);
			File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
			outputDirectory = Path.Combine(setting.OutputPath, setting.BELNamespace);
			Directory.CreateDirectory(outputDirectory);
			variables = new Hashtable();
			variables.Add(StringLookup.Get("", 544788106), dbProject);
			output = this.RenderTemplate(ref engine, workingTemplate, variables);
			if (csharp)
				outputFile = Path.Combine(outputDirectory, setting.BELNamespace + StringLookup.Get("", 412936808));
			else
				outputFile = Path.Combine(outputDirectory, setting.BELNamespace + StringLookup.Get("", 1557463930));
			WriteToFile(outputFile, output.ToString());
			statusConsole.WriteLine(StringLookup.Get("", 1257758923));
			statusConsole.WriteLine(StringLookup.Get("", 259223298));

			// DAL
			templateName = csharp ? StringLookup.Get("", 750673886) : StringLookup.Get("", 1807857639);
			// Data access stage: this template sees only the setting, not the project or any
			// table.
			workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 1106759364);
			File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
			outputDirectory = Path.Combine(setting.OutputPath, setting.DALNamespace);
			Directory.CreateDirectory(outputDirectory);
			variables = new Hashtable();
			variables.Add(StringLookup.Get("", 483416695), setting);
			// The file name here comes entirely from the lookup and does not depend on the
			// project, so every generated solution gets the same name for this file.
			output = this.RenderTemplate(ref engine, workingTemplate, variables);
			if (csharp)
				outputFile = Path.Combine(outputDirectory, StringLookup.Get("", 1583518675));
			else
				outputFile = Path.Combine(outputDirectory, StringLookup.Get("", 1791717570));
			WriteToFile(outputFile, output.ToString());

			// This fixed file is copied, not rendered, from the template base path into the DAL
			// folder, with the source chosen by language. Overwrite is enabled, and the folder is
			// created just before the copy.
			if (csharp)
			{
				sourceFile = Path.Combine(templateBasePath, StringLookup.Get("", 1493511549));
				targetFile = Path.Combine(setting.OutputPath, setting.DALNamespace);
				targetFile = Path.Combine(targetFile, StringLookup.Get("", 118164088));
			}
			else
			{
				sourceFile = Path.Combine(templateBasePath, StringLookup.Get("", 985701908));
				targetFile = Path.Combine(setting.OutputPath, setting.DALNamespace);
				targetFile = Path.Combine(targetFile, StringLookup.Get("", 833521620));
			}
			outputDirectory = Path.Combine(setting.OutputPath, setting.DALNamespace);
			Directory.CreateDirectory(outputDirectory);
			// A missing source file makes File.Copy throw. That stops the whole run partway, and
			// files already written stay on disk.
			File.Copy(sourceFile, targetFile, true);

			templateName = csharp ? StringLookup.Get("", 1018152865) : StringLookup.Get("", 918132915);
			workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 182440127);
			File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
			outputDirectory = Path.Combine(setting.OutputPath, setting.DALNamespace);
			Directory.CreateDirectory(outputDirectory);
			variables = new Hashtable();
			// The project-wide DAL file receives the whole project and is named after the DAL
			// namespace, in the same way as the aggregate entity file.
			variables.Add(StringLookup.Get("", 1898679235), dbProject);
			output = this.RenderTemplate(ref engine, workingTemplate, variables);
			if (csharp)
				outputFile = Path.Combine(outputDirectory, setting.DALNamespace + StringLookup.Get("", 1050233109));
			else
				outputFile = Path.Combine(outputDirectory, setting.DALNamespace + StringLookup.Get("", 265269384));
			WriteToFile(outputFile, output.ToString());

			//DAL table interfaces
			templateName = csharp ? StringLookup.Get("", 2016159545) : StringLookup.Get("", 669909842);
			workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 1250966973);
			File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
			outputDirectory = Path.Combine(setting.OutputPath, setting.DALNamespace);
			// Table interfaces go into a subfolder of the DAL folder, one file per table, named by
			// GetDALClassName.
			outputDirectory = Path.Combine(outputDirectory, StringLookup.Get("", 86193239));
			Directory.CreateDirectory(outputDirectory);
			// Same per-table pattern as the entity loop: one render and one write per table, and
			// nothing written when the collection is empty.
			foreach (DbTable table in database.AvailableTables)
			{
				variables = new Hashtable();
				variables.Add(StringLookup.Get("", 1030352310), setting);
				variables.Add(StringLookup.Get("", 1717113059), table);
				output = this.RenderTemplate(ref engine, workingTemplate, variables);
				if (csharp)
					outputFile = Path.Combine(outputDirectory, setting.GetDALClassName(table) + StringLookup.Get("", 696422726));
				else
					outputFile = Path.Combine(outputDirectory, setting.GetDALClassName(table) + StringLookup.Get("", 226974967));
				WriteToFile(outputFile, output.ToString());
			}

			//DAL view interfaces
			templateName = csharp ? StringLookup.Get("", 1256831288) : StringLookup.Get("", 1754972697);
			workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 1636357770);
			File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
			outputDirectory = Path.Combine(setting.OutputPath, setting.DALNamespace);
			// View interfaces use a separate subfolder, iterate AvailableViews instead of tables,
			// and are named by the view overload of GetDALClassName.
			outputDirectory = Path.Combine(outputDirectory, StringLookup.Get("", 470284940));
			Directory.CreateDirectory(outputDirectory);
			// A view whose class name matches one already written in this folder replaces that
			// file.
			foreach (DbView view in database.AvailableViews)
			{
				variables = new Hashtable();
				variables.Add(StringLookup.Get("", 2114703160), setting);
				variables.Add(StringLookup.Get("", 1684080345), view);
				output = this.RenderTemplate(ref engine, workingTemplate, variables);
				if (csharp)
					outputFile = Path.Combine(outputDirectory, setting.GetDALClassName(view) + StringLookup.Get("", 2029697381));
				else
					outputFile = Path.Combine(outputDirectory, setting.GetDALClassName(view) + StringLookup.Get("", 1277726235));
				WriteToFile(outputFile, output.ToString());
			}
			// Progress lines are written only between stages, so a failure inside a stage leaves
			// the console showing the last completed stage.
			statusConsole.WriteLine(StringLookup.Get("", 1505446953));
			statusConsole.WriteLine(StringLookup.Get("", 303721889));

			// Business logic layer
			templateName = csharp ? StringLookup.Get("", 1941407105) : StringLookup.Get("", 1629335683);
			// Business logic stage: the first file is rendered once from the setting alone, with a
			// fixed name chosen by language.
			workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 1651549376);
			File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
			outputDirectory = Path.Combine(setting.OutputPath, setting.BLLNamespace);
			Directory.CreateDirectory(outputDirectory);
			variables = new Hashtable();
			variables.Add(StringLookup.Get("", 409340652), setting);
			output = this.RenderTemplate(ref engine, workingTemplate, variables);
			if (csharp)
				outputFile = Path.Combine(outputDirectory, StringLookup.Get("", 81667753));
			else
				outputFile = Path.Combine(outputDirectory, StringLookup.Get("", 1238830478));
			WriteToFile(outputFile, output.ToString());

			templateName = csharp ? StringLookup.Get("", 429174828) : StringLookup.Get("", 1583147648);
			workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 709846731);
			File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
			outputDirectory = Path.Combine(setting.OutputPath, setting.BLLNamespace);
			Directory.CreateDirectory(outputDirectory);
			// One business class per table, named by GetBLLClassName, in the BLL namespace folder.
			foreach (DbTable table in database.AvailableTables)
			{
				variables = new Hashtable();
				variables.Add(StringLookup.Get("", 2057150794), setting);
				variables.Add(StringLookup.Get("", 2006438993), table);
				output = this.RenderTemplate(ref engine, workingTemplate, variables);
				if (csharp)
					outputFile = Path.Combine(outputDirectory, setting.GetBLLClassName(table) + StringLookup.Get("", 1067000350));
				else
					outputFile = Path.Combine(outputDirectory, setting.GetBLLClassName(table) + StringLookup.Get("", 1423562091));
				WriteToFile(outputFile, output.ToString());
			}

			templateName = csharp ? StringLookup.Get("", 1797363638) : StringLookup.Get("", 1133590146);
			workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 141437032);
			File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
			outputDirectory = Path.Combine(setting.OutputPath, setting.BLLNamespace);
			Directory.CreateDirectory(outputDirectory);
			// Views also get business classes, in the same folder as the table classes. A view and
			// a table with the same BLL class name would therefore write to the same file.
			foreach (DbView view in database.AvailableViews)
			{
				variables = new Hashtable();
				variables.Add(StringLookup.Get("", 351169645), setting);
				variables.Add(StringLookup.Get("", 1880101366), view);
				output = this.RenderTemplate(ref engine, workingTemplate, variables);
				if (csharp)
					outputFile = Path.Combine(outputDirectory, setting.GetBLLClassName(view) + StringLookup.Get("", 1533417737));
				else
					outputFile = Path.Combine(outputDirectory, setting.GetBLLClassName(view) + StringLookup.Get("", 1548747973));
				WriteToFile(outputFile, output.ToString());
			}

			templateName = csharp ? StringLookup.Get("", 955646024) : StringLookup.Get("", 1214896467);
			// The project-wide BLL file receives the whole project and is named after the BLL
			// namespace.
			workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 1018734622);
			File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
			outputDirectory = Path.Combine(setting.OutputPath, setting.BLLNamespace);
			Directory.CreateDirectory(outputDirectory);
			variables = new Hashtable();
			variables.Add(StringLookup.Get("", 746633046), dbProject);
			output = this.RenderTemplate(ref engine, workingTemplate, variables);
			if (csharp)
				outputFile = Path.Combine(outputDirectory, setting.BLLNamespace + StringLookup.Get("", 830513902));
			else
				outputFile = Path.Combine(outputDirectory, setting.BLLNamespace + StringLookup.Get("", 2022451676));
			WriteToFile(outputFile, output.ToString());
			statusConsole.WriteLine(StringLookup.Get("", 1425022664));

			//WinForms UI
			if (setting.GenWinUI)
			{
				// Everything in this block is skipped when GenWinUI is false. The shared-files
				// stage below then also skips its UI target.
				statusConsole.WriteLine(StringLookup.Get("", 1961756774));

				templateName = csharp ? StringLookup.Get("", 620159001) : StringLookup.Get("", 1520080388);
				// The UI stages alternate a rendered file with a fixed companion file copied
				// verbatim from the template base path, all inside the WinUI namespace folder.
				workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 125797965);
				File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
				outputDirectory = Path.Combine(setting.OutputPath, setting.WinUINamespace);
				Directory.CreateDirectory(outputDirectory);
				variables = new Hashtable();
				variables.Add(StringLookup.Get("", 406274033), dbProject);
				output = this.RenderTemplate(ref engine, workingTemplate, variables);
				if (csharp)
					outputFile = Path.Combine(outputDirectory, StringLookup.Get("", 144928959));
				else
					outputFile = Path.Combine(outputDirectory, StringLookup.Get("", 1030177047));
				WriteToFile(outputFile, output.ToString());

				// The companion source depends on the language, but its target name does not, so
				// either language's file lands at the same path.
				if (csharp)
					sourceFile = Path.Combine(templateBasePath, StringLookup.Get("", 1727357150));
				else
					sourceFile = Path.Combine(templateBasePath, StringLookup.Get("", 732323684));
				outputDirectory = Path.Combine(setting.OutputPath, setting.WinUINamespace);
				Directory.CreateDirectory(outputDirectory);
				targetFile = Path.Combine(outputDirectory, StringLookup.Get("", 688570289));
				File.Copy(sourceFile, targetFile, true);

				templateName = csharp ? StringLookup.Get("", 277412950) : StringLookup.Get("", 517907548);
				workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 1971901993);
				File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
				outputDirectory = Path.Combine(setting.OutputPath, setting.WinUINamespace);
				Directory.CreateDirectory(outputDirectory);
				variables = new Hashtable();
				variables.Add(StringLookup.Get("", 788781061), dbProject);
				output = this.RenderTemplate(ref engine, workingTemplate, variables);
				if (csharp)
					outputFile = Path.Combine(outputDirectory, StringLookup.Get("", 1808809027));
				else
					outputFile = Path.Combine(outputDirectory, StringLookup.Get("", 712772290));
				WriteToFile(outputFile, output.ToString());

				if (csharp)
					sourceFile = Path.Combine(templateBasePath, StringLookup.Get("", 1097083056));
				else
					sourceFile = Path.Combine(templateBasePath, StringLookup.Get("", 2146145041));
				outputDirectory = Path.Combine(setting.OutputPath, setting.WinUINamespace);
				Directory.CreateDirectory(outputDirectory);
				targetFile = Path.Combine(outputDirectory, StringLookup.Get("", 355174231));
				File.Copy(sourceFile, targetFile, true);

				templateName = csharp ? StringLookup.Get("", 1184691265) : StringLookup.Get("", 866207865);
				workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 180370416);
				File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
				outputDirectory = Path.Combine(setting.OutputPath, setting.WinUINamespace);
				Directory.CreateDirectory(outputDirectory);
				variables = new Hashtable();
				// This render and the next receive only the setting; the ones before them receive
				// the whole project.
				variables.Add(StringLookup.Get("", 2003702677), setting);
				output = this.RenderTemplate(ref engine, workingTemplate, variables);
				if (csharp)
					outputFile = Path.Combine(outputDirectory, StringLookup.Get("", 1333060555));
				else
					outputFile = Path.Combine(outputDirectory, StringLookup.Get("", 2004436530));
				WriteToFile(outputFile, output.ToString());

				if (csharp)
					sourceFile = Path.Combine(templateBasePath, StringLookup.Get("", 1198627964));
				else
					sourceFile = Path.Combine(templateBasePath, StringLookup.Get("", 107574509));
				outputDirectory = Path.Combine(setting.OutputPath, setting.WinUINamespace);
				Directory.CreateDirectory(outputDirectory);
				targetFile = Path.Combine(outputDirectory, StringLookup.Get("", 351027873));
				File.Copy(sourceFile, targetFile, true);

				templateName = csharp ? StringLookup.Get("", 2139414249) : StringLookup.Get("", 1097393446);
				workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 1620372027);
				File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
				outputDirectory = Path.Combine(setting.OutputPath, setting.WinUINamespace);
				Directory.CreateDirectory(outputDirectory);
				variables = new Hashtable();
				variables.Add(StringLookup.Get("", 893120894), setting);
				output = this.RenderTemplate(ref engine, workingTemplate, variables);
				// Unlike its neighbours, this output name ignores the language flag, so both
				// languages get the same file name.
				outputFile = Path.Combine(outputDirectory, StringLookup.Get("", 1664765961));
				WriteToFile(outputFile, output.ToString());

				if (csharp)
					sourceFile = Path.Combine(templateBasePath, StringLookup.Get("", 1094268476));
				else
					sourceFile = Path.Combine(templateBasePath, StringLookup.Get("", 1916818760));
				outputDirectory = Path.Combine(setting.OutputPath, setting.WinUINamespace);
				Directory.CreateDirectory(outputDirectory);
				targetFile = Path.Combine(outputDirectory, StringLookup.Get("", 1012954029));
				File.Copy(sourceFile, targetFile, true);

				templateName = csharp ? StringLookup.Get("", 2000579132) : StringLookup.Get("", 777484351);
				workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 1963739263);
				File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
				outputDirectory = Path.Combine(setting.OutputPath, setting.WinUINamespace);
				Directory.CreateDirectory(outputDirectory);
				variables = new Hashtable();
				variables.Add(StringLookup.Get("", 626455859), dbProject);
				output = this.RenderTemplate(ref engine, workingTemplate, variables);
				// Named after the WinUI namespace, in the same way as the aggregate files of the
				// other layers.
				if (csharp)
					outputFile = Path.Combine(outputDirectory, setting.WinUINamespace + StringLookup.Get("", 582149198));
				else
					outputFile = Path.Combine(outputDirectory, setting.WinUINamespace + StringLookup.Get("", 1816728186));
				WriteToFile(outputFile, output.ToString());

				// Forms for the tables
				templateName = csharp ? StringLookup.Get("", 391906872) : StringLookup.Get("", 1865355257);
				// Table forms are named from table.CodeName instead of the setting's class-name
				// helpers, and go into a subfolder of the UI folder.
				workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 1883287147);
				File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
				outputDirectory = Path.Combine(setting.OutputPath, setting.WinUINamespace);
				outputDirectory = Path.Combine(outputDirectory, StringLookup.Get("", 923953233));
				Directory.CreateDirectory(outputDirectory);
				// Renders one form per table. With no available tables, the subfolder exists but
				// stays empty.
				foreach (DbTable table in database.AvailableTables)
				{
					variables = new Hashtable();
					variables.Add(StringLookup.Get("", 952401104), setting);
					variables.Add(StringLookup.Get("", 792180315), table);
					output = this.RenderTemplate(ref engine, workingTemplate, variables);
					if (csharp)
						outputFile = Path.Combine(outputDirectory, table.CodeName + StringLookup.Get("", 1279781121));
					else
						outputFile = Path.Combine(outputDirectory, table.CodeName + StringLookup.Get("", 1057583310));
					WriteToFile(outputFile, output.ToString());
				}

				if (csharp)
					sourceFile = Path.Combine(templateBasePath, StringLookup.Get("", 188429887));
				else
					sourceFile = Path.Combine(templateBasePath, StringLookup.Get("", 1242727702));
				// The same fixed source file is copied once per table, each copy under a name
				// built from the table's CodeName. Overwrite is on, so a rerun refreshes every
				// copy.
				outputDirectory = Path.Combine(setting.OutputPath, setting.WinUINamespace);
				outputDirectory = Path.Combine(outputDirectory, StringLookup.Get("", 695084120));
				Directory.CreateDirectory(outputDirectory);
				foreach (DbTable table in database.AvailableTables)
				{
					targetFile = Path.Combine(outputDirectory, table.CodeName + StringLookup.Get("", 44035367));
					File.Copy(sourceFile, targetFile, true);
				}

				// A second per-table form template goes into another subfolder, again named from
				// CodeName.
				templateName = csharp ? StringLookup.Get("", 712043182) : StringLookup.Get("", 581647467);
				workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 1304176251);
				File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
				outputDirectory = Path.Combine(setting.OutputPath, setting.WinUINamespace);
				outputDirectory = Path.Combine(outputDirectory, StringLookup.Get("", 97544573));
				Directory.CreateDirectory(outputDirectory);
				foreach (DbTable table in database.AvailableTables)
				{
					variables = new Hashtable();
					variables.Add(StringLookup.Get("", 921451077), setting);
					variables.Add(StringLookup.Get("", 1100086740), table);
					output = this.RenderTemplate(ref engine, workingTemplate, variables);
					if (csharp)
						outputFile = Path.Combine(outputDirectory, table.CodeName + StringLookup.Get("", 953277151));
					else
						outputFile = Path.Combine(outputDirectory, table.CodeName + StringLookup.Get("", 209075355));
					WriteToFile(outputFile, output.ToString());
				}

				// Another fixed file is copied once per table into its own subfolder, following
				// the same pattern as the earlier companion copies.
				if (csharp)
					sourceFile = Path.Combine(templateBasePath, StringLookup.Get("", 1885162182));
				else
					sourceFile = Path.Combine(templateBasePath, StringLookup.Get("", 133425333));
				outputDirectory = Path.Combine(setting.OutputPath, setting.WinUINamespace);
				outputDirectory = Path.Combine(outputDirectory, StringLookup.Get("", 1938986706));
				Directory.CreateDirectory(outputDirectory);
				foreach (DbTable table in database.AvailableTables)
				{
					targetFile = Path.Combine(outputDirectory, table.CodeName + StringLookup.Get("", 330984152));
					File.Copy(sourceFile, targetFile, true);
				}

				// Forms for the views
				templateName = csharp ? StringLookup.Get("", 170659911) : StringLookup.Get("", 1746433714);
				// View forms repeat the table-form pattern over AvailableViews, using
				// view.CodeName for the names.
				workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 1650730144);
				File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
				outputDirectory = Path.Combine(setting.OutputPath, setting.WinUINamespace);
				outputDirectory = Path.Combine(outputDirectory, StringLookup.Get("", 204265130));
				Directory.CreateDirectory(outputDirectory);
				foreach (DbView view in database.AvailableViews)
				{
					variables = new Hashtable();
					variables.Add(StringLookup.Get("", 1284551473), setting);
					variables.Add(StringLookup.Get("", 1251289347), view);
					output = this.RenderTemplate(ref engine, workingTemplate, variables);
					if (csharp)
						outputFile = Path.Combine(outputDirectory, view.CodeName + StringLookup.Get("", 1797045665));
					else
						outputFile = Path.Combine(outputDirectory, view.CodeName + StringLookup.Get("", 1410641494));
					WriteToFile(outputFile, output.ToString());
				}

				// One verbatim copy is made per view, matching the per-table companion copies
				// above.
				if (csharp)
					sourceFile = Path.Combine(templateBasePath, StringLookup.Get("", 826886195));
				else
					sourceFile = Path.Combine(templateBasePath, StringLookup.Get("", 1206659179));
				outputDirectory = Path.Combine(setting.OutputPath, setting.WinUINamespace);
				outputDirectory = Path.Combine(outputDirectory, StringLookup.Get("", 2131903234));
				Directory.CreateDirectory(outputDirectory);
				foreach (DbView view in database.AvailableViews)
				{
					targetFile = Path.Combine(outputDirectory, view.CodeName + StringLookup.Get("", 225405926));
					File.Copy(sourceFile, targetFile, true);
				}
				// Written only when the UI block runs, marking the end of the UI stage.
				statusConsole.WriteLine(StringLookup.Get("", 232465254));
			}

			// Files shared by every layer
			if (setting.DotNetLanguage == eDotNetLanguage.CSharp)
			{
				// For C#, one fixed file is copied into each layer folder: DAL, BEL, BLL and, with
				// GenWinUI, the UI folder. Those folders already exist because the earlier stages
				// created them.
				sourceFile = Path.Combine(templateBasePath, StringLookup.Get("", 1782915006));
				targetFile = Path.Combine(setting.OutputPath, setting.DALNamespace);
				targetFile = Path.Combine(targetFile, StringLookup.Get("", 415877585));
				File.Copy(sourceFile, targetFile, true);
				targetFile = Path.Combine(setting.OutputPath, setting.BELNamespace);
				targetFile = Path.Combine(targetFile, StringLookup.Get("", 667148344));
				File.Copy(sourceFile, targetFile, true);
				targetFile = Path.Combine(setting.OutputPath, setting.BLLNamespace);
				targetFile = Path.Combine(targetFile, StringLookup.Get("", 1227147289));
				File.Copy(sourceFile, targetFile, true);
				if (setting.GenWinUI)
				{
					targetFile = Path.Combine(setting.OutputPath, setting.WinUINamespace);
					targetFile = Path.Combine(targetFile, StringLookup.Get("", 1031527742));
					File.Copy(sourceFile, targetFile, true);
				}
			}
			else
			{
				// For other languages, one template is rendered once and the same text is written
				// into each layer folder.
				templateName = StringLookup.Get("", 1992553411);
				workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 561649039);
				File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
				// The variable table is empty, so this template receives no objects.
				variables = new Hashtable();
				// This render calls engine.Render directly instead of RenderTemplate, so an
				// AppDomainUnloadedException raised here reaches the caller without a retry.
				output = new StringBuilder();
				TextWriter streamWriter = new StringWriter(output);
				engine.Render(workingTemplate, streamWriter, variables);
				streamWriter.Close();
				outputFile = Path.Combine(setting.OutputPath, setting.DALNamespace);
				outputFile = Path.Combine(outputFile, StringLookup.Get("", 835002947));
				// Each WriteToFile call below receives the same rendered string; only the target
				// folder and looked-up file name change.
				WriteToFile(outputFile, output.ToString());
				outputFile = Path.Combine(setting.OutputPath, setting.BELNamespace);
				outputFile = Path.Combine(outputFile, StringLookup.Get("", 822277460));
				WriteToFile(outputFile, output.ToString());
				outputFile = Path.Combine(setting.OutputPath, setting.BLLNamespace);
				outputFile = Path.Combine(outputFile, StringLookup.Get("", 1005662858));
				WriteToFile(outputFile, output.ToString());
				if (setting.GenWinUI)
				{
					outputFile = Path.Combine(setting.OutputPath, setting.WinUINamespace);
					outputFile = Path.Combine(outputFile, StringLookup.Get("", 834356075));
					WriteToFile(outputFile, output.ToString());
				}
			}

			// Solution level files
			csharp = setting.DotNetLanguage == eDotNetLanguage.CSharp;
			// Solution-level files are written directly into OutputPath. The first is named from
			// setting.Name; for example, a project named Shop gives Shop followed by the looked-up
			// suffix.
			templateName = csharp ? StringLookup.Get("", 479181844) : StringLookup.Get("", 1422294681);
			workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 1693094060);
			File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
			variables = new Hashtable();
			variables.Add(StringLookup.Get("", 1398064658), setting);
			output = this.RenderTemplate(ref engine, workingTemplate, variables);
			outputFile = Path.Combine(setting.OutputPath, setting.Name + StringLookup.Get("", 1388956395));
			WriteToFile(outputFile, output.ToString());

			// These last two templates have one name each, regardless of language, and both
			// receive only the setting.
			templateName = StringLookup.Get("", 1387029595);
			workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 1399403264);
			File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
			variables = new Hashtable();
			variables.Add(StringLookup.Get("", 600329553), setting);
			output = this.RenderTemplate(ref engine, workingTemplate, variables);
			outputFile = Path.Combine(setting.OutputPath, StringLookup.Get("", 1107508377));
			WriteToFile(outputFile, output.ToString());

			templateName = StringLookup.Get("", 982622573);
			workingTemplate = Guid.NewGuid().ToString() + StringLookup.Get("", 1267594377);
			File.Copy(Path.Combine(templateSourcePath, templateName), Path.Combine(workingTemplatePath, workingTemplate));
			variables = new Hashtable();
			variables.Add(StringLookup.Get("", 335695790), setting);
			output = this.RenderTemplate(ref engine, workingTemplate, variables);
			outputFile = Path.Combine(setting.OutputPath, StringLookup.Get("", 2080643546));
			WriteToFile(outputFile, output.ToString());

			// Runs on the working template folder only after all output and verbatim copies have
			// been written.
			OutputPostProcessor.Process(workingTemplatePath);
			GC.Collect();

			// Only the Hours, Minutes and Seconds components are printed. A 75-second run prints
			// 0, 1 and 15, and the Days component is not included.
			TimeSpan spentTime = DateTime.Now - startTime;
			statusConsole.WriteLine(string.Concat(new object[] {
				StringLookup.Get("", 648385388),
				spentTime.Hours,
				StringLookup.Get("", 1560269238),
				spentTime.Minutes,
				StringLookup.Get("", 97088494),
				spentTime.Seconds
			}));
			statusConsole.WriteLine(Environment.NewLine + StringLookup.Get("", 81298442));
		}

		/// <summary>
		/// Renders one working template into a new StringBuilder. The engine is passed by reference
		/// so that, when the first Render throws AppDomainUnloadedException, the engine created in
		/// the catch replaces the caller's variable. Every later render then uses that new engine.
		/// Only one retry is made; if the new engine also throws, the exception leaves this method
		/// after the writer has been closed.
		/// </summary>
		private StringBuilder RenderTemplate(ref TemplateEngine engine, string templateName, Hashtable variables)
		{
			StringBuilder output = new StringBuilder();
			// The StringWriter appends into output, so the builder still holds the text after the
			// writer is closed and can be returned.
			TextWriter streamWriter = new StringWriter(output);
			try
			{
				try
				{
					// Any text the failed first render had already written stays in the builder,
					// and the retry writes after it.
					engine.Render(templateName, streamWriter, variables);
				}
				catch (AppDomainUnloadedException)
				{
					// The engine's domain is gone; start a new engine and render again.
					engine = TemplateEngineHost.CreateEngine();
					engine.Render(templateName, streamWriter, variables);
				}
			}
			finally
			{
				// Closing in finally releases the writer whether the render succeeded, was retried
				// or threw.
				streamWriter.Close();
			}
			return output;
		}

		/// <summary>
		/// Copies an embedded resource out of the executing assembly into targetDirectory, keeping
		/// its short name. The manifest name is a looked-up prefix followed by resourceName, so
		/// callers pass only the short name. The whole resource is read into one buffer sized from
		/// the stream length and written with a single call.
		/// </summary>
		private static void ExtractResource(string resourceName, string targetDirectory)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			// GetManifestResourceStream returns null for an unknown name, and the later
			// source.Length access then throws. By then File.Create has already made the target
			// file, or emptied an existing one.
			using (Stream source = assembly.GetManifestResourceStream(StringLookup.Get("", 1803679560) + resourceName))
			using (Stream target = File.Create(Path.Combine(targetDirectory, resourceName)))
			{
				long length = source.Length;
				// The buffer is allocated only when the length is below int.MaxValue, because the
				// array size and the Read and Write counts are int. Otherwise the target stays as
				// the empty file just created.
				if (length < int.MaxValue)
				{
					byte[] buffer = new byte[length];
					source.Read(buffer, 0, (int)length);
					target.Write(buffer, 0, (int)length);
				}
			}
		}

		/// <summary>
		/// Writes value to path, replacing any existing file because append is false. The text is
		/// encoded as ISO-8859-1, so characters outside Latin-1 cannot be represented.
		/// </summary>
		private void WriteToFile(string path, string value)
		{

			using ( System.IO.StreamWriter sw = new System.IO.StreamWriter(path , false, System.Text.Encoding.GetEncoding("iso-8859-1") ) )
			{

				// WriteLine adds a line terminator after the text, so each generated file ends
				// with one more newline than the rendered output.
				sw.WriteLine(value) ; 			
			}			
		}
		#endregion

	}
}
