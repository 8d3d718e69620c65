/*
 * Parses expedition supply records from a binary table, read from a file or from memory, into
 * DataList keyed by ID, and can print them to a text file. The two load methods share one header
 * check (type 5098, version at least 1) and a count-driven loop. That loop hands the same open
 * reader to ReadRecode, which advances it one record at a time, so records must be read strictly
 * in sequence.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_ExpeditionSupplyMgr : GDS_ManagerReader
	{	
		public Dictionary<int, GDS_ExpeditionSupply> DataList = new Dictionary<int, GDS_ExpeditionSupply>();
	
		public GDS_ExpeditionSupplyMgr ()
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
		
			int dataCount = (int)Reader.ReadInt32 ();
		
			for(int i=0; i<dataCount; ++i)
			{
				ReadRecode(Reader);		
			}
		
			Reader.Close ();
		}
		
		/// <summary>
		/// Mirrors LoadDataFile step for step over a MemoryStream, so a change to the header or
		/// count handling must be made in both.
		/// </summary>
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
		/// Fixed fields take 38 bytes, and three strings sit among them (InName, StruckEffectName,
		/// AffectEffectName). AffectType is read last, after the two effect strings, so its offset
		/// depends on their lengths.
		/// </summary>
		private void ReadRecode(BinaryReader Reader)
		{
			GDS_ExpeditionSupply Table = new GDS_ExpeditionSupply ();
			Table.ID = (int)Reader.ReadInt32 ();
			Table.InName = (string)Reader.ReadString();
			Table.SupplyType = (GDE_SupplyType)Reader.ReadInt16();
			Table.SupplyLevel = (int)Reader.ReadInt32();
			Table.AffectConditionType = (GDE_ConditionType)Reader.ReadInt16();
			Table.Duration = (float)Reader.ReadSingle();
			Table.Param = (float)Reader.ReadSingle();
			Table.Cooltime = (float)Reader.ReadSingle();
			Table.UpgradeGold = (int)Reader.ReadInt32();
			Table.UpgradeMaterialID = (int)Reader.ReadInt32();
			Table.UpgradeMaterialCount = (int)Reader.ReadInt32();
			Table.StruckEffectName = (string)Reader.ReadString();
			Table.AffectEffectName = (string)Reader.ReadString();
			Table.AffectType = (GDE_AffectType)Reader.ReadInt16();
			
			DataList.Add (Table.ID, Table);
		}
	
		/// <summary>
		/// Writes ExpeditionSupply.txt under DumpBaseDir, replacing any existing file, with a
		/// header line and then one line per record.
		/// </summary>
		public void DumpTable(string DumpBaseDir)
		{
			/* write debug string */
			StreamWriter sw = new StreamWriter (DumpBaseDir + "\\"+ "ExpeditionSupply"+".txt");
			sw.WriteLine("-------------------------------- Dump Table = ExpeditionSupply -----------------------------------");
			foreach(KeyValuePair<int, GDS_ExpeditionSupply> pair in DataList)
			{
				sw.WriteLine(pair.Value.GetDebugString());	
			}
			sw.Close ();
		}

	}
}
