/*
 * Loads rune fixed-ability rows from a binary file or byte array into DataList, keyed by row ID.
 * Each row holds a rune ID, an enchant value, a main ability, and four sub abilities. Both loaders
 * check the 5098 tag and a minimum version of 1, read a 32-bit row count, and call ReadRecode once
 * per row. DumpTable writes the rows to a text file.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;
namespace GDS_ClientReader
{
	public class GDS_RuneFixedAbilityMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_ClientDefine.GDS_RuneFixedAbility> DataList = new Dictionary<int, GDS_ClientDefine.GDS_RuneFixedAbility>();
		public GDS_RuneFixedAbilityMgr()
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
		/// All eight fields are 32-bit ints, so every row is exactly 32 bytes. For example, 5 rows
		/// occupy 160 bytes after the 8-byte header.
		/// </summary>
		void ReadRecode(BinaryReader Reader)
		{
			GDS_RuneFixedAbility TempData = new GDS_RuneFixedAbility();
			TempData.ID = Reader.ReadInt32();
			TempData.RuneID = Reader.ReadInt32();
			TempData.Enchant = Reader.ReadInt32();
			TempData.MainAbility = Reader.ReadInt32();
			TempData.SubAbility1 = Reader.ReadInt32();
			TempData.SubAbility2 = Reader.ReadInt32();
			TempData.SubAbility3 = Reader.ReadInt32();
			TempData.SubAbility4 = Reader.ReadInt32();


			// The key is ID, not RuneID, so several rows for one rune at different Enchant values
			// can coexist.
			DataList.Add(TempData.ID, TempData);
		}


		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter streamWriter = new StreamWriter(DumpBaseDir + "\\RuneFixedAbility.txt");
			streamWriter.WriteLine("-------------------------------- Dump Table = RuneFixedAbility -----------------------------------");
			// Dictionary enumeration order is not specified by the type, so dump lines need not
			// follow file order.
			foreach (KeyValuePair<int, GDS_ClientDefine.GDS_RuneFixedAbility> CurData in DataList)
			{
				streamWriter.WriteLine(CurData.Value.GetDebugString());

			}
			streamWriter.Close();
		}
	}
}
