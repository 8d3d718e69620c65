/*
 * Loads the summon actor group table into DataList by ID, from a file or from bytes in memory, and
 * can write it out as text. After the header check, the stored count tells how many fixed 12-byte
 * records ReadRecode reads.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_SummonActorGroupMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_SummonActorGroup> DataList = new Dictionary<int, GDS_SummonActorGroup>();

		public GDS_SummonActorGroupMgr()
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
			GDS_SummonActorGroup newRec = new GDS_SummonActorGroup();
			
			// A record is three 4-byte integers: ID, actor grade and actor. With a count of 3 the
			// data is 8 header bytes plus 36, 44 bytes in total.
			newRec.ID = Reader.ReadInt32();
			
			newRec.ActorGrade = Reader.ReadInt32();
			newRec.Actor = Reader.ReadInt32();
			
			// If Add throws on a repeated ID, the records added before it stay in DataList and the
			// rest are not read.
			DataList.Add(newRec.ID, newRec);
		}
		
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter Writer = new StreamWriter(DumpBaseDir + "\\SummonActorGroup.txt");
			Writer.WriteLine("-------------------------------- Dump Table = SummonActorGroup -----------------------------------");
			
			foreach(KeyValuePair<int, GDS_SummonActorGroup>pair in DataList)
			{
				Writer.WriteLine(pair.Value.GetDebugString());
			}
			
			Writer.Close();
		}
	}
}
