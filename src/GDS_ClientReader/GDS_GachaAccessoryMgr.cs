/*
 * Loads gacha accessory records, each holding eight integer fields after its ID, from a binary
 * file or a byte array into DataList keyed by ID, and can dump them as text. The two loaders
 * differ only in their source stream. Both check the header and then read the records in sequence
 * through ReadRecode.
 */
using System;
using System.Collections.Generic;
using System.IO;


	namespace GDS_ClientReader
	{
		public class GDS_GachaAccessoryMgr : GDS_ManagerReader
		{
			/// <summary>
			/// Populated only by ReadRecode and never cleared here.
			/// </summary>
			public Dictionary<int, GDS_ClientDefine.GDS_GachaAccessory>	DataList = new Dictionary<int, GDS_ClientDefine.GDS_GachaAccessory>();

			#region public method
			public GDS_GachaAccessoryMgr()
			{
			}

			public override void LoadDataFile(string DataFilePath)
			{
				FileStream DataStream			= File.Open(DataFilePath, FileMode.Open);
				BinaryReader DataFileReader		= new BinaryReader(DataStream);

				// The type tag occupies the first two bytes; it is read as Int16 and sign-extended
				// into the Int32 variable.
				Int32 DataType			= DataFileReader.ReadInt16();
				if(DataType != 5098)
				{
					throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
				}

				Int32 DataVersion		= DataFileReader.ReadInt16();
				if(DataVersion < 1)
				{
					throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
				}

				// Each record is 9 × 4 = 36 bytes, so a count of 2 ends at byte 8 + 72 = 80.
				Int32 TotalDataCount	= DataFileReader.ReadInt32();
				for(int i = 0; i < TotalDataCount; ++i)
				{
					ReadRecode(DataFileReader);
				}
				
				DataFileReader.Close();
			}
			
			public override void LoadDataFromMemory(byte[] bytes)
			{
				MemoryStream DataStream			= new MemoryStream(bytes);
				BinaryReader DataFileReader		= new BinaryReader(DataStream);
				
				Int32 DataType			= DataFileReader.ReadInt16();
				if(DataType != 5098)
				{
					throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
				}
				
				Int32 DataVersion		= DataFileReader.ReadInt16();
				if(DataVersion < 1)
				{
					throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
				}
				
				Int32 TotalDataCount	= DataFileReader.ReadInt32();
				for(int i = 0; i < TotalDataCount; ++i)
				{
					ReadRecode(DataFileReader);
				}
				
				DataFileReader.Close();
			}
			#endregion

			/// <summary>
			/// Fields are read in a fixed order: Grade1List through Grade5List, with the Immortal
			/// variants following grades 3, 4 and 5. Swapping any two reads would silently assign
			/// the wrong values.
			/// </summary>
			private void ReadRecode(BinaryReader Reader)
			{
				GDS_ClientDefine.GDS_GachaAccessory	ClientRecord	= new GDS_ClientDefine.GDS_GachaAccessory();

				ClientRecord.ID = Reader.ReadInt32();
				ClientRecord.Grade1List = Reader.ReadInt32(); ;
				ClientRecord.Grade2List = Reader.ReadInt32(); ;
				ClientRecord.Grade3List = Reader.ReadInt32(); ;
				ClientRecord.Grade3List_Immortal = Reader.ReadInt32(); ;
				ClientRecord.Grade4List = Reader.ReadInt32(); ;
				ClientRecord.Grade4List_Immortal = Reader.ReadInt32(); ;
				ClientRecord.Grade5List = Reader.ReadInt32(); ;
				ClientRecord.Grade5List_Immortal = Reader.ReadInt32(); ;
				// Dictionary.Add throws on a repeated ID.
				DataList.Add(ClientRecord.ID, ClientRecord);
			}

			/// <summary>
			/// Writes GachaAccessory.txt in the folder, replacing any existing file.
			/// </summary>
			public void DumpTable(string DumpBaseDir)
			{
				StreamWriter	DumpStream = new StreamWriter(DumpBaseDir + "\\GachaAccessory.txt");
				DumpStream.WriteLine("-------------------------------- Dump Table = GachaAccessory -----------------------------------");
				
				foreach(KeyValuePair<int, GDS_ClientDefine.GDS_GachaAccessory> Kvp in DataList)
				{
					DumpStream.WriteLine(Kvp.Value.GetDebugString());
				}
				
				DumpStream.Close();
			}
		} // end of class
	}
