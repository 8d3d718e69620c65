/*
 * Reads expedition stage records from a binary table into DataList keyed by ID, either from a file
 * path or from a byte array, and can dump them as text. LoadDataFile and LoadDataFromMemory run
 * the same steps: reject a type other than 5098 or a version below 1, read the record count, then
 * let ReadRecode append each record. MapID, RewardSupplyID, EnvSkill1 and EnvSkill2 are stored as
 * raw integers, and nothing here checks them against other tables.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_ExpeditionStageMgr : GDS_ManagerReader
	{	
		public Dictionary<int, GDS_ExpeditionStage> DataList = new Dictionary<int, GDS_ExpeditionStage>();
	
		public GDS_ExpeditionStageMgr ()
		{

		}
		
		public override void LoadDataFile(string DataFilePath)
		{	
			BinaryReader Reader = new BinaryReader (File.Open(DataFilePath, FileMode.Open));
		
			int DataType = (int)Reader.ReadInt16 ();
		
			if (DataType != 5098) 
			{ 
				throw new NotMatchedDataTypeException ("데이터 타입이 맞지 않습니다."); 
			}
		
			int DataVersion = (int)Reader.ReadInt16();
		
			if (DataVersion < 1) 
			{ 
				throw new NotMatchedVersionException ("데이터 버젼이 낮습니다");
			}
		
			// The count comes straight from the data; zero or a negative value reads no records
			// and leaves DataList unchanged.
			int dataCount = (int)Reader.ReadInt32 ();
		
			for(int i=0; i<dataCount; ++i)
			{
				ReadRecode(Reader);		
			}
		
			Reader.Close ();
		}
		
		public override void LoadDataFromMemory(byte[] bytes)
		{
			BinaryReader Reader = new BinaryReader (new MemoryStream(bytes));
			
			int DataType = (int)Reader.ReadInt16 ();
			
			if (DataType != 5098) 
			{ 
				throw new NotMatchedDataTypeException ("데이터 타입이 맞지 않습니다."); 
			}
			
			int DataVersion = (int)Reader.ReadInt16();
			
			if (DataVersion < 1) 
			{ 
				throw new NotMatchedVersionException ("데이터 버젼이 낮습니다");
			}
			
			int dataCount = (int)Reader.ReadInt32 ();
			
			for(int i=0; i<dataCount; ++i)
			{
				ReadRecode(Reader);		
			}
			
			Reader.Close ();
		}
			
		/// <summary>
		/// Each record is 60 fixed bytes plus the InName string; a three-byte name takes a one-byte
		/// length prefix, so that record is 64 bytes. A stream that ends mid-record throws
		/// EndOfStreamException.
		/// </summary>
		private void ReadRecode(BinaryReader Reader)
		{
			GDS_ExpeditionStage Table = new GDS_ExpeditionStage ();
			Table.ID = (int)Reader.ReadInt32 ();
			Table.InName = (string)Reader.ReadString();
			Table.MapType = (GDE_ExpeditionMapType)Reader.ReadInt16();
			Table.MapID = (int)Reader.ReadInt32();
			Table.StageID = (int)Reader.ReadInt32();
			Table.RewardGold = (int)Reader.ReadInt32();
			Table.RewardSupplyID = (int)Reader.ReadInt32();
			Table.RewardSupplyCount = (int)Reader.ReadInt32();
			Table.RewardTreasureType = (GDE_RewardType)Reader.ReadInt16();
			Table.RewardTreasure = (int)Reader.ReadInt32();
			Table.EnvSkillDelay = (int)Reader.ReadInt32();
			Table.EnvSkill1 = (int)Reader.ReadInt32();
			Table.EnvSkill2 = (int)Reader.ReadInt32();
			Table.AvgLevelDiff = (float)Reader.ReadSingle();
			Table.AvgLevelRange = (float)Reader.ReadSingle();
			Table.AvgPowerDiff = (float)Reader.ReadSingle();
			Table.AvgPowerRange = (float)Reader.ReadSingle();
			
			// A duplicate ID throws ArgumentException, and the records read before it stay in
			// DataList.
			DataList.Add (Table.ID, Table);
		}
	
		public void DumpTable(string DumpBaseDir)
		{
			/* write debug string */
			StreamWriter sw = new StreamWriter (DumpBaseDir + "\\"+ "ExpeditionStage"+".txt");
			sw.WriteLine("-------------------------------- Dump Table = ExpeditionStage -----------------------------------");
			foreach(KeyValuePair<int, GDS_ExpeditionStage> pair in DataList)
			{
				sw.WriteLine(pair.Value.GetDebugString());	
			}
			sw.Close ();
		}

	}
}
