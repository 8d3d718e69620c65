/*
 * Loads the special dungeon table into DataList by ID from a file path or a byte array, and can
 * write every record to a text file. Both loaders verify the same 5098 type tag and minimum
 * version, read a count and let ReadRecode pull one record at a time from the shared reader. Each
 * record has a name, group and difficulty, a token reward, two map slots, five rune slots and two
 * icon paths.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_SpecialDungeonMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_SpecialDungeon> DataList = new Dictionary<int, GDS_SpecialDungeon>();

		public GDS_SpecialDungeonMgr()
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
			GDS_SpecialDungeon newRec = new GDS_SpecialDungeon();
			
			newRec.ID = Reader.ReadInt32();
			newRec.InName = Reader.ReadString();
			
			newRec.GroupID = Reader.ReadInt32();
			newRec.DifficultyType = (GDE_DifficultyType)Reader.ReadInt16();
			newRec.ClearRewardDungeonToken = Reader.ReadInt32();
			// Map1 and Map2 and DropRune1 to DropRune5 are numbered fixed slots read one after
			// another, so adding a slot means changing this method and the data layout together.
			newRec.Map1 = Reader.ReadInt32();
			newRec.Map2 = Reader.ReadInt32();
			newRec.DropRune1 = Reader.ReadInt32();
			newRec.DropRune2 = Reader.ReadInt32();
			newRec.DropRune3 = Reader.ReadInt32();
			newRec.DropRune4 = Reader.ReadInt32();
			newRec.DropRune5 = Reader.ReadInt32();
			// The two path strings end the record, so the next record starts right after the
			// second string's bytes.
			newRec.IconPath = Reader.ReadString();
			newRec.SlotIconPath = Reader.ReadString();
			
			DataList.Add(newRec.ID, newRec);
		}
		
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter Writer = new StreamWriter(DumpBaseDir + "\\SpecialDungeon.txt");
			Writer.WriteLine("-------------------------------- Dump Table = SpecialDungeon -----------------------------------");
			
			foreach(KeyValuePair<int, GDS_SpecialDungeon>pair in DataList)
			{
				Writer.WriteLine(pair.Value.GetDebugString());
			}
			
			Writer.Close();
		}
	}
}
