/*
 * Holds one GDS_DailyDungeon record: a name, a DayOfWeek number and thirteen per-difficulty map
 * IDs. GetDebugString prints them all in order.
 */
namespace GDS_ClientDefine
{
	public class GDS_DailyDungeon
	{
		public int ID;
		public string InName;
		/// <summary>
		/// This is a plain int rather than System.DayOfWeek, so it prints as a number.
		/// </summary>
		public int DayOfWeek;
		public int Difficulty1Map;
		public int Difficulty2Map;
		public int Difficulty3Map;
		public int Difficulty4Map;
		public int Difficulty5Map;
		public int Difficulty6Map;
		public int Difficulty7Map;
		public int Difficulty8Map;
		public int Difficulty9Map;
		public int Difficulty10Map;
		public int Difficulty11Map;
		public int Difficulty12Map;
		public int Difficulty13Map;
		
		/// <summary>
		/// The output has sixteen values: ID, InName, DayOfWeek, then Difficulty1Map through
		/// Difficulty13Map. An unassigned InName throws NullReferenceException.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+DayOfWeek.ToString()+","+Difficulty1Map.ToString()+","+Difficulty2Map.ToString()+","+Difficulty3Map.ToString()+","+Difficulty4Map.ToString()+","+Difficulty5Map.ToString()+","+Difficulty6Map.ToString()+","+Difficulty7Map.ToString()+","+Difficulty8Map.ToString()+","+Difficulty9Map.ToString()+","+Difficulty10Map.ToString()+","+Difficulty11Map.ToString()+","+Difficulty12Map.ToString()+","+Difficulty13Map.ToString();
		}
	} 
}
