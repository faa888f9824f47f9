/*
 * App colour theme; Default is 0 and so the enum's default value.
 */
namespace EvsaTra.Core.Models
{
	public enum Theme
	{
		Default,
		Light,
		Dark
	}
}
