/*
 * Loads a binary table of actor-combine records into DataList, keyed by each record's ID, from
 * either a file path or a byte array, and can write the loaded records out as text. Both load
 * paths read the same header, a 16-bit type tag that must be 5098 and a 16-bit version, then a
 * 32-bit record count, and hand the open reader to ReadRecode once per record.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_ActorCombineMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_ActorCombine> DataList = new Dictionary<int, GDS_ActorCombine>();

		public GDS_ActorCombineMgr()
		{
			
		}

		public override void LoadDataFile(string DataFilePath)
		{
			BinaryReader reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));
			
			int DataType = reader.ReadInt16();
			
			if(DataType != 5098) 
			{
				throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
			}
			
			int Version = reader.ReadInt16();
			
			// 지원되는 버젼보다 낮으면 예외
			if(Version < 1) 
			{
				throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
			}
			
			// A count of zero or below reads no records and leaves DataList unchanged, while a
			// count larger than the data runs out of bytes and the reader throws.
			int Count = reader.ReadInt32();
			for(int i = 0; i < Count; i++)
			{
				ReadRecode(reader);
			}
			reader.Close();
		}

		public override void LoadDataFromMemory(byte[] bytes)
		{
			BinaryReader reader = new BinaryReader(new MemoryStream(bytes));

			int DataType = reader.ReadInt16();
			
			if(DataType != 5098) 
			{
				throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
			}
			
			int Version = reader.ReadInt16();
			
			// 지원되는 버젼보다 낮으면 예외
			if(Version < 1) 
			{
				throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
			}
			
			int Count = reader.ReadInt32();
			for(int i = 0; i < Count; i++)
			{
				ReadRecode(reader);
			}
			reader.Close();
		}

		void ReadRecode(BinaryReader Reader)
		{
			GDS_ActorCombine newRec = new GDS_ActorCombine();
			
			newRec.ID = Reader.ReadInt32();
			newRec.InName = Reader.ReadString();
			
			newRec.Price = Reader.ReadInt32();
			newRec.ResultActor = Reader.ReadInt32();
			newRec.MaterialActor1 = Reader.ReadInt32();
			newRec.MaterialActor2 = Reader.ReadInt32();
			newRec.MaterialActor3 = Reader.ReadInt32();
			newRec.MaterialActor4 = Reader.ReadInt32();
			
			// Dictionary.Add throws on a repeated ID, and nothing here clears DataList, so loading
			// the same data twice into one instance fails on its first record.
			DataList.Add(newRec.ID, newRec);
		}
		
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter Writer = new StreamWriter(DumpBaseDir + "\\ActorCombine.txt");
			Writer.WriteLine("-------------------------------- Dump Table = ActorCombine -----------------------------------");
			
			foreach(KeyValuePair<int, GDS_ActorCombine>pair in DataList)
			{
				Writer.WriteLine(pair.Value.GetDebugString());
			}
			
			Writer.Close();
		}
	}
}
