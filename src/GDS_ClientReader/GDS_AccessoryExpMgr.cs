/*
 * Loads the accessory experience table, four integers per record, from a file or a byte array into
 * DataList keyed by ID, and can dump it to text. Each loader reads a fixed header and rejects a
 * wrong type tag or a version below 1. It then reads as many records as the header's count says,
 * all from one reader.
 */
using System;
using System.Collections.Generic;
using System.IO;


	namespace GDS_ClientReader
	{
		public class GDS_AccessoryExpMgr : GDS_ManagerReader
		{
			/// <summary>
			/// Shared by both loaders and DumpTable; entries persist between loads.
			/// </summary>
			public Dictionary<int, GDS_ClientDefine.GDS_AccessoryExp>	DataList = new Dictionary<int, GDS_ClientDefine.GDS_AccessoryExp>();

			#region public method
			public GDS_AccessoryExpMgr()
			{
			}

			public override void LoadDataFile(string DataFilePath)
			{
				FileStream DataStream			= File.Open(DataFilePath, FileMode.Open);
				BinaryReader DataFileReader		= new BinaryReader(DataStream);

				Int32 DataType			= DataFileReader.ReadInt16();
				if(DataType != 5098)
				{
					throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
				}

				// Only the lower bound is checked, so version 1 or any higher version is accepted.
				Int32 DataVersion		= DataFileReader.ReadInt16();
				if(DataVersion < 1)
				{
					throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
				}

				// Records are 16 bytes each, so a count of 10 reads bytes 8 through 167; a
				// negative count skips the loop.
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

			private void ReadRecode(BinaryReader Reader)
			{
				GDS_ClientDefine.GDS_AccessoryExp	ClientRecord	= new GDS_ClientDefine.GDS_AccessoryExp();

				ClientRecord.ID = Reader.ReadInt32();
				ClientRecord.AccGroup = Reader.ReadInt32(); ;
				ClientRecord.AccLv = Reader.ReadInt32(); ;
				ClientRecord.AccExp = Reader.ReadInt32(); ;
				// A repeated ID makes Dictionary.Add throw, which ends the load while the records
				// already added stay in DataList.
				DataList.Add(ClientRecord.ID, ClientRecord);
			}

			/// <summary>
			/// Writes AccessoryExp.txt in the folder, replacing any existing file.
			/// </summary>
			public void DumpTable(string DumpBaseDir)
			{
				StreamWriter	DumpStream = new StreamWriter(DumpBaseDir + "\\AccessoryExp.txt");
				DumpStream.WriteLine("-------------------------------- Dump Table = AccessoryExp -----------------------------------");
				
				foreach(KeyValuePair<int, GDS_ClientDefine.GDS_AccessoryExp> Kvp in DataList)
				{
					DumpStream.WriteLine(Kvp.Value.GetDebugString());
				}
				
				DumpStream.Close();
			}
		} // end of class
	}
