/*
 * Loads gacha definitions from a binary table into DataList keyed by ID, from a file path or a
 * byte array, and dumps them as text. Each record holds two Int16 enum fields (GachaType,
 * PriceType) and Int32 price, count and ID references. Both loaders validate the shared header
 * before ReadRecode reads the records in sequence.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_GachaMgr : GDS_ManagerReader
	{	
		public Dictionary<int, GDS_Gacha> DataList = new Dictionary<int, GDS_Gacha>();
	
		public GDS_GachaMgr ()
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
		
			// The count is read as a signed Int32, so a value such as -1 skips the loop.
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
		/// Each record is 24 bytes: 4 for ID, 2 each for GachaType and PriceType, and 4 each for
		/// Price, GachaCount, GachaID and BonusGachaID. The enum casts accept any Int16 value.
		/// </summary>
		private void ReadRecode(BinaryReader Reader)
		{
			GDS_Gacha Table = new GDS_Gacha ();
			Table.ID = (int)Reader.ReadInt32 ();
			Table.GachaType = (GDE_GachaType)Reader.ReadInt16();
			Table.PriceType = (GDE_PriceType)Reader.ReadInt16();
			Table.Price = (int)Reader.ReadInt32();
			Table.GachaCount = (int)Reader.ReadInt32();
			Table.GachaID = (int)Reader.ReadInt32();
			Table.BonusGachaID = (int)Reader.ReadInt32();
			
			DataList.Add (Table.ID, Table);
		}
	
		/// <summary>
		/// Writes Gacha.txt under DumpBaseDir, replacing an existing file, with a header line and
		/// one line per gacha.
		/// </summary>
		public void DumpTable(string DumpBaseDir)
		{
			/* write debug string */
			StreamWriter sw = new StreamWriter (DumpBaseDir + "\\"+ "Gacha"+".txt");
			sw.WriteLine("-------------------------------- Dump Table = Gacha -----------------------------------");
			foreach(KeyValuePair<int, GDS_Gacha> pair in DataList)
			{
				sw.WriteLine(pair.Value.GetDebugString());	
			}
			sw.Close ();
		}

	}
}
