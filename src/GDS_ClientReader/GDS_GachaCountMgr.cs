/*
 * Loads gacha count records from a binary table into DataList keyed by ID, from a file path or a
 * byte array, and can dump them as text. Each record holds only its Int32 ID, so after the shared
 * 8-byte header check ReadRecode consumes four bytes per record.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_GachaCountMgr : GDS_ManagerReader
	{	
		public Dictionary<int, GDS_GachaCount> DataList = new Dictionary<int, GDS_GachaCount>();
	
		public GDS_GachaCountMgr ()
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
		
			// With a count of 5 the loop reads 20 bytes; a count larger than the data throws
			// EndOfStreamException.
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
			GDS_GachaCount Table = new GDS_GachaCount ();
			Table.ID = (int)Reader.ReadInt32 ();
			
			// Two records with the same ID make Add throw ArgumentException.
			DataList.Add (Table.ID, Table);
		}
	
		/// <summary>
		/// Creates or overwrites GachaCount.txt under DumpBaseDir, writing a header line and then
		/// one line per record.
		/// </summary>
		public void DumpTable(string DumpBaseDir)
		{
			/* write debug string */
			StreamWriter sw = new StreamWriter (DumpBaseDir + "\\"+ "GachaCount"+".txt");
			sw.WriteLine("-------------------------------- Dump Table = GachaCount -----------------------------------");
			foreach(KeyValuePair<int, GDS_GachaCount> pair in DataList)
			{
				sw.WriteLine(pair.Value.GetDebugString());	
			}
			sw.Close ();
		}

	}
}
