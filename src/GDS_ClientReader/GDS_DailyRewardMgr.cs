/*
 * Reads daily-reward records, each with an ID, an internal name, a reward type, a day limit and
 * five day slots, into DataList keyed by ID. Loading works from a file or from a byte array; both
 * validate the same header and then hand each record to ReadRecode, which adds it to the
 * dictionary. DumpTable writes one debug line per stored record, so it reflects whatever loads ran
 * before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_DailyRewardMgr:GDS_ManagerReader{
		public Dictionary<int, GDS_DailyReward> DataList= new Dictionary<int, GDS_DailyReward>();
		public GDS_DailyRewardMgr()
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
			
			// Example: a count of 2 makes ReadRecode run twice and, with two 5-character ASCII
			// names, consumes 2 × (40 + 6) = 92 bytes after the 8-byte header.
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
		   GDS_DailyReward newData = new GDS_DailyReward();
			newData.ID = Reader.ReadInt32();
			newData.InName = Reader.ReadString();
			newData.DailyRewardType = (GDE_DailyRewardType)Reader.ReadInt16();
			newData.TakeRewardLimitDay = Reader.ReadInt32();
			// The five day slots follow one pattern, an Int16 reward type then an Int32 amount,
			// six bytes each; reading a sixth day would need the data to hold it at exactly this
			// position.
			newData.Day1RewardType = (GDE_RewardType)Reader.ReadInt16();
			newData.Day1Reward = Reader.ReadInt32();
			newData.Day2RewardType = (GDE_RewardType)Reader.ReadInt16();
			newData.Day2Reward = Reader.ReadInt32();
			newData.Day3RewardType = (GDE_RewardType)Reader.ReadInt16();
			newData.Day3Reward = Reader.ReadInt32();
			newData.Day4RewardType = (GDE_RewardType)Reader.ReadInt16();
			newData.Day4Reward = Reader.ReadInt32();
			newData.Day5RewardType = (GDE_RewardType)Reader.ReadInt16();
			newData.Day5Reward = Reader.ReadInt32();
			DataList.Add(newData.ID, newData);
		}
	
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter writer;
			
			writer = new StreamWriter(DumpBaseDir + @"\DailyReward.txt");
			writer.WriteLine(@"-------------------------------- Dump Table = DailyReward -----------------------------------");
			foreach( KeyValuePair<int, GDS_DailyReward> keyval in DataList)
			{	
				writer.WriteLine(keyval.Value.GetDebugString());
			}
			
			writer.Close();
		}

	}

}
