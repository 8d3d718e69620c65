/*
 * Loads the special skill table into DataList keyed by ID, from a file or a byte array, and can
 * dump it to text. The shared header check and count loop are the same as in the other managers;
 * only ReadRecode differs, reading two integers, two strings and two 4-byte floats in a fixed
 * order.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_SpecialSkillMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_SpecialSkill> DataList = new Dictionary<int, GDS_SpecialSkill>();

		public GDS_SpecialSkillMgr()
		{
			
		}

		public override void LoadDataFile(string DataFilePath)
		{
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
			GDS_SpecialSkill newRec = new GDS_SpecialSkill();
			
			newRec.ID = Reader.ReadInt32();
			newRec.BundleID = Reader.ReadInt32();
			
			newRec.ActionType = Reader.ReadString();
			// ReadSingle reads a 4-byte IEEE 754 float in little-endian order, and the ratio and
			// speed are kept as stored with no range check.
			newRec.RatioPower = Reader.ReadSingle();
			newRec.PlaySpeed = Reader.ReadSingle();
			newRec.BG_Change = Reader.ReadString();
			
			DataList.Add(newRec.ID, newRec);
		}
		
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter Writer = new StreamWriter(DumpBaseDir + "\\SpecialSkill.txt");
			Writer.WriteLine("-------------------------------- Dump Table = SpecialSkill -----------------------------------");
			
			foreach(KeyValuePair<int, GDS_SpecialSkill>pair in DataList)
			{
				Writer.WriteLine(pair.Value.GetDebugString());
			}
			
			Writer.Close();
		}
	}
}
