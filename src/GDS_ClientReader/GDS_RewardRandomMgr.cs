/*
 * Reads random-reward entries from a binary file or byte array into DataList, keyed by ID. Each
 * entry is grouped by a ListID and names a reward type, ID and count. Both loaders check the 5098
 * tag and a version of at least 1, read a 32-bit count, and call ReadRecode once per entry.
 * DumpTable prints the loaded entries as text.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;
namespace GDS_ClientReader
{
	public class GDS_RewardRandomMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_ClientDefine.GDS_RewardRandom> DataList = new Dictionary<int, GDS_ClientDefine.GDS_RewardRandom>();
		public GDS_RewardRandomMgr()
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
		/// Each entry is a fixed 18 bytes: ID, ListID, a 2-byte RewardType, RewardID and
		/// RewardCount. For example, a count of 10 means an 8-byte header plus 180 bytes.
		/// </summary>
		void ReadRecode(BinaryReader Reader)
		{
			GDS_RewardRandom TempData = new GDS_RewardRandom();
			TempData.ID = Reader.ReadInt32();
			// ListID is stored as a plain field. Entries are keyed only by ID, so many entries may
			// share one ListID.
			TempData.ListID = Reader.ReadInt32();
			TempData.RewardType = (GDE_RewardType)Reader.ReadInt16();
			TempData.RewardID = Reader.ReadInt32();
			TempData.RewardCount = Reader.ReadInt32();


			DataList.Add(TempData.ID, TempData);
		}


		public void DumpTable(string DumpBaseDir)
		{
			// The output name is fixed, so each dump replaces the previous RewardRandom.txt in
			// that directory.
			StreamWriter streamWriter = new StreamWriter(DumpBaseDir + "\\RewardRandom.txt");
			streamWriter.WriteLine("-------------------------------- Dump Table = RewardRandom -----------------------------------");
			foreach (KeyValuePair<int, GDS_ClientDefine.GDS_RewardRandom> CurData in DataList)
			{
				streamWriter.WriteLine(CurData.Value.GetDebugString());

			}
			streamWriter.Close();
		}
	}
}
