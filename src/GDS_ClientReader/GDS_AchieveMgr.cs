/*
 * Parses a binary table of achievement records into DataList, keyed by each record's ID, and can
 * write those records back out as text. LoadDataFile and LoadDataFromMemory read the same 8-byte
 * header, two Int16 values then an Int32 record count, and call ReadRecode once per record, so a
 * file and an in-memory copy of it give the same result. DumpTable prints only what a load has
 * already put into DataList.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_AchieveMgr:GDS_ManagerReader{
		/// <summary>
		/// Filled only by ReadRecode and not cleared here, so a second load adds to earlier entries
		/// and throws on any ID already present.
		/// </summary>
		public Dictionary<int, GDS_Achieve> DataList= new Dictionary<int, GDS_Achieve>();
		public GDS_AchieveMgr()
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
		   GDS_Achieve newData = new GDS_Achieve();
			newData.ID = Reader.ReadInt32();
			newData.InName = Reader.ReadString();
			// Each record has 34 fixed bytes plus the length-prefixed InName; enum fields are cast
			// from Int16 without range checks, so unknown codes pass through unchanged.
			newData.RepeatType = (GDE_RepeatType)Reader.ReadInt16();
			newData.AchieveType = (GDE_AchieveType)Reader.ReadInt16();
			newData.Count = Reader.ReadInt32();
			newData.Param1 = Reader.ReadInt32();
			newData.Param2 = Reader.ReadInt32();
			newData.Param3 = Reader.ReadInt32();
			newData.Appear_ReqMissionID = Reader.ReadInt32();
			newData.ClearRewardType = (GDE_RewardType)Reader.ReadInt16();
			newData.ClearReward = Reader.ReadInt32();
			DataList.Add(newData.ID, newData);
		}
	
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter writer;
			
			writer = new StreamWriter(DumpBaseDir + @"\Achieve.txt");
			writer.WriteLine(@"-------------------------------- Dump Table = Achieve -----------------------------------");
			foreach( KeyValuePair<int, GDS_Achieve> keyval in DataList)
			{	
				writer.WriteLine(keyval.Value.GetDebugString());
			}
			
			writer.Close();
		}

	}

}
