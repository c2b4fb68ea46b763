/*
 * Holds one compared key: its section, key name, two values, and the kind of difference.
 */
namespace evteRo.IniF
{
	public enum IniDiffType
	{
		Add,
		Delete,
		Change,
		Equal
	}
	public struct IniDiffItem
	{
		public string SectionName;
		public string KeyName;
		public string Value1;
		public string Value2;
		public IniDiffType DiffType;
	}
}
