using System;
using System.ComponentModel;
using System.Reflection;
using System.Xml;
using SolnoVo.DbSchema;

namespace SolnoVo
{
	/// <summary>
	/// Receives the progress messages of a long running task.
	/// </summary>
	public delegate void ProgressHandler(string message);

	public partial class ProjectStore
	{
		/// <summary>
		/// Reads the project's name, guid and settings, as WriteSettings wrote them, into the project.
		/// </summary>
		private void ReadSettings(XmlElement root, Project project)
		{
			// Settings are filled by reflection, so each stored name must match a ProjectSetting
			// property; an unknown name gives a null property and the assignment below throws.
			ProjectSetting setting = new ProjectSetting();
			setting.Name = root.GetAttribute(StringTable.Get("", 1142102113));
			setting.Guid = root.GetAttribute(StringTable.Get("", 1440999085));
			foreach (XmlElement element in root.SelectNodes(StringTable.Get("", 1615622874) + "/" + StringTable.Get("", 69768105)))
			{
				string name = element.GetAttribute(StringTable.Get("", 942986433));
				string value = element.GetAttribute(StringTable.Get("", 844859877));
				// The value stored under the key that WriteSettings encrypts is decrypted before
				// it is converted.
				if (name == StringTable.Get("", 1428650980))
					value = ConnectionStringCipher.Transform(value, ConnectionStringCipher.Direction.Decrypt);
				PropertyInfo property = typeof(ProjectSetting).GetProperty(name);
				property.SetValue(setting, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(value), null);
			}
			project.Setting = setting;
		}
	}
}
