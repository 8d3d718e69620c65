/*
 * Loads the raid rotation table from a file or a byte array into DataList keyed by ID, and can
 * dump it as text. Each record holds six integer fields, GroupID1 to GroupID6, after its ID. Both
 * load paths run the same header validation and record loop over one reader, then close it.
 */
using System;
using System.Collections.Generic;
using System.IO;


	namespace GDS_ClientReader
	{
		public class GDS_AncientGodRaidRotationMgr : GDS_ManagerReader
		{
			/// <summary>
			/// Holds every record loaded so far; entries persist across calls.
			/// </summary>
			public Dictionary<int, GDS_ClientDefine.GDS_AncientGodRaidRotation>	DataList = new Dictionary<int, GDS_ClientDefine.GDS_AncientGodRaidRotation>();

			#region public method
			public GDS_AncientGodRaidRotationMgr()
			{
			}

			public override void LoadDataFile(string DataFilePath)
			{
				FileStream DataStream			= File.Open(DataFilePath, FileMode.Open);
				BinaryReader DataFileReader		= new BinaryReader(DataStream);

				// A mismatched tag throws before the version or count is read.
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

				// Records are 7 × 4 = 28 bytes, so a count of 5 ends at byte 8 + 140 = 148.
				Int32 TotalDataCount	= DataFileReader.ReadInt32();
				for(int i = 0; i < TotalDataCount; ++i)
				{
					ReadRecode(DataFileReader);
				}
				
				DataFileReader.Close();
			}
			
			public override void LoadDataFromMemory(byte[] bytes)
			{
				// Wraps the caller's array without copying it; the reader's Close at the end also
				// closes this MemoryStream.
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
				GDS_ClientDefine.GDS_AncientGodRaidRotation	ClientRecord	= new GDS_ClientDefine.GDS_AncientGodRaidRotation();

				ClientRecord.ID = Reader.ReadInt32();
				ClientRecord.GroupID1 = Reader.ReadInt32(); ;
				ClientRecord.GroupID2 = Reader.ReadInt32(); ;
				ClientRecord.GroupID3 = Reader.ReadInt32(); ;
				ClientRecord.GroupID4 = Reader.ReadInt32(); ;
				ClientRecord.GroupID5 = Reader.ReadInt32(); ;
				ClientRecord.GroupID6 = Reader.ReadInt32(); ;
				// A duplicate ID makes Dictionary.Add throw, so the remaining records are not
				// loaded.
				DataList.Add(ClientRecord.ID, ClientRecord);
			}

			/// <summary>
			/// Writes AncientGodRaidRotation.txt in the folder, overwriting any earlier dump.
			/// </summary>
			public void DumpTable(string DumpBaseDir)
			{
				StreamWriter	DumpStream = new StreamWriter(DumpBaseDir + "\\AncientGodRaidRotation.txt");
				DumpStream.WriteLine("-------------------------------- Dump Table = AncientGodRaidRotation -----------------------------------");
				
				foreach(KeyValuePair<int, GDS_ClientDefine.GDS_AncientGodRaidRotation> Kvp in DataList)
				{
					DumpStream.WriteLine(Kvp.Value.GetDebugString());
				}
				
				DumpStream.Close();
			}
		} // end of class
	}
