/*
 * Loads the system friend table into DataList keyed by ID, from a file path or a byte array, and
 * can dump it to a text file. Both loaders share the header check, type 5098 and a version of at
 * least 1, then loop ReadRecode over the stored count.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_SystemFriendMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_SystemFriend> DataList = new Dictionary<int, GDS_SystemFriend>();

		public GDS_SystemFriendMgr()
		{
			
		}

		public override void LoadDataFile(string DataFilePath)
		{
			// A missing file throws when it is opened, and a type or version mismatch throws
			// before any record is added, leaving DataList unchanged.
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
			GDS_SystemFriend newRec = new GDS_SystemFriend();
			
			newRec.ID = Reader.ReadInt32();
			// The name is a length-prefixed string, so the actor and level fields that follow
			// begin at an offset that depends on the name's length.
			newRec.InName = Reader.ReadString();
			
			newRec.Actor = Reader.ReadInt32();
			newRec.ActorLevel = Reader.ReadInt32();
			
			DataList.Add(newRec.ID, newRec);
		}
		
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter Writer = new StreamWriter(DumpBaseDir + "\\SystemFriend.txt");
			Writer.WriteLine("-------------------------------- Dump Table = SystemFriend -----------------------------------");
			
			foreach(KeyValuePair<int, GDS_SystemFriend>pair in DataList)
			{
				Writer.WriteLine(pair.Value.GetDebugString());
			}
			
			Writer.Close();
		}
	}
}
