/*
 * Loads web mission definitions from a binary file or byte array into DataList, keyed by ID. Each
 * definition has a name, group IDs, a mission type, counting conditions, point settings, a reward
 * limit, a daily-reset flag, and three reward slots. Both loaders check the 5098 tag and a version
 * of at least 1, read a record count, and call ReadRecode per record. DumpTable prints the loaded
 * definitions.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;
namespace GDS_ClientReader
{
	public class GDS_WebMissionMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_WebMission> DataList = new Dictionary<int, GDS_ClientDefine.GDS_WebMission>();
		public GDS_WebMissionMgr()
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
		/// The record has 85 fixed bytes plus the length-prefixed InName: three ints, a 2-byte
		/// type, nine ints, one int, a 1-byte flag, and three 10-byte reward slots. Because of the
		/// string, record size varies.
		/// </summary>
		void ReadRecode(BinaryReader Reader)
		{
			GDS_WebMission TempData = new GDS_WebMission();
			TempData.ID = Reader.ReadInt32();
			TempData.InName = Reader.ReadString();
			TempData.GroupID = Reader.ReadInt32();
			TempData.SubGroupID = Reader.ReadInt32();
			// The short is cast to GDE_WebMissionType unchecked, so undefined values are kept.
			TempData.WebMissionType = (GDE_WebMissionType)Reader.ReadInt16();
			TempData.Count_ConditionID = Reader.ReadInt32();
			TempData.Count_ConditionEqual = Reader.ReadInt32();
			TempData.Count_ConditionGreat = Reader.ReadInt32();
			TempData.Count_WebMissionID = Reader.ReadInt32();
			TempData.Count_AttendWebMissionID = Reader.ReadInt32();
			TempData.Count_CompleteCount = Reader.ReadInt32();
			TempData.Point_TargetWebMissionID = Reader.ReadInt32();
			TempData.Point_Value = Reader.ReadInt32();
			TempData.Point_Prob = Reader.ReadInt32();
			TempData.Reward_Limit = Reader.ReadInt32();
			// ReadBoolean uses one byte, and any nonzero byte gives true. This is the only 1-byte
			// field, so reading it with another width would shift every reward slot after it.
			TempData.Reward_DailyReset = Reader.ReadBoolean();
			// Each slot is a 16-bit reward type followed by a 32-bit value and a 32-bit count,
			// read in that order for slots 1 to 3.
			TempData.Reward_Type1 = (GDE_RewardType)Reader.ReadInt16();
			TempData.Reward_Value1 = Reader.ReadInt32();
			TempData.Reward_Count1 = Reader.ReadInt32();
			TempData.Reward_Type2 = (GDE_RewardType)Reader.ReadInt16();
			TempData.Reward_Value2 = Reader.ReadInt32();
			TempData.Reward_Count2 = Reader.ReadInt32();
			TempData.Reward_Type3 = (GDE_RewardType)Reader.ReadInt16();
			TempData.Reward_Value3 = Reader.ReadInt32();
			TempData.Reward_Count3 = Reader.ReadInt32();


			// A repeated ID throws ArgumentException and leaves the earlier records in DataList.
			DataList.Add(TempData.ID, TempData);
		}


		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter streamWriter = new StreamWriter(DumpBaseDir + "\\WebMission.txt");
			streamWriter.WriteLine("-------------------------------- Dump Table = WebMission -----------------------------------");
			foreach (KeyValuePair<int, GDS_ClientDefine.GDS_WebMission> CurData in DataList)
			{
				streamWriter.WriteLine(CurData.Value.GetDebugString());

			}
			streamWriter.Close();
		}
	}
}
