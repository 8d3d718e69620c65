/*
 * Reads a binary table of awake-effect records into DataList, keyed by record ID, and can write
 * the loaded table out as text. LoadDataFile and LoadDataFromMemory parse the same layout: a
 * 16-bit type tag that must be 5098, a 16-bit version of at least 1, a 32-bit record count, then
 * that many records. Each record is handed to ReadRecode, which fills DataList. DumpTable only
 * reads DataList, so it shows whatever earlier loads stored.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;
namespace GDS_ClientReader
{
	public class GDS_AwakeEffectMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_ClientDefine.GDS_AwakeEffect> DataList = new Dictionary<int, GDS_ClientDefine.GDS_AwakeEffect>();
		public GDS_AwakeEffectMgr()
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
			// A count of zero or less reads no records. A count larger than the data holds ends in
			// an EndOfStreamException from the reader.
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

		void ReadRecode(BinaryReader Reader)
		{
			GDS_AwakeEffect TempData = new GDS_AwakeEffect();
			TempData.ID = Reader.ReadInt32();
			// ReadString takes a 7-bit-encoded length prefix and then that many UTF-8 bytes, so
			// "abc" uses 4 bytes.
			TempData.AwakeEffect1 = Reader.ReadString();
			TempData.AwakeEffect2 = Reader.ReadString();
			TempData.AwakeEffect3 = Reader.ReadString();
			TempData.AwakeEffect4 = Reader.ReadString();
			TempData.AwakeEffect5 = Reader.ReadString();


			// DataList is not cleared between loads, so a second load adds to the first, and a
			// repeated ID makes Dictionary.Add throw ArgumentException.
			DataList.Add(TempData.ID, TempData);
		}


		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter streamWriter = new StreamWriter(DumpBaseDir + "\\AwakeEffect.txt");
			streamWriter.WriteLine("-------------------------------- Dump Table = AwakeEffect -----------------------------------");
			foreach (KeyValuePair<int, GDS_ClientDefine.GDS_AwakeEffect> CurData in DataList)
			{
				streamWriter.WriteLine(CurData.Value.GetDebugString());

			}
			streamWriter.Close();
		}
	}
}
