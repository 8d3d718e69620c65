/*
 * Loads shop random-trigger conditions from a binary file or byte array into DataList, keyed by
 * ID. Each condition holds a trigger type, a shop ID, and team level, monthly payment, arena grade
 * and actor grade limits. Both loaders validate the 5098 tag and a version of 1 or more, then read
 * a count and call ReadRecode once per condition. DumpTable writes the loaded conditions as text.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;
namespace GDS_ClientReader
{
	public class GDS_ShopRandomTriggerMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_ClientDefine.GDS_ShopRandomTrigger> DataList = new Dictionary<int, GDS_ClientDefine.GDS_ShopRandomTrigger>();
		public GDS_ShopRandomTriggerMgr()
		{
		}
		public override void LoadDataFile(string DataFilePath)
		{
			BinaryReader BinReader = new System.IO.BinaryReader(System.IO.File.Open(DataFilePath, FileMode.Open));
			int DataType = BinReader.ReadInt16(); if (DataType != 5098)
			{
				throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
			}
			int DataVersion = BinReader.ReadInt16(); if (DataVersion < 1)
			{
				throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
			}
			int NumOfRecord = BinReader.ReadInt32();
			for (int i = 0; i < NumOfRecord; ++i)
				ReadRecode(BinReader);
			BinReader.Close();
		}

		public override void LoadDataFromMemory(byte[] bytes)
		{
			BinaryReader BinReader = new BinaryReader(new MemoryStream(bytes));
			int DataType = BinReader.ReadInt16(); if (DataType != 5098)
			{
				throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
			}
			int DataVersion = BinReader.ReadInt16(); if (DataVersion < 1)
			{
				throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
			}
			int NumOfRecord = BinReader.ReadInt32();
			for (int i = 0; i < NumOfRecord; ++i)
				ReadRecode(BinReader);
			BinReader.Close();
		}

		/// <summary>
		/// Each record is a fixed 34 bytes: a 4-byte ID, a 2-byte trigger type, then seven 4-byte
		/// ints.
		/// </summary>
		void ReadRecode(BinaryReader Reader)
		{
			GDS_ShopRandomTrigger TempData = new GDS_ShopRandomTrigger();
			TempData.ID = Reader.ReadInt32();
			// The cast to GDE_ShopRandomTriggerType keeps any 16-bit value, whether defined or
			// not.
			TempData.RandomTriggerType = (GDE_ShopRandomTriggerType)Reader.ReadInt16();
			TempData.ShopID = Reader.ReadInt32();
			// Min and Max values are stored exactly as read. Nothing here checks that a minimum is
			// not above its maximum.
			TempData.MinTeamLevel = Reader.ReadInt32();
			TempData.MaxTeamLevel = Reader.ReadInt32();
			TempData.MinMonthlyPayment = Reader.ReadInt32();
			TempData.MinArenaGrade = Reader.ReadInt32();
			TempData.MaxArenaGrade = Reader.ReadInt32();
			TempData.MinActorGrade = Reader.ReadInt32();


			DataList.Add(TempData.ID, TempData);
		}


		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter streamWriter = new StreamWriter(DumpBaseDir + "\\ShopRandomTrigger.txt");
			streamWriter.WriteLine("-------------------------------- Dump Table = ShopRandomTrigger -----------------------------------");
			foreach (KeyValuePair<int, GDS_ClientDefine.GDS_ShopRandomTrigger> CurData in DataList)
			{
				streamWriter.WriteLine(CurData.Value.GetDebugString());

			}
			streamWriter.Close();
		}
	}
}
