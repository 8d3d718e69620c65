/*
 * Reads the attendance table into DataList by record ID, either from a file or from bytes already
 * in memory, and can dump it to a text file. Each load checks the 5098 type tag and a version of
 * at least 1, so any higher version is also accepted, then reads as many records as the stored
 * count gives. ReadRecode consumes one record from the shared reader and must match the written
 * layout exactly.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_Check_AttendanceMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_Check_Attendance> DataList = new Dictionary<int, GDS_Check_Attendance>();

		public GDS_Check_AttendanceMgr()
		{
			
		}

		public override void LoadDataFile(string DataFilePath)
		{
			// File.Open with only a mode opens for reading and writing with no sharing, so a
			// read-only or already-open file fails here before any header is read.
			BinaryReader reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));
			
			int DataType = reader.ReadInt16();
			
			if(DataType != 5098) 
			{
				throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
			}
			
			int Version = reader.ReadInt16();
			
			// 지원되는 버젼보다 낮으면 예외
			if(Version < 1) 
			{
				throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
			}
			
			int Count = reader.ReadInt32();
			for(int i = 0; i < Count; i++)
			{
				ReadRecode(reader);
			}
			reader.Close();
		}

		public override void LoadDataFromMemory(byte[] bytes)
		{
			BinaryReader reader = new BinaryReader(new MemoryStream(bytes));

			int DataType = reader.ReadInt16();
			
			if(DataType != 5098) 
			{
				throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
			}
			
			int Version = reader.ReadInt16();
			
			// 지원되는 버젼보다 낮으면 예외
			if(Version < 1) 
			{
				throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
			}
			
			int Count = reader.ReadInt32();
			for(int i = 0; i < Count; i++)
			{
				ReadRecode(reader);
			}
			reader.Close();
		}

		void ReadRecode(BinaryReader Reader)
		{
			GDS_Check_Attendance newRec = new GDS_Check_Attendance();
			
			newRec.ID = Reader.ReadInt32();
			newRec.InName = Reader.ReadString();
			
			// The reward type is stored as 16 bits and cast to the enum without a range check, so
			// a number the enum does not name still loads.
			newRec.RewardType = (GDE_RewardType)Reader.ReadInt16();
			newRec.Reward = Reader.ReadInt32();
			
			DataList.Add(newRec.ID, newRec);
		}
		
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter Writer = new StreamWriter(DumpBaseDir + "\\Check_Attendance.txt");
			Writer.WriteLine("-------------------------------- Dump Table = Check_Attendance -----------------------------------");
			
			foreach(KeyValuePair<int, GDS_Check_Attendance>pair in DataList)
			{
				Writer.WriteLine(pair.Value.GetDebugString());
			}
			
			Writer.Close();
		}
	}
}
