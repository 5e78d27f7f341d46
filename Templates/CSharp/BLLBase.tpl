{{~ comment = "//" ~}}
{{ include 'Header.tpl' }}
using System;

namespace {{ Setting.RootNamespace }}.{{ Setting.BLLNamespace }}
{
	/// <summary>
	/// The base of the business logic classes.
	/// </summary>
	public abstract class BusinessBase
	{
		/// <summary>
		/// Refuses a missing entity before it reaches the data access layer.
		/// </summary>
		protected static void CheckEntity(object entity)
		{
			if (entity == null)
				throw new ArgumentNullException("entity");
		}
	}
}
