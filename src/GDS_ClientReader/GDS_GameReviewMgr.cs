/*
 * Loads game-review entries, each only an ID and a stage ID, into DataList from a data file or
 * from bytes already in memory. Both loaders check the header, read an Int32 count and call
 * ReadRecode per record; DumpTable then writes the loaded entries to GameReview.txt under a given
 * directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_GameReviewMgr:GDS_ManagerReader{
		public Dictionary<int, GDS_GameReview> DataList= new Dictionary<int, GDS_GameReview>();
		public GDS_GameReviewMgr()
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
		   GDS_GameReview newData = new GDS_GameReview();
			newData.ID = Reader.ReadInt32();
			// Each record is exactly 8 bytes, two little-endian Int32 values, so a count of 10
			// consumes 80 bytes after the 8-byte header.
			newData.Review_StageID = Reader.ReadInt32();
			DataList.Add(newData.ID, newData);
		}
	
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter writer;
			
			// The path is built by plain concatenation with a backslash, and the StreamWriter
			// replaces any existing file of that name.
			writer = new StreamWriter(DumpBaseDir + @"\GameReview.txt");
			writer.WriteLine(@"-------------------------------- Dump Table = GameReview -----------------------------------");
			foreach( KeyValuePair<int, GDS_GameReview> keyval in DataList)
			{	
				writer.WriteLine(keyval.Value.GetDebugString());
			}
			
			writer.Close();
		}

	}

}
