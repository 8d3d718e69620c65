/*
 * Loads multiple-actor gacha rows, each four Int32 values (ID, GachaActorID, GachaActorCount,
 * BonusGachaActorID), from a binary table into DataList keyed by ID. The table comes from a file
 * path or a byte array, and both paths check the type (5098), the version (at least 1) and the
 * record count before calling ReadRecode per record. DumpTable writes the loaded rows as text.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_GachaMultipleActorMgr : GDS_ManagerReader
	{	
		public Dictionary<int, GDS_GachaMultipleActor> DataList = new Dictionary<int, GDS_GachaMultipleActor>();
	
		public GDS_GachaMultipleActorMgr ()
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
		
			// With 2 records the data is 8 + 32 = 40 bytes; a short stream throws
			// EndOfStreamException mid-loop.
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
			GDS_GachaMultipleActor Table = new GDS_GachaMultipleActor ();
			Table.ID = (int)Reader.ReadInt32 ();
			Table.GachaActorID = (int)Reader.ReadInt32();
			Table.GachaActorCount = (int)Reader.ReadInt32();
			Table.BonusGachaActorID = (int)Reader.ReadInt32();
			
			// DataList is not cleared by the loaders, so a duplicate ID, including one from an
			// earlier load, throws ArgumentException.
			DataList.Add (Table.ID, Table);
		}
	
		/// <summary>
		/// Creates or overwrites GachaMultipleActor.txt under DumpBaseDir, writing rows in
		/// DataList's enumeration order.
		/// </summary>
		public void DumpTable(string DumpBaseDir)
		{
			/* write debug string */
			StreamWriter sw = new StreamWriter (DumpBaseDir + "\\"+ "GachaMultipleActor"+".txt");
			sw.WriteLine("-------------------------------- Dump Table = GachaMultipleActor -----------------------------------");
			foreach(KeyValuePair<int, GDS_GachaMultipleActor> pair in DataList)
			{
				sw.WriteLine(pair.Value.GetDebugString());	
			}
			sw.Close ();
		}

	}
}
