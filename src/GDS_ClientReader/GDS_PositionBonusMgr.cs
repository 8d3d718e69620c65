/*
 * Reads position-bonus records into DataList, each an ID, a melee count, a range count and five
 * ability slots that pair an ability type with a float value. Records come from a file or a byte
 * array through the same header checks and per-record loop. DumpTable writes the stored records
 * out as text, one debug line each.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_PositionBonusMgr:GDS_ManagerReader{
		public Dictionary<int, GDS_PositionBonus> DataList= new Dictionary<int, GDS_PositionBonus>();
		public GDS_PositionBonusMgr()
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
		   GDS_PositionBonus newData = new GDS_PositionBonus();
			newData.ID = Reader.ReadInt32();
			// The ID is followed by two Int32 counts; DataList is keyed only by ID, so two rows
			// with equal counts but different IDs are both kept.
			newData.MeleeCount = Reader.ReadInt32();
			newData.RangeCount = Reader.ReadInt32();
			newData.Slot1AbilityType = (GDE_AbilityType)Reader.ReadInt16();
			// ReadSingle reads a 4-byte IEEE 754 float; each of the five slots is an Int16 type
			// then that float, 6 bytes, making every record 4 + 4 + 4 + 30 = 42 bytes.
			newData.Slot1Ability = Reader.ReadSingle();
			newData.Slot2AbilityType = (GDE_AbilityType)Reader.ReadInt16();
			newData.Slot2Ability = Reader.ReadSingle();
			newData.Slot3AbilityType = (GDE_AbilityType)Reader.ReadInt16();
			newData.Slot3Ability = Reader.ReadSingle();
			newData.Slot4AbilityType = (GDE_AbilityType)Reader.ReadInt16();
			newData.Slot4Ability = Reader.ReadSingle();
			newData.Slot5AbilityType = (GDE_AbilityType)Reader.ReadInt16();
			newData.Slot5Ability = Reader.ReadSingle();
			DataList.Add(newData.ID, newData);
		}
	
		public void DumpTable(string DumpBaseDir)
		{
			StreamWriter writer;
			
			writer = new StreamWriter(DumpBaseDir + @"\PositionBonus.txt");
			writer.WriteLine(@"-------------------------------- Dump Table = PositionBonus -----------------------------------");
			foreach( KeyValuePair<int, GDS_PositionBonus> keyval in DataList)
			{	
				writer.WriteLine(keyval.Value.GetDebugString());
			}
			
			writer.Close();
		}

	}

}
