/*
 * Reads gacha item list rows, each three Int32 values (ID, ListID, Item), from a binary table into
 * DataList keyed by ID, and can dump them as text. LoadDataFile and LoadDataFromMemory share the
 * header checks and the loop that hands the reader to ReadRecode. Rows are keyed by their own ID,
 * so several can carry the same ListID.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_GachaItemListMgr : GDS_ManagerReader
	{	
		public Dictionary<int, GDS_GachaItemList> DataList = new Dictionary<int, GDS_GachaItemList>();
	
		public GDS_GachaItemListMgr ()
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
		
			// Each row is 12 bytes, so a count of 4 consumes 48 bytes after the 8-byte header.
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
			
		private void ReadRecode(BinaryReader Reader)
		{
			GDS_GachaItemList Table = new GDS_GachaItemList ();
			Table.ID = (int)Reader.ReadInt32 ();
			Table.ListID = (int)Reader.ReadInt32();
			Table.Item = (int)Reader.ReadInt32();
			
			// Records are added to whatever DataList already holds; a repeated ID throws
			// ArgumentException.
			DataList.Add (Table.ID, Table);
		}
	
		/// <summary>
		/// Writes GachaItemList.txt under DumpBaseDir, overwriting any existing file.
		/// </summary>
		public void DumpTable(string DumpBaseDir)
		{
			/* write debug string */
			StreamWriter sw = new StreamWriter (DumpBaseDir + "\\"+ "GachaItemList"+".txt");
			sw.WriteLine("-------------------------------- Dump Table = GachaItemList -----------------------------------");
			foreach(KeyValuePair<int, GDS_GachaItemList> pair in DataList)
			{
				sw.WriteLine(pair.Value.GetDebugString());	
			}
			sw.Close ();
		}

	}
}
