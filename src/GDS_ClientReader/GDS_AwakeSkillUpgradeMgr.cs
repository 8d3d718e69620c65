/*
 * Loads awake skill upgrade records from a binary file or byte array into DataList, keyed by ID,
 * and can dump them to a text file. Both load methods check the same header before calling
 * ReadRecode once per record: tag 5098, version at least 1, then a 32-bit record count. DumpTable
 * writes one debug line for each entry already loaded.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;
namespace GDS_ClientReader
{
	public class GDS_AwakeSkillUpgradeMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_ClientDefine.GDS_AwakeSkillUpgrade> DataList = new Dictionary<int, GDS_ClientDefine.GDS_AwakeSkillUpgrade>();
		public GDS_AwakeSkillUpgradeMgr()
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
		/// Fields must be read in the stored order. Each record is a fixed 30 bytes: a 4-byte ID, a
		/// 2-byte element, then six 4-byte ints. Misreading one width shifts every later record.
		/// </summary>
		void ReadRecode(BinaryReader Reader)
		{
			GDS_AwakeSkillUpgrade TempData = new GDS_AwakeSkillUpgrade();
			TempData.ID = Reader.ReadInt32();
			// The 16-bit value is cast to GDE_ActorElement with no range check, so a number that
			// is not a defined member is kept as it is.
			TempData.ActorElement = (GDE_ActorElement)Reader.ReadInt16();
			TempData.BaseGrade = Reader.ReadInt32();
			TempData.MaterialID1 = Reader.ReadInt32();
			TempData.MaterialCount1 = Reader.ReadInt32();
			TempData.MaterialID2 = Reader.ReadInt32();
			TempData.MaterialCount2 = Reader.ReadInt32();
			TempData.UpgradePrice = Reader.ReadInt32();


			DataList.Add(TempData.ID, TempData);
		}


		public void DumpTable(string DumpBaseDir)
		{
			// The directory and file name are joined with a backslash. StreamWriter creates the
			// file, or overwrites it if it exists.
			StreamWriter streamWriter = new StreamWriter(DumpBaseDir + "\\AwakeSkillUpgrade.txt");
			streamWriter.WriteLine("-------------------------------- Dump Table = AwakeSkillUpgrade -----------------------------------");
			foreach (KeyValuePair<int, GDS_ClientDefine.GDS_AwakeSkillUpgrade> CurData in DataList)
			{
				streamWriter.WriteLine(CurData.Value.GetDebugString());

			}
			streamWriter.Close();
		}
	}
}
