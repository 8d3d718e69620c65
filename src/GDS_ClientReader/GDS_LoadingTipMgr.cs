/*
 * Loads loading-tip records, each an ID, an internal name, a map type and a localization key, into
 * DataList from a file path or a byte array. Both loaders check the same header before reading
 * records one after another through ReadRecode. DumpTable writes every loaded record as a debug
 * line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_LoadingTipMgr:GDS_ManagerReader{
		public Dictionary<int, GDS_LoadingTip> DataList= new Dictionary<int, GDS_LoadingTip>();
		public GDS_LoadingTipMgr()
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
		   GDS_LoadingTip newData = new GDS_LoadingTip();
			newData.ID = Reader.ReadInt32();
			newData.InName = Reader.ReadString();
			newData.MapType = (GDE_MapType)Reader.ReadInt16();
			// LocalizeKey is a length-prefixed string like InName, so a record has 6 fixed bytes
			// plus both strings; with a 4-character ASCII name and a 10-character key it takes 6 +
			// 5 + 11 = 22 bytes.
			newData.LocalizeKey = Reader.ReadString();
			// Add throws on a repeated ID, which stops the rest of the load after the earlier
			// records are already stored.
			DataList.Add(newData.ID, newData);
		}
	
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter writer;
			
			writer = new StreamWriter(DumpBaseDir + @"\LoadingTip.txt");
			writer.WriteLine(@"-------------------------------- Dump Table = LoadingTip -----------------------------------");
			foreach( KeyValuePair<int, GDS_LoadingTip> keyval in DataList)
			{	
				writer.WriteLine(keyval.Value.GetDebugString());
			}
			
			writer.Close();
		}

	}

}
