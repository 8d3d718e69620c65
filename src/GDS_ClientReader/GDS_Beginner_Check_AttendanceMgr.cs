/*
 * Parses beginner attendance records, each with a name and four reward type/value pairs, from a
 * file or byte array into DataList, keyed by ID. Both loaders check the type tag 5098, require a
 * version of 1 or more, and read a 32-bit record count. ReadRecode then runs once per record in
 * file order. DumpTable writes the loaded entries to a text file under the given directory.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;
namespace GDS_ClientReader
{
	public class GDS_Beginner_Check_AttendanceMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_ClientDefine.GDS_Beginner_Check_Attendance> DataList = new Dictionary<int, GDS_ClientDefine.GDS_Beginner_Check_Attendance>();
		public GDS_Beginner_Check_AttendanceMgr()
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
			// Version 0 or a negative value is rejected. Any value of 1 or above passes, because
			// there is no upper limit.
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
			// A record is 28 fixed bytes plus the length-prefixed InName: a 4-byte ID, the string,
			// then four pairs of a 16-bit reward type and a 32-bit reward value.
			GDS_Beginner_Check_Attendance TempData = new GDS_Beginner_Check_Attendance();
			TempData.ID = Reader.ReadInt32();
			TempData.InName = Reader.ReadString();
			// The short is cast to GDE_RewardType unchecked, so undefined values are stored as
			// they are.
			TempData.RewardType1 = (GDE_RewardType)Reader.ReadInt16();
			TempData.Reward1 = Reader.ReadInt32();
			TempData.RewardType2 = (GDE_RewardType)Reader.ReadInt16();
			TempData.Reward2 = Reader.ReadInt32();
			TempData.RewardType3 = (GDE_RewardType)Reader.ReadInt16();
			TempData.Reward3 = Reader.ReadInt32();
			TempData.RewardType4 = (GDE_RewardType)Reader.ReadInt16();
			TempData.Reward4 = Reader.ReadInt32();


			DataList.Add(TempData.ID, TempData);
		}


		public void DumpTable(string DumpBaseDir)
		{
			// The dump starts with a header line and then one line per record from GetDebugString.
			StreamWriter streamWriter = new StreamWriter(DumpBaseDir + "\\Beginner_Check_Attendance.txt");
			streamWriter.WriteLine("-------------------------------- Dump Table = Beginner_Check_Attendance -----------------------------------");
			foreach (KeyValuePair<int, GDS_ClientDefine.GDS_Beginner_Check_Attendance> CurData in DataList)
			{
				streamWriter.WriteLine(CurData.Value.GetDebugString());

			}
			streamWriter.Close();
		}
	}
}
