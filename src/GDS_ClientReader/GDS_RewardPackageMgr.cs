/*
 * Loads reward package entries from a binary file or byte array into DataList, keyed by each
 * entry's own ID. Every entry also holds a PackageID, a reward, and two icon paths. Both loaders
 * validate the tag 5098 and a version of 1 or more, then read a record count and call ReadRecode
 * that many times. DumpTable writes the loaded entries out as text.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;
namespace GDS_ClientReader
{
	public class GDS_RewardPackageMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_ClientDefine.GDS_RewardPackage> DataList = new Dictionary<int, GDS_ClientDefine.GDS_RewardPackage>();
		public GDS_RewardPackageMgr()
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

		/// <summary>
		/// Parses the same way as LoadDataFile, but reads from a MemoryStream over the array, so no
		/// file is opened. A null array makes the MemoryStream constructor throw
		/// ArgumentNullException.
		/// </summary>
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

		void ReadRecode(BinaryReader Reader)
		{
			GDS_RewardPackage TempData = new GDS_RewardPackage();
			TempData.ID = Reader.ReadInt32();
			TempData.InName = Reader.ReadString();
			// Only ID is used as the key, so many entries can share one PackageID.
			TempData.PackageID = Reader.ReadInt32();
			TempData.RewardType = (GDE_RewardType)Reader.ReadInt16();
			TempData.RewardID = Reader.ReadInt32();
			TempData.RewardCount = Reader.ReadInt32();
			// The two strings are length-prefixed, so record size depends on the text and records
			// cannot be skipped by a fixed offset.
			TempData.IconPath = Reader.ReadString();
			TempData.IconPathBig = Reader.ReadString();


			// A duplicate ID throws ArgumentException here and stops the load partway.
			DataList.Add(TempData.ID, TempData);
		}


		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter streamWriter = new StreamWriter(DumpBaseDir + "\\RewardPackage.txt");
			streamWriter.WriteLine("-------------------------------- Dump Table = RewardPackage -----------------------------------");
			foreach (KeyValuePair<int, GDS_ClientDefine.GDS_RewardPackage> CurData in DataList)
			{
				streamWriter.WriteLine(CurData.Value.GetDebugString());

			}
			streamWriter.Close();
		}
	}
}
