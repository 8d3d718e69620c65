/*
 * Loads the hero collection table into DataList by ID, from disk or from a byte array, and can
 * print it to a text file. Both loaders share one header check and one record count, then call
 * ReadRecode in a loop, so every record must have the same fixed layout.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_Collection_HeroMgr : GDS_ManagerReader
	{
		public Dictionary<int, GDS_Collection_Hero> DataList = new Dictionary<int, GDS_Collection_Hero>();

		public GDS_Collection_HeroMgr()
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
			GDS_Collection_Hero newRec = new GDS_Collection_Hero();
			
			// No name string is read for this table: each record is the ID, a 32-bit group number,
			// a 16-bit collection type and a 32-bit actor ID, 14 bytes in all.
			newRec.ID = Reader.ReadInt32();
			
			newRec.Group_Number = Reader.ReadInt32();
			newRec.CollectionType = (GDE_CollectionType)Reader.ReadInt16();
			newRec.Collection_ActorID = Reader.ReadInt32();
			
			DataList.Add(newRec.ID, newRec);
		}
		
		public void DumpTable(string DumpBaseDir)
		{
			// The path joins the directory with a backslash; StreamWriter creates the file or
			// overwrites an existing one, and throws if the directory does not exist.
			StreamWriter Writer = new StreamWriter(DumpBaseDir + "\\Collection_Hero.txt");
			Writer.WriteLine("-------------------------------- Dump Table = Collection_Hero -----------------------------------");
			
			foreach(KeyValuePair<int, GDS_Collection_Hero>pair in DataList)
			{
				Writer.WriteLine(pair.Value.GetDebugString());
			}
			
			Writer.Close();
		}
	}
}
