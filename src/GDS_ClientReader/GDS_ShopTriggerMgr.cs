/*
 * Loads shop trigger records, each a minimum team level, minimum total and recent payments, and a
 * recommended goods ID, into DataList keyed by ID. Both loaders share the header checks and the
 * per-record loop, and DumpTable writes the results as text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_ShopTriggerMgr:GDS_ManagerReader{
		public Dictionary<int, GDS_ShopTrigger> DataList= new Dictionary<int, GDS_ShopTrigger>();
		public GDS_ShopTriggerMgr()
		{

		}
		
		override public void LoadDataFile(string DataFilePath)
		{
			// File.Open with FileMode.Open throws if the path does not exist, before any header
			// check runs.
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
		   GDS_ShopTrigger newData = new GDS_ShopTrigger();
			// Five consecutive Int32 values make each record 20 bytes; a file holding 3 records is
			// 8 + 60 = 68 bytes long.
			newData.ID = Reader.ReadInt32();
			newData.MinTeamLevel = Reader.ReadInt32();
			newData.MinTotalPayment = Reader.ReadInt32();
			newData.MinRecentPayment = Reader.ReadInt32();
			newData.RecommendGoods = Reader.ReadInt32();
			DataList.Add(newData.ID, newData);
		}
	
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter writer;
			
			writer = new StreamWriter(DumpBaseDir + @"\ShopTrigger.txt");
			writer.WriteLine(@"-------------------------------- Dump Table = ShopTrigger -----------------------------------");
			foreach( KeyValuePair<int, GDS_ShopTrigger> keyval in DataList)
			{	
				// GetDebugString supplies the whole line for each record, so this method adds only
				// the header line above the records.
				writer.WriteLine(keyval.Value.GetDebugString());
			}
			
			writer.Close();
		}

	}

}
