/*
 * Loads transmute recipes into DataList, keyed by ID. Each recipe holds a result item, a cost, and
 * one material with its count. The recipes come from a binary file or byte array that starts with
 * the 5098 tag, a version of at least 1, and a 32-bit record count; ReadRecode runs once per
 * record. DumpTable writes the recipes to a text file.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;
namespace GDS_ClientReader
{
	public class GDS_TransmuteMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_ClientDefine.GDS_Transmute> DataList = new Dictionary<int, GDS_ClientDefine.GDS_Transmute>();
		public GDS_TransmuteMgr()
		{
		}
		public override void LoadDataFile(string DataFilePath)
		{
			// FileMode.Open requires the file to exist, so a missing path throws
			// FileNotFoundException before any header is read.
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
			// Closing the reader also closes the file stream it wraps.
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
		/// Each recipe is five 32-bit ints, a fixed 20 bytes. For example, 4 recipes follow the
		/// header as 80 bytes.
		/// </summary>
		void ReadRecode(BinaryReader Reader)
		{
			GDS_Transmute TempData = new GDS_Transmute();
			TempData.ID = Reader.ReadInt32();
			TempData.ResultItem = Reader.ReadInt32();
			TempData.ReqCost = Reader.ReadInt32();
			TempData.MaterialID = Reader.ReadInt32();
			TempData.MaterialCount = Reader.ReadInt32();


			DataList.Add(TempData.ID, TempData);
		}


		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter streamWriter = new StreamWriter(DumpBaseDir + "\\Transmute.txt");
			streamWriter.WriteLine("-------------------------------- Dump Table = Transmute -----------------------------------");
			foreach (KeyValuePair<int, GDS_ClientDefine.GDS_Transmute> CurData in DataList)
			{
				streamWriter.WriteLine(CurData.Value.GetDebugString());

			}
			streamWriter.Close();
		}
	}
}
