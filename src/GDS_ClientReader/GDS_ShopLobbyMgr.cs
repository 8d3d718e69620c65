/*
 * Loads shop lobby entries, each an ID and a ShopID, from a binary file or a byte array into
 * DataList keyed by ID, and can dump them as text. The header is checked first; then ReadRecode
 * reads one 8-byte record for each counted entry.
 */
using System;
using System.Collections.Generic;
using System.IO;


	namespace GDS_ClientReader
	{
		public class GDS_ShopLobbyMgr : GDS_ManagerReader
		{
			/// <summary>
			/// Keyed by ID, so different entries may share a ShopID.
			/// </summary>
			public Dictionary<int, GDS_ClientDefine.GDS_ShopLobby>	DataList = new Dictionary<int, GDS_ClientDefine.GDS_ShopLobby>();

			#region public method
			public GDS_ShopLobbyMgr()
			{
			}

			public override void LoadDataFile(string DataFilePath)
			{
				// FileMode.Open requires the file to exist and throws FileNotFoundException
				// otherwise.
				FileStream DataStream			= File.Open(DataFilePath, FileMode.Open);
				BinaryReader DataFileReader		= new BinaryReader(DataStream);

				Int32 DataType			= DataFileReader.ReadInt16();
				if(DataType != 5098)
				{
					throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
				}

				// Only versions below 1 are rejected.
				Int32 DataVersion		= DataFileReader.ReadInt16();
				if(DataVersion < 1)
				{
					throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
				}

				// A count of 6 reads 6 × 8 = 48 bytes after the 8-byte header; a count of zero
				// leaves DataList untouched.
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
				GDS_ClientDefine.GDS_ShopLobby	ClientRecord	= new GDS_ClientDefine.GDS_ShopLobby();

				ClientRecord.ID = Reader.ReadInt32();
				ClientRecord.ShopID = Reader.ReadInt32(); ;
				// Throws ArgumentException if the ID is already in DataList.
				DataList.Add(ClientRecord.ID, ClientRecord);
			}

			/// <summary>
			/// Writes ShopLobby.txt under the folder in dictionary enumeration order, overwriting
			/// any earlier file.
			/// </summary>
			public void DumpTable(string DumpBaseDir)
			{
				StreamWriter	DumpStream = new StreamWriter(DumpBaseDir + "\\ShopLobby.txt");
				DumpStream.WriteLine("-------------------------------- Dump Table = ShopLobby -----------------------------------");
				
				foreach(KeyValuePair<int, GDS_ClientDefine.GDS_ShopLobby> Kvp in DataList)
				{
					DumpStream.WriteLine(Kvp.Value.GetDebugString());
				}
				
				DumpStream.Close();
			}
		} // end of class
	}
