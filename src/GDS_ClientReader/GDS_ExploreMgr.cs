/*
 * Loads the explore table into DataList by ID from a file or a byte array, and can write it to a
 * text file. The two load methods validate the same header, type 5098 and a version of 1 or more,
 * read a record count and call ReadRecode that many times. ReadRecode reads the longest record
 * layout shown here, mixing integers, 16-bit enum values and five strings.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_ExploreMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_Explore> DataList = new Dictionary<int, GDS_Explore>();

		public GDS_ExploreMgr()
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
			GDS_Explore newRec = new GDS_Explore();
			
			newRec.ID = Reader.ReadInt32();
			newRec.InName = Reader.ReadString();
			
			// The rarity, reward type, three classes and three elements are read as 2-byte values
			// and the other numbers as 4-byte values; reading any field at the wrong width shifts
			// every later field in this record and all following records.
			newRec.Rare_Type = (GDE_RareType)Reader.ReadInt16();
			newRec.ReqMap = Reader.ReadInt32();
			newRec.ExploreTime = Reader.ReadInt32();
			newRec.CoolTime = Reader.ReadInt32();
			// Strings use BinaryReader's length-prefixed format, decoded as UTF-8 by default, so
			// each one's size varies and record offsets cannot be computed in advance.
			newRec.RewardInName = Reader.ReadString();
			newRec.RewardIcon = Reader.ReadString();
			newRec.RewardExp = Reader.ReadInt32();
			newRec.RewardGold = Reader.ReadInt32();
			newRec.SuccessRewardType = (GDE_RewardType)Reader.ReadInt16();
			newRec.SuccessReward = Reader.ReadInt32();
			newRec.SuccessRewardCount = Reader.ReadInt32();
			newRec.ReqActorCount = Reader.ReadInt32();
			newRec.RecBattlePower = Reader.ReadInt32();
			newRec.RecClass1 = (GDE_ActorClass)Reader.ReadInt16();
			newRec.RecClass2 = (GDE_ActorClass)Reader.ReadInt16();
			newRec.RecClass3 = (GDE_ActorClass)Reader.ReadInt16();
			newRec.RecElement1 = (GDE_ActorElement)Reader.ReadInt16();
			newRec.RecElement2 = (GDE_ActorElement)Reader.ReadInt16();
			newRec.RecElement3 = (GDE_ActorElement)Reader.ReadInt16();
			newRec.ActorIconPath = Reader.ReadString();
			newRec.MapIconPath = Reader.ReadString();
			
			DataList.Add(newRec.ID, newRec);
		}
		
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter Writer = new StreamWriter(DumpBaseDir + "\\Explore.txt");
			Writer.WriteLine("-------------------------------- Dump Table = Explore -----------------------------------");
			
			foreach(KeyValuePair<int, GDS_Explore>pair in DataList)
			{
				Writer.WriteLine(pair.Value.GetDebugString());
			}
			
			Writer.Close();
		}
	}
}
