/*
 * Loads accessory set records from a file or a byte array into DataList keyed by ID, and can dump
 * them as text. The loaders validate the type tag and a minimum version from the header, then read
 * the stated number of records. Each record holds three integer skill fields and two strings after
 * the ID.
 */
using System;
using System.Collections.Generic;
using System.IO;


	namespace GDS_ClientReader
	{
		public class GDS_AccessorySetMgr : GDS_ManagerReader
		{
			/// <summary>
			/// Grows with each load; nothing here removes entries.
			/// </summary>
			public Dictionary<int, GDS_ClientDefine.GDS_AccessorySet>	DataList = new Dictionary<int, GDS_ClientDefine.GDS_AccessorySet>();

			#region public method
			public GDS_AccessorySetMgr()
			{
			}

			public override void LoadDataFile(string DataFilePath)
			{
				FileStream DataStream			= File.Open(DataFilePath, FileMode.Open);
				BinaryReader DataFileReader		= new BinaryReader(DataStream);

				// The tag is stored as 2 bytes and sign-extended into Int32 before the comparison.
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

				// The 4-byte count drives the loop directly; a count of zero reads no records and
				// leaves DataList unchanged.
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
			/// Four 4-byte integers come first (16 bytes), then IconPath and EffectPath as
			/// length-prefixed strings; an empty string still takes its 1-byte length prefix.
			/// </summary>
			private void ReadRecode(BinaryReader Reader)
			{
				GDS_ClientDefine.GDS_AccessorySet	ClientRecord	= new GDS_ClientDefine.GDS_AccessorySet();

				ClientRecord.ID = Reader.ReadInt32();
				ClientRecord.Set2PassiveSkill = Reader.ReadInt32(); ;
				ClientRecord.Set3PassiveSkill = Reader.ReadInt32(); ;
				ClientRecord.Set4PassiveSkill = Reader.ReadInt32(); ;
				ClientRecord.IconPath = Reader.ReadString(); ;
				ClientRecord.EffectPath = Reader.ReadString(); ;
				// Throws ArgumentException if the ID was already loaded.
				DataList.Add(ClientRecord.ID, ClientRecord);
			}

			/// <summary>
			/// Writes AccessorySet.txt under the folder, overwriting any previous dump.
			/// </summary>
			public void DumpTable(string DumpBaseDir)
			{
				StreamWriter	DumpStream = new StreamWriter(DumpBaseDir + "\\AccessorySet.txt");
				DumpStream.WriteLine("-------------------------------- Dump Table = AccessorySet -----------------------------------");
				
				foreach(KeyValuePair<int, GDS_ClientDefine.GDS_AccessorySet> Kvp in DataList)
				{
					DumpStream.WriteLine(Kvp.Value.GetDebugString());
				}
				
				DumpStream.Close();
			}
		} // end of class
	}
