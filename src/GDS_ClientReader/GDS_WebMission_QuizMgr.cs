/*
 * Loads web mission quiz records, each holding only an ID, from a binary file or byte array into
 * DataList, keyed by that ID. Both loaders check the 5098 tag, reject versions below 1, read a
 * record count, and call ReadRecode once per record. DumpTable writes one debug line per loaded
 * record.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;
namespace GDS_ClientReader
{
	public class GDS_WebMission_QuizMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_ClientDefine.GDS_WebMission_Quiz> DataList = new Dictionary<int, GDS_ClientDefine.GDS_WebMission_Quiz>();
		public GDS_WebMission_QuizMgr()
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
			// ReadInt32 reads four bytes, least significant first. For example, the bytes 02 00 00
			// 00 give a count of 2.
			int NumOfRecord = BinReader.ReadInt32();
			for (int i = 0; i < NumOfRecord; ++i)
				ReadRecode(BinReader);
			BinReader.Close();
		}

		void ReadRecode(BinaryReader Reader)
		{
			GDS_WebMission_Quiz TempData = new GDS_WebMission_Quiz();
			// Only the 4-byte ID is read per record, so the data after the header must be exactly
			// 4 bytes times the count.
			TempData.ID = Reader.ReadInt32();


			DataList.Add(TempData.ID, TempData);
		}


		public void DumpTable(string DumpBaseDir)
		{
			// StreamWriter replaces an existing WebMission_Quiz.txt rather than appending to it.
			StreamWriter streamWriter = new StreamWriter(DumpBaseDir + "\\WebMission_Quiz.txt");
			streamWriter.WriteLine("-------------------------------- Dump Table = WebMission_Quiz -----------------------------------");
			foreach (KeyValuePair<int, GDS_ClientDefine.GDS_WebMission_Quiz> CurData in DataList)
			{
				streamWriter.WriteLine(CurData.Value.GetDebugString());

			}
			streamWriter.Close();
		}
	}
}
