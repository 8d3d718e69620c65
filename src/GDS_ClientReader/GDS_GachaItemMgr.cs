/*
 * Loads gacha item rows, an ID followed by five Int32 grade list values, from a binary table into
 * DataList keyed by ID, reading from a path or a byte array. Both loaders check the type (5098)
 * and version (at least 1), read the record count, and call ReadRecode, which advances the reader
 * by 24 bytes per record. DumpTable prints the loaded rows.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_GachaItemMgr : GDS_ManagerReader
	{	
		public Dictionary<int, GDS_GachaItem> DataList = new Dictionary<int, GDS_GachaItem>();
	
		public GDS_GachaItemMgr ()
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
		
			// A count of 3 needs 72 record bytes; a zero or negative count loads nothing.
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
			GDS_GachaItem Table = new GDS_GachaItem ();
			Table.ID = (int)Reader.ReadInt32 ();
			Table.Grade1List = (int)Reader.ReadInt32();
			Table.Grade2List = (int)Reader.ReadInt32();
			Table.Grade3List = (int)Reader.ReadInt32();
			Table.Grade4List = (int)Reader.ReadInt32();
			Table.Grade5List = (int)Reader.ReadInt32();
			
			// A repeated ID throws ArgumentException, and the records read before it stay in
			// DataList.
			DataList.Add (Table.ID, Table);
		}
	
		/// <summary>
		/// Creates or overwrites GachaItem.txt under DumpBaseDir, one GetDebugString line per row
		/// after the header.
		/// </summary>
		public void DumpTable(string DumpBaseDir)
		{
			/* write debug string */
			StreamWriter sw = new StreamWriter (DumpBaseDir + "\\"+ "GachaItem"+".txt");
			sw.WriteLine("-------------------------------- Dump Table = GachaItem -----------------------------------");
			foreach(KeyValuePair<int, GDS_GachaItem> pair in DataList)
			{
				sw.WriteLine(pair.Value.GetDebugString());	
			}
			sw.Close ();
		}

	}
}
