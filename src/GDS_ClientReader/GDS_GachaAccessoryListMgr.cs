/*
 * Loads gacha list entries from a file or a byte array into DataList keyed by ID, and can dump
 * them as text. Each entry is an ID with a list ID and an accessory ID. Loading validates the
 * header's type tag and version, then reads as many 12-byte records as the count states.
 */
using System;
using System.Collections.Generic;
using System.IO;


	namespace GDS_ClientReader
	{
		public class GDS_GachaAccessoryListMgr : GDS_ManagerReader
		{
			/// <summary>
			/// Keyed by the record ID rather than ListID, so several entries may share the same
			/// ListID.
			/// </summary>
			public Dictionary<int, GDS_ClientDefine.GDS_GachaAccessoryList>	DataList = new Dictionary<int, GDS_ClientDefine.GDS_GachaAccessoryList>();

			#region public method
			public GDS_GachaAccessoryListMgr()
			{
			}

			public override void LoadDataFile(string DataFilePath)
			{
				// FileMode.Open throws if the file doesn't exist.
				FileStream DataStream			= File.Open(DataFilePath, FileMode.Open);
				BinaryReader DataFileReader		= new BinaryReader(DataStream);

				Int32 DataType			= DataFileReader.ReadInt16();
				if(DataType != 5098)
				{
					throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
				}

				// A version below 1 throws; newer versions are read with the same layout.
				Int32 DataVersion		= DataFileReader.ReadInt16();
				if(DataVersion < 1)
				{
					throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
				}

				// With 12 bytes per record, a count of 4 needs 8 + 48 = 56 bytes.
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
				GDS_ClientDefine.GDS_GachaAccessoryList	ClientRecord	= new GDS_ClientDefine.GDS_GachaAccessoryList();

				ClientRecord.ID = Reader.ReadInt32();
				ClientRecord.ListID = Reader.ReadInt32(); ;
				ClientRecord.AccessoryID = Reader.ReadInt32(); ;
				// A repeated ID throws ArgumentException from Dictionary.Add.
				DataList.Add(ClientRecord.ID, ClientRecord);
			}

			/// <summary>
			/// Creates or overwrites GachaAccessoryList.txt under the folder.
			/// </summary>
			public void DumpTable(string DumpBaseDir)
			{
				StreamWriter	DumpStream = new StreamWriter(DumpBaseDir + "\\GachaAccessoryList.txt");
				DumpStream.WriteLine("-------------------------------- Dump Table = GachaAccessoryList -----------------------------------");
				
				foreach(KeyValuePair<int, GDS_ClientDefine.GDS_GachaAccessoryList> Kvp in DataList)
				{
					DumpStream.WriteLine(Kvp.Value.GetDebugString());
				}
				
				DumpStream.Close();
			}
		} // end of class
	}
