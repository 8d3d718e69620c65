/*
 * Loads a binary table of content-unlock records into DataList, keyed by ID, from either a file
 * path or a byte array, and can dump the loaded records as text. Both load methods share one
 * layout: an Int16 that must equal 5098, an Int16 that must be at least 1, an Int32 record count,
 * then that many records read by ReadRecode. The two checks run in that order because each read
 * advances the same stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_ContentsUnlockMgr:GDS_ManagerReader{
		public Dictionary<int, GDS_ContentsUnlock> DataList= new Dictionary<int, GDS_ContentsUnlock>();
		public GDS_ContentsUnlockMgr()
		{

		}
		
		override public void LoadDataFile(string DataFilePath)
		{
			BinaryReader BinReader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));
			Int32 version = BinReader.ReadInt16();
			if( version != 5098)
			{
				throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
			}
			
			Int32 CheckSum = BinReader.ReadInt16();
			
			if(CheckSum < 1)
			{
				throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
			}
			
			// A count of zero or less skips the loop and leaves DataList unchanged; a count larger
			// than the data present ends in an EndOfStreamException from the reader.
			Int32 Count = BinReader.ReadInt32();
			for(int i = 0; i < Count; ++i)
			{
				ReadRecode(BinReader);
			}
			BinReader.Close();
			
		}

		override public void  LoadDataFromMemory(byte[] bytes)
		{
			Stream stream = new MemoryStream(bytes);
			BinaryReader BinReader = new BinaryReader(stream);
			Int32 version = BinReader.ReadInt16();
			if( version != 5098)
			{
				throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
			}
			
			Int32 CheckSum = BinReader.ReadInt16();
			
			if(CheckSum < 1)
			{
				throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
			}
			
			Int32 Count = BinReader.ReadInt32();
			for(int i = 0; i < Count; ++i)
			{
				ReadRecode(BinReader);
			}
			BinReader.Close();
			
		}
	
		private void ReadRecode(BinaryReader Reader)
		{
		   GDS_ContentsUnlock newData = new GDS_ContentsUnlock();
			// Records are fixed at 15 bytes: Int32 ID, Int16 map type, two Int32 values and a
			// one-byte Boolean, read in exactly the order they were written.
			newData.ID = Reader.ReadInt32();
			newData.MapType = (GDE_MapType)Reader.ReadInt16();
			newData.UnlockLevel = Reader.ReadInt32();
			newData.UnlockMapID = Reader.ReadInt32();
			newData.LockContents = Reader.ReadBoolean();
			DataList.Add(newData.ID, newData);
		}
	
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter writer;
			
			writer = new StreamWriter(DumpBaseDir + @"\ContentsUnlock.txt");
			writer.WriteLine(@"-------------------------------- Dump Table = ContentsUnlock -----------------------------------");
			foreach( KeyValuePair<int, GDS_ContentsUnlock> keyval in DataList)
			{	
				writer.WriteLine(keyval.Value.GetDebugString());
			}
			
			writer.Close();
		}

	}

}
