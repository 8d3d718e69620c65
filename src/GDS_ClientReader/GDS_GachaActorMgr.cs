/*
 * Loads gacha actor rows, each an ID followed by six Int32 grade list values, from a binary table
 * held in a file or in memory, into DataList keyed by ID. The loaders validate the header (type
 * 5098, version at least 1), read the record count and call ReadRecode for each record. Each
 * ReadRecode call advances the shared reader by 28 bytes, and DumpTable then writes the loaded
 * rows as text.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_GachaActorMgr : GDS_ManagerReader
	{	
		/// <summary>
		/// Kept across loads, so a second load of the same table collides on its first ID and
		/// throws ArgumentException.
		/// </summary>
		public Dictionary<int, GDS_GachaActor> DataList = new Dictionary<int, GDS_GachaActor>();
	
		public GDS_GachaActorMgr ()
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
		/// Same sequence as LoadDataFile; two records here need 8 + 56 = 64 bytes.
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
			
		private void ReadRecode(BinaryReader Reader)
		{
			GDS_GachaActor Table = new GDS_GachaActor ();
			Table.ID = (int)Reader.ReadInt32 ();
			Table.Grade1List = (int)Reader.ReadInt32();
			Table.Grade2List = (int)Reader.ReadInt32();
			Table.Grade3List = (int)Reader.ReadInt32();
			Table.Grade4List = (int)Reader.ReadInt32();
			Table.Grade5List = (int)Reader.ReadInt32();
			Table.Grade6List = (int)Reader.ReadInt32();
			
			DataList.Add (Table.ID, Table);
		}
	
		/// <summary>
		/// Writes GachaActor.txt under DumpBaseDir, replacing an existing file, one GetDebugString
		/// line per row.
		/// </summary>
		public void DumpTable(string DumpBaseDir)
		{
			/* write debug string */
			StreamWriter sw = new StreamWriter (DumpBaseDir + "\\"+ "GachaActor"+".txt");
			sw.WriteLine("-------------------------------- Dump Table = GachaActor -----------------------------------");
			foreach(KeyValuePair<int, GDS_GachaActor> pair in DataList)
			{
				sw.WriteLine(pair.Value.GetDebugString());	
			}
			sw.Close ();
		}

	}
}
