using System;
using System.Collections;
using System.IO;
using Scriban;
using Scriban.Parsing;
using Scriban.Runtime;

namespace SolnoVo
{
	///<summary>
	///Renders the template files of a directory with Scriban.
	///</summary>
	public class TemplateEngine : ITemplateLoader
	{
		private readonly string templateDirectory;

		public TemplateEngine(string templateDirectory)
		{
			this.templateDirectory = templateDirectory;
		}

		/// <summary>
		/// Renders the file TemplateDirectory/name with the variables as globals under their C# member names.
		/// </summary>
		public void Render(string name, TextWriter writer, Hashtable variables)
		{
			// GetPath ignores its context and span, so the main template is found through the same
			// directory join as included ones.
			Template template = Template.Parse(File.ReadAllText(GetPath(null, default(SourceSpan), name)), name);
			if (template.HasErrors)
				throw new InvalidOperationException(template.Messages.ToString());
			ScriptObject globals = new ScriptObject();
			foreach (DictionaryEntry variable in variables)
				globals.Add((string)variable.Key, variable.Value);
			TemplateContext context = new TemplateContext();
			// Keeps C# member names as written; Scriban's default renamer would turn MyName into
			// my_name.
			context.MemberRenamer = member => member.Name;
			// Includes in a template are resolved and read through GetPath and Load below.
			context.TemplateLoader = this;
			context.PushGlobal(globals);
			writer.Write(template.Render(context));
		}

		public string GetPath(TemplateContext context, SourceSpan callerSpan, string templateName)
		{
			// A rooted templateName replaces the directory, because Path.Combine returns the
			// second path when it is rooted.
			return Path.Combine(templateDirectory, templateName);
		}

		public string Load(TemplateContext context, SourceSpan callerSpan, string templatePath)
		{
			return File.ReadAllText(templatePath);
		}

		public System.Threading.Tasks.ValueTask<string> LoadAsync(TemplateContext context, SourceSpan callerSpan, string templatePath)
		{
			return new System.Threading.Tasks.ValueTask<string>(Load(context, callerSpan, templatePath));
		}
	}

	///<summary>
	///Creates the template engine the generator renders with.
	///</summary>
	public static class TemplateEngineHost
	{
		public static string EngineName;

		public static string TemplateDirectory;

		public static TemplateEngine CreateEngine()
		{
			return new TemplateEngine(TemplateDirectory);
		}
	}

	///<summary>
	///Clears what a generation leaves behind.
	///</summary>
	public static class OutputPostProcessor
	{
		/// <summary>
		/// Removes the working copies of the templates, so that the next run starts clean.
		/// </summary>
		public static void Process(string workingTemplatePath)
		{
			if (Directory.Exists(workingTemplatePath))
				Directory.Delete(workingTemplatePath, true);
		}
	}
}
