/*
 * Holds one GDS_ActorCombine record as public fields. GetDebugString joins all eight values with
 * commas, in declaration order.
 */
namespace GDS_ClientDefine
{
	public class GDS_ActorCombine
	{
		public int ID;
		public string InName;
		public int Price;
		public int ResultActor;
		public int MaterialActor1;
		public int MaterialActor2;
		public int MaterialActor3;
		public int MaterialActor4;
		
		/// <summary>
		/// Throws NullReferenceException if InName is still null, which is its default until
		/// assigned.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+Price.ToString()+","+ResultActor.ToString()+","+MaterialActor1.ToString()+","+MaterialActor2.ToString()+","+MaterialActor3.ToString()+","+MaterialActor4.ToString();
		}
	} 
}
