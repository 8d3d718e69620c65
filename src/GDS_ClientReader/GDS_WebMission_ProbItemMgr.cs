/*
 * Loads web mission probability-item records from a binary file or byte array into DataList. Each
 * record carries only its ID, which is also the key. Both loaders require the 5098 tag and a
 * version of at least 1, read a 32-bit count, and call ReadRecode once per record. DumpTable
 * writes the loaded records to a text file.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;
namespace GDS_ClientReader
{
	public class GDS_WebMission_ProbItemMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_ClientDefine.GDS_WebMission_ProbItem> DataList = new Dictionary<int, GDS_ClientDefine.GDS_WebMission_ProbItem>();
		public GDS_WebMission_ProbItemMgr()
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
		/// Each record is a single 4-byte ID. For example, 3 records make an 8-byte header plus 12
		/// bytes, 20 in all.
		/// </summary>
		void ReadRecode(BinaryReader Reader)
		{
			GDS_WebMission_ProbItem TempData = new GDS_WebMission_ProbItem();
			TempData.ID = Reader.ReadInt32();


			// Two records with the same ID make Dictionary.Add throw ArgumentException.
			DataList.Add(TempData.ID, TempData);
		}


		public void DumpTable(string DumpBaseDir)
		{
			// The path is the directory plus a backslash and a fixed name. The directory must
			// already exist, or the StreamWriter constructor throws.
			StreamWriter streamWriter = new StreamWriter(DumpBaseDir + "\\WebMission_ProbItem.txt");
			streamWriter.WriteLine("-------------------------------- Dump Table = WebMission_ProbItem -----------------------------------");
			foreach (KeyValuePair<int, GDS_ClientDefine.GDS_WebMission_ProbItem> CurData in DataList)
			{
				streamWriter.WriteLine(CurData.Value.GetDebugString());

			}
			streamWriter.Close();
		}
	}
}
