/*
 * Supplies localized exception messages from the resources tied to the Exceptions type. The outer
 * class forwards its Culture property and its message helper to the nested ResourceLookup, which
 * holds one static ResourceManager and one culture shared by every caller. Culture starts as null,
 * and ResourceManager then looks strings up in the current UI culture.
 */
using System.Resources;
using System.Globalization;

namespace SolnoVo
{
	internal class Exceptions
	{
		internal static CultureInfo Culture
		{
			get
			{
				return ResourceLookup.Culture;
			}
			set
			{
				ResourceLookup.Culture = value;
			}
		}

		internal static string GetNotSupportedMessage(string methodName)
		{
			return ResourceLookup.GetString("ExceptionNotSupportMethod", new object[] { methodName });
		}
	
		internal class ResourceLookup
		{
            internal const string NotSupportedMethodKey = "ExceptionNotSupportMethod";

			private static System.Resources.ResourceManager resourceManager = 
				new System.Resources.ResourceManager(typeof(Exceptions));

			private static System.Globalization.CultureInfo resourceCulture = null;
			
			internal static CultureInfo Culture
			{					
				get
				{
					return resourceCulture;
				}
				set
				{
					resourceCulture = value;
				}
			}
			
			internal static string GetString(string name)
			{
				return resourceManager.GetString(name, resourceCulture);
			}   
			
			internal static string GetString(string name, params object[] args)
			{
				string resourceStringValue = resourceManager.GetString(name, resourceCulture);
				resourceStringValue = string.Format(resourceStringValue, args);
				return resourceStringValue;
			}
		}
	}
}
