/*
 * Reads the accessory ability table from a binary file or a byte array into DataList, keyed by
 * record ID, and can write it back out as text. Both loaders check an 8-byte header (a 2-byte type
 * tag, a 2-byte version and a 4-byte record count). They then call ReadRecode once per record on
 * the same reader, so the stream position carries straight from the header into the records.
 */
using System;
using System.Collections.Generic;
using System.IO;


	namespace GDS_ClientReader
	{
		public class GDS_AccessoryAbilityMgr : GDS_ManagerReader
		{
			/// <summary>
			/// Loads only add to this map and nothing here clears it, so loading the same IDs twice
			/// throws.
			/// </summary>
			public Dictionary<int, GDS_ClientDefine.GDS_AccessoryAbility>	DataList = new Dictionary<int, GDS_ClientDefine.GDS_AccessoryAbility>();

			#region public method
			public GDS_AccessoryAbilityMgr()
			{
			}

			public override void LoadDataFile(string DataFilePath)
			{
				FileStream DataStream			= File.Open(DataFilePath, FileMode.Open);
				BinaryReader DataFileReader		= new BinaryReader(DataStream);

				// The 2-byte tag is widened to Int32; a mismatch aborts before any record is read.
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

				// Each record is 4+4+2+4+4+4 = 22 bytes, so 3 records need 8 + 66 = 74 bytes; a
				// count of zero or less reads nothing.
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
				GDS_ClientDefine.GDS_AccessoryAbility	ClientRecord	= new GDS_ClientDefine.GDS_AccessoryAbility();

				ClientRecord.ID = Reader.ReadInt32();
				ClientRecord.Group = Reader.ReadInt32(); ;
				ClientRecord.AbilityType = (GDE_AbilityType)Reader.ReadInt16(); ;
				ClientRecord.BaseAbility = Reader.ReadSingle(); ;
				ClientRecord.BaseAbilityRange = Reader.ReadSingle(); ;
				ClientRecord.IncAbililty = Reader.ReadSingle(); ;
				// Dictionary.Add throws ArgumentException on a duplicate ID.
				DataList.Add(ClientRecord.ID, ClientRecord);
			}

			/// <summary>
			/// Creates or overwrites AccessoryAbility.txt under the folder, writing one line per
			/// record in dictionary enumeration order.
			/// </summary>
			public void DumpTable(string DumpBaseDir)
			{
				StreamWriter	DumpStream = new StreamWriter(DumpBaseDir + "\\AccessoryAbility.txt");
				DumpStream.WriteLine("-------------------------------- Dump Table = AccessoryAbility -----------------------------------");
				
				foreach(KeyValuePair<int, GDS_ClientDefine.GDS_AccessoryAbility> Kvp in DataList)
				{
					DumpStream.WriteLine(Kvp.Value.GetDebugString());
				}
				
				DumpStream.Close();
			}
		} // end of class
	}
