/*
 * Loads the special dungeon rotation table into DataList by ID, from disk or memory, and can dump
 * it as text. Each load checks the 5098 type tag and a version of at least 1, reads a record
 * count, then calls ReadRecode that many times on the same reader.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_SpecialDungeonRotationMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_SpecialDungeonRotation> DataList = new Dictionary<int, GDS_SpecialDungeonRotation>();

		public GDS_SpecialDungeonRotationMgr()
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
			GDS_SpecialDungeonRotation newRec = new GDS_SpecialDungeonRotation();
			
			newRec.ID = Reader.ReadInt32();
			// Each record is the ID plus six 4-byte dungeon values, 28 bytes with no string. With
			// a count of 4 the data needs 8 header bytes plus 112, 120 in total, and any bytes
			// after the last counted record are left unread.
			newRec.Dungeon1 = Reader.ReadInt32();
			newRec.Dungeon2 = Reader.ReadInt32();
			newRec.Dungeon3 = Reader.ReadInt32();
			newRec.Dungeon4 = Reader.ReadInt32();
			newRec.Dungeon5 = Reader.ReadInt32();
			newRec.Dungeon6 = Reader.ReadInt32();

			DataList.Add(newRec.ID, newRec);
		}
		
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter Writer = new StreamWriter(DumpBaseDir + "\\SpecialDungeonRotation.txt");
			Writer.WriteLine("-------------------------------- Dump Table = SpecialDungeonRotation -----------------------------------");
			
			foreach(KeyValuePair<int, GDS_SpecialDungeonRotation>pair in DataList)
			{
				Writer.WriteLine(pair.Value.GetDebugString());
			}
			
			Writer.Close();
		}
	}
}
