/*
 * Reads gacha actor list rows, each three Int32 values (ID, ListID, Actor), from a binary table
 * into DataList keyed by ID, and dumps them as text. Both loaders share the header check and the
 * count loop that calls ReadRecode. DataList is keyed by the row's own ID, not ListID, so several
 * rows can share one ListID.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_GachaActorListMgr : GDS_ManagerReader
	{	
		public Dictionary<int, GDS_GachaActorList> DataList = new Dictionary<int, GDS_GachaActorList>();
	
		public GDS_GachaActorListMgr ()
		{

		}
		
		/// <summary>
		/// With N records the data is 8 + 12N bytes, so three records make 44 bytes; any trailing
		/// bytes are left unread.
		/// </summary>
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
			GDS_GachaActorList Table = new GDS_GachaActorList ();
			Table.ID = (int)Reader.ReadInt32 ();
			Table.ListID = (int)Reader.ReadInt32();
			Table.Actor = (int)Reader.ReadInt32();
			
			// A repeated ID throws ArgumentException, and rows added before it stay in DataList.
			DataList.Add (Table.ID, Table);
		}
	
		/// <summary>
		/// Creates or overwrites GachaActorList.txt under DumpBaseDir, with one line per row after
		/// the header.
		/// </summary>
		public void DumpTable(string DumpBaseDir)
		{
			/* write debug string */
			StreamWriter sw = new StreamWriter (DumpBaseDir + "\\"+ "GachaActorList"+".txt");
			sw.WriteLine("-------------------------------- Dump Table = GachaActorList -----------------------------------");
			foreach(KeyValuePair<int, GDS_GachaActorList> pair in DataList)
			{
				sw.WriteLine(pair.Value.GetDebugString());	
			}
			sw.Close ();
		}

	}
}
