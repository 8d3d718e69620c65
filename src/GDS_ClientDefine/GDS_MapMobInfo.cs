/*
 * Holds one GDS_MapMobInfo record: four stat ratios, three event IDs, fifteen actor slots each
 * stored as an actor/level/index triple, and boss fields plus two more ratios. GetDebugString
 * flattens all fifty-eight values into one comma-separated line in declaration order. Any code
 * that splits this line on commas has to rely on fixed positions.
 */
namespace GDS_ClientDefine
{
	public class GDS_MapMobInfo
	{
		public int ID;
		public float RatioAttackPower;
		public float RatioMagicPower;
		public float RatioMaxHP;
		public float RatioEnergyRegen;
		/// <summary>
		/// S1EventID, S2EventID and S3EventID are declared together ahead of all the actor slots,
		/// not beside their own groups.
		/// </summary>
		public int S1EventID;
		public int S2EventID;
		public int S3EventID;
		/// <summary>
		/// Each slot is three ints: SnActorm, SnActormLevel and SnActormIndex. The 1-based output
		/// position is 8 + 3 × (5 × (n − 1) + (m − 1)) + k, with k = 1, 2 or 3. For example,
		/// S2Actor3Level is at 8 + 3 × 7 + 2 = 31.
		/// </summary>
		public int S1Actor1;
		public int S1Actor1Level;
		public int S1Actor1Index;
		public int S1Actor2;
		public int S1Actor2Level;
		public int S1Actor2Index;
		public int S1Actor3;
		public int S1Actor3Level;
		public int S1Actor3Index;
		public int S1Actor4;
		public int S1Actor4Level;
		public int S1Actor4Index;
		public int S1Actor5;
		public int S1Actor5Level;
		public int S1Actor5Index;
		public int S2Actor1;
		public int S2Actor1Level;
		public int S2Actor1Index;
		public int S2Actor2;
		public int S2Actor2Level;
		public int S2Actor2Index;
		public int S2Actor3;
		public int S2Actor3Level;
		public int S2Actor3Index;
		public int S2Actor4;
		public int S2Actor4Level;
		public int S2Actor4Index;
		public int S2Actor5;
		public int S2Actor5Level;
		public int S2Actor5Index;
		public int S3Actor1;
		public int S3Actor1Level;
		public int S3Actor1Index;
		public int S3Actor2;
		public int S3Actor2Level;
		public int S3Actor2Index;
		public int S3Actor3;
		public int S3Actor3Level;
		public int S3Actor3Index;
		public int S3Actor4;
		public int S3Actor4Level;
		public int S3Actor4Index;
		public int S3Actor5;
		public int S3Actor5Level;
		public int S3Actor5Index;
		public int BossActor;
		public float BossScale;
		/// <summary>
		/// RatioDefense and RatioResist come after the boss fields, apart from the four ratios at
		/// the top, and print as positions 56 and 57.
		/// </summary>
		public float RatioDefense;
		public float RatioResist;
		public bool BossVictory;
		
		/// <summary>
		/// Every field read here is an int, float or bool, so an unassigned instance still formats
		/// without throwing. Floats use the current culture's number format, and BossVictory prints
		/// as True or False.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+RatioAttackPower.ToString()+","+RatioMagicPower.ToString()+","+RatioMaxHP.ToString()+","+RatioEnergyRegen.ToString()+","+S1EventID.ToString()+","+S2EventID.ToString()+","+S3EventID.ToString()+","+S1Actor1.ToString()+","+S1Actor1Level.ToString()+","+S1Actor1Index.ToString()+","+S1Actor2.ToString()+","+S1Actor2Level.ToString()+","+S1Actor2Index.ToString()+","+S1Actor3.ToString()+","+S1Actor3Level.ToString()+","+S1Actor3Index.ToString()+","+S1Actor4.ToString()+","+S1Actor4Level.ToString()+","+S1Actor4Index.ToString()+","+S1Actor5.ToString()+","+S1Actor5Level.ToString()+","+S1Actor5Index.ToString()+","+S2Actor1.ToString()+","+S2Actor1Level.ToString()+","+S2Actor1Index.ToString()+","+S2Actor2.ToString()+","+S2Actor2Level.ToString()+","+S2Actor2Index.ToString()+","+S2Actor3.ToString()+","+S2Actor3Level.ToString()+","+S2Actor3Index.ToString()+","+S2Actor4.ToString()+","+S2Actor4Level.ToString()+","+S2Actor4Index.ToString()+","+S2Actor5.ToString()+","+S2Actor5Level.ToString()+","+S2Actor5Index.ToString()+","+S3Actor1.ToString()+","+S3Actor1Level.ToString()+","+S3Actor1Index.ToString()+","+S3Actor2.ToString()+","+S3Actor2Level.ToString()+","+S3Actor2Index.ToString()+","+S3Actor3.ToString()+","+S3Actor3Level.ToString()+","+S3Actor3Index.ToString()+","+S3Actor4.ToString()+","+S3Actor4Level.ToString()+","+S3Actor4Index.ToString()+","+S3Actor5.ToString()+","+S3Actor5Level.ToString()+","+S3Actor5Index.ToString()+","+BossActor.ToString()+","+BossScale.ToString()+","+RatioDefense.ToString()+","+RatioResist.ToString()+","+BossVictory.ToString();
		}
	} 
}
