/*
 * Parses achievement-linked records, each carrying an achievement type, a count, three parameters,
 * a required mission ID, an experience value and a PID string, into DataList keyed by ID. The file
 * and memory loaders run the same header checks and record loop, so only the byte source differs
 * between them. DumpTable writes the loaded records to a text file for inspection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_Google_AchieveMgr:GDS_ManagerReader{
		public Dictionary<int, GDS_Google_Achieve> DataList= new Dictionary<int, GDS_Google_Achieve>();
		public GDS_Google_AchieveMgr()
		{

		}
		
		override public void LoadDataFile(string DataFilePath)
		{
			BinaryReader BinReader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));
			Int32 version = BinReader.ReadInt16();
			if( version != 5098)
			{
				throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
			}
			
			// This second Int16 is only tested for being at least 1; any positive value passes,
			// while 0 or a negative number throws NotMatchedVersionException.
			Int32 CheckSum = BinReader.ReadInt16();
			
			if(CheckSum < 1)
			{
				throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
			}
			
			Int32 Count = BinReader.ReadInt32();
			for(int i = 0; i < Count; ++i)
			{
				ReadRecode(BinReader);
			}
			BinReader.Close();
			
		}

		override public void  LoadDataFromMemory(byte[] bytes)
		{
			Stream stream = new MemoryStream(bytes);
			BinaryReader BinReader = new BinaryReader(stream);
			Int32 version = BinReader.ReadInt16();
			if( version != 5098)
			{
				throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
			}
			
			Int32 CheckSum = BinReader.ReadInt16();
			
			if(CheckSum < 1)
			{
				throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
			}
			
			Int32 Count = BinReader.ReadInt32();
			for(int i = 0; i < Count; ++i)
			{
				ReadRecode(BinReader);
			}
			BinReader.Close();
			
		}
	
		private void ReadRecode(BinaryReader Reader)
		{
		   GDS_Google_Achieve newData = new GDS_Google_Achieve();
			newData.ID = Reader.ReadInt32();
			// Two length-prefixed strings frame the 30 fixed bytes: InName right after the ID and
			// PID at the very end, so a wrong string length shifts every later field.
			newData.InName = Reader.ReadString();
			newData.AchieveType = (GDE_AchieveType)Reader.ReadInt16();
			newData.Count = Reader.ReadInt32();
			newData.Param1 = Reader.ReadInt32();
			newData.Param2 = Reader.ReadInt32();
			newData.Param3 = Reader.ReadInt32();
			newData.Appear_ReqMissionID = Reader.ReadInt32();
			newData.GoogleEXP = Reader.ReadInt32();
			newData.PID = Reader.ReadString();
			DataList.Add(newData.ID, newData);
		}
	
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter writer;
			
			writer = new StreamWriter(DumpBaseDir + @"\Google_Achieve.txt");
			writer.WriteLine(@"-------------------------------- Dump Table = Google_Achieve -----------------------------------");
			foreach( KeyValuePair<int, GDS_Google_Achieve> keyval in DataList)
			{	
				writer.WriteLine(keyval.Value.GetDebugString());
			}
			
			writer.Close();
		}

	}

}
