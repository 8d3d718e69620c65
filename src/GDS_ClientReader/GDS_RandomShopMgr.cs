/*
 * Reads the random-shop goods table into DataList keyed by ID, from a file or from memory, and can
 * dump it as text. After the header check and count, ReadRecode is called once per record, reading
 * a name followed by fixed-width numeric fields.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_RandomShopMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_RandomShop> DataList = new Dictionary<int, GDS_RandomShop>();

		public GDS_RandomShopMgr()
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
			// Wrapping the array in a MemoryStream lets the same header and record parsing run on
			// data that was never a file; a null array throws from the MemoryStream constructor.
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
			GDS_RandomShop newRec = new GDS_RandomShop();
			
			newRec.ID = Reader.ReadInt32();
			newRec.InName = Reader.ReadString();
			
			// After the name string each record has 24 fixed bytes: 2 for goods type, 4 for goods
			// ID, 2 for price type, then four 4-byte values for price, count and the minimum and
			// maximum team levels.
			newRec.GoodsType = (GDE_ShopGoodsType)Reader.ReadInt16();
			newRec.GoodsID = Reader.ReadInt32();
			newRec.PriceType = (GDE_PriceType)Reader.ReadInt16();
			newRec.Price = Reader.ReadInt32();
			newRec.Count = Reader.ReadInt32();
			newRec.MinTeamLevel = Reader.ReadInt32();
			newRec.MaxTeamLevel = Reader.ReadInt32();
			
			DataList.Add(newRec.ID, newRec);
		}
		
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter Writer = new StreamWriter(DumpBaseDir + "\\RandomShop.txt");
			Writer.WriteLine("-------------------------------- Dump Table = RandomShop -----------------------------------");
			
			foreach(KeyValuePair<int, GDS_RandomShop>pair in DataList)
			{
				Writer.WriteLine(pair.Value.GetDebugString());
			}
			
			Writer.Close();
		}
	}
}
