/*
 * Loads the main accessory table from a binary file or a byte array into DataList keyed by ID, and
 * can dump it as text. After an 8-byte header (type tag, version, record count) the loaders hand
 * one shared reader to ReadRecode for each record. Records mix fixed-width values with
 * length-prefixed strings, so their size varies.
 */
using System;
using System.Collections.Generic;
using System.IO;


	namespace GDS_ClientReader
	{
		public class GDS_AccessoryMgr : GDS_ManagerReader
		{
			/// <summary>
			/// Appended to by each load and read by DumpTable; reloading the same IDs throws.
			/// </summary>
			public Dictionary<int, GDS_ClientDefine.GDS_Accessory>	DataList = new Dictionary<int, GDS_ClientDefine.GDS_Accessory>();

			#region public method
			public GDS_AccessoryMgr()
			{
			}

			public override void LoadDataFile(string DataFilePath)
			{
				FileStream DataStream			= File.Open(DataFilePath, FileMode.Open);
				BinaryReader DataFileReader		= new BinaryReader(DataStream);

				Int32 DataType			= DataFileReader.ReadInt16();
				// Any tag other than the expected one stops the load with
				// NotMatchedDataTypeException.
				if(DataType != 5098)
				{
					throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
				}

				Int32 DataVersion		= DataFileReader.ReadInt16();
				if(DataVersion < 1)
				{
					throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
				}

				// Each record holds 50 fixed bytes (4 + 2 + 10×4 + 4) plus two strings, so the
				// total length can't be computed from the count alone.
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
			/// BinaryReader.ReadString reads a 7-bit encoded length prefix and then that many bytes
			/// in the reader's default UTF-8 encoding, so InName and IconPath must sit exactly
			/// where they are read here.
			/// </summary>
			private void ReadRecode(BinaryReader Reader)
			{
				GDS_ClientDefine.GDS_Accessory	ClientRecord	= new GDS_ClientDefine.GDS_Accessory();

				ClientRecord.ID = Reader.ReadInt32();
				ClientRecord.InName = Reader.ReadString(); ;
				// The 16-bit value is cast to the enum without checking that it names a defined
				// member.
				ClientRecord.AccessoryType = (GDE_AccessoryType)Reader.ReadInt16(); ;
				ClientRecord.AccGrade = Reader.ReadInt32(); ;
				ClientRecord.Group = Reader.ReadInt32(); ;
				ClientRecord.AccEnchantPrice = Reader.ReadInt32(); ;
				ClientRecord.AccBaseExp = Reader.ReadInt32(); ;
				ClientRecord.AccIncExp = Reader.ReadInt32(); ;
				ClientRecord.AccPromotePrice = Reader.ReadInt32(); ;
				ClientRecord.SellPrice = Reader.ReadInt32(); ;
				ClientRecord.MainAbilityGroup = Reader.ReadInt32(); ;
				ClientRecord.SubAbilityGroup = Reader.ReadInt32(); ;
				ClientRecord.AccSet = Reader.ReadInt32(); ;
				ClientRecord.IconPath = Reader.ReadString(); ;
				ClientRecord.NextGradeAcc = Reader.ReadInt32(); ;
				DataList.Add(ClientRecord.ID, ClientRecord);
			}

			/// <summary>
			/// Creates or overwrites Accessory.txt, writing one line per record in dictionary
			/// enumeration order.
			/// </summary>
			public void DumpTable(string DumpBaseDir)
			{
				StreamWriter	DumpStream = new StreamWriter(DumpBaseDir + "\\Accessory.txt");
				DumpStream.WriteLine("-------------------------------- Dump Table = Accessory -----------------------------------");
				
				foreach(KeyValuePair<int, GDS_ClientDefine.GDS_Accessory> Kvp in DataList)
				{
					DumpStream.WriteLine(Kvp.Value.GetDebugString());
				}
				
				DumpStream.Close();
			}
		} // end of class
	}
