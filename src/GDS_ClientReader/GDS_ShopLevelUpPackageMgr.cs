/*
 * Loads level-up shop package records, each a required team level and one typed reward, into
 * DataList keyed by ID. Both load methods read a shared header and then a fixed count of records
 * through ReadRecode; DumpTable lists the loaded records in a text file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_ShopLevelUpPackageMgr:GDS_ManagerReader{
		public Dictionary<int, GDS_ShopLevelUpPackage> DataList= new Dictionary<int, GDS_ShopLevelUpPackage>();
		public GDS_ShopLevelUpPackageMgr()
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
			
			// Count is read as a signed Int32 right after the two header checks, and records
			// follow immediately with no padding.
			Int32 Count = BinReader.ReadInt32();
			for(int i = 0; i < Count; ++i)
			{
				ReadRecode(BinReader);
			}
			BinReader.Close();
			
		}
	
		private void ReadRecode(BinaryReader Reader)
		{
		   GDS_ShopLevelUpPackage newData = new GDS_ShopLevelUpPackage();
			// Records are 14 bytes: Int32 ID, Int32 ReqTeamLevel, Int16 reward type, Int32 reward;
			// a count of 5 therefore needs 70 bytes after the header.
			newData.ID = Reader.ReadInt32();
			newData.ReqTeamLevel = Reader.ReadInt32();
			newData.RewardType = (GDE_RewardType)Reader.ReadInt16();
			newData.Reward = Reader.ReadInt32();
			DataList.Add(newData.ID, newData);
		}
	
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter writer;
			
			writer = new StreamWriter(DumpBaseDir + @"\ShopLevelUpPackage.txt");
			writer.WriteLine(@"-------------------------------- Dump Table = ShopLevelUpPackage -----------------------------------");
			// Lines come out in the dictionary's enumeration order, not sorted by ID.
			foreach( KeyValuePair<int, GDS_ShopLevelUpPackage> keyval in DataList)
			{	
				writer.WriteLine(keyval.Value.GetDebugString());
			}
			
			writer.Close();
		}

	}

}
