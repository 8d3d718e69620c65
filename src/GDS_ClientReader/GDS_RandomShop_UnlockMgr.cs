/*
 * Loads the random-shop unlock table into DataList keyed by ID, from a file or from bytes, and can
 * dump it to a text file. The header must carry type 5098 and a version of at least 1, followed by
 * a record count that drives the ReadRecode loop.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_RandomShop_UnlockMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_RandomShop_Unlock> DataList = new Dictionary<int, GDS_RandomShop_Unlock>();

		public GDS_RandomShop_UnlockMgr()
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
			GDS_RandomShop_Unlock newRec = new GDS_RandomShop_Unlock();
			
			// Each record is 14 bytes with no string: ID 4, slot ID 4, price type 2 and price 4.
			// With a count of 2 the data is an 8-byte header plus 28 bytes of records, 36 in
			// total.
			newRec.ID = Reader.ReadInt32();
			
			newRec.SlotID = Reader.ReadInt32();
			newRec.PriceType = (GDE_PriceType)Reader.ReadInt16();
			newRec.Price = Reader.ReadInt32();
			
			DataList.Add(newRec.ID, newRec);
		}
		
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter Writer = new StreamWriter(DumpBaseDir + "\\RandomShop_Unlock.txt");
			Writer.WriteLine("-------------------------------- Dump Table = RandomShop_Unlock -----------------------------------");
			
			// Lines come out in the dictionary's enumeration order, which is not guaranteed to
			// follow ID order.
			foreach(KeyValuePair<int, GDS_RandomShop_Unlock>pair in DataList)
			{
				Writer.WriteLine(pair.Value.GetDebugString());
			}
			
			Writer.Close();
		}
	}
}
