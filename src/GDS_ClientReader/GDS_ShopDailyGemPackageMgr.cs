/*
 * Loads shop daily gem package records, each a period in days, a gem amount, three typed rewards
 * and one typed package bonus, into DataList keyed by ID. LoadDataFile and LoadDataFromMemory
 * differ only in where the bytes come from; both validate the header, read the count and call
 * ReadRecode that many times. DumpTable writes every loaded record to ShopDailyGemPackage.txt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_ShopDailyGemPackageMgr:GDS_ManagerReader{
		public Dictionary<int, GDS_ShopDailyGemPackage> DataList= new Dictionary<int, GDS_ShopDailyGemPackage>();
		public GDS_ShopDailyGemPackageMgr()
		{

		}
		
		override public void LoadDataFile(string DataFilePath)
		{
			BinaryReader BinReader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));
			// If the first Int16 is not 5098 the load stops with NotMatchedDataTypeException
			// before the second check or any record is read.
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
		   GDS_ShopDailyGemPackage newData = new GDS_ShopDailyGemPackage();
			newData.ID = Reader.ReadInt32();
			newData.PeriodDay = Reader.ReadInt32();
			newData.Gem = Reader.ReadInt32();
			// Three reward slots and the bonus each take an Int16 type and an Int32 value; with
			// the three leading Int32 fields that makes 36 bytes per record, so a count of 4 reads
			// 144 bytes.
			newData.RewardType1 = (GDE_RewardType)Reader.ReadInt16();
			newData.Reward1 = Reader.ReadInt32();
			newData.RewardType2 = (GDE_RewardType)Reader.ReadInt16();
			newData.Reward2 = Reader.ReadInt32();
			newData.RewardType3 = (GDE_RewardType)Reader.ReadInt16();
			newData.Reward3 = Reader.ReadInt32();
			newData.PackageBonusType = (GDE_PackageBonusType)Reader.ReadInt16();
			newData.PackageBonus = Reader.ReadInt32();
			DataList.Add(newData.ID, newData);
		}
	
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter writer;
			
			writer = new StreamWriter(DumpBaseDir + @"\ShopDailyGemPackage.txt");
			writer.WriteLine(@"-------------------------------- Dump Table = ShopDailyGemPackage -----------------------------------");
			foreach( KeyValuePair<int, GDS_ShopDailyGemPackage> keyval in DataList)
			{	
				writer.WriteLine(keyval.Value.GetDebugString());
			}
			
			writer.Close();
		}

	}

}
