/*
 * Loads raid definitions from a binary file or a byte array into DataList keyed by ID, and can
 * dump them as text. The header checks come first. Then ReadRecode consumes one variable-length
 * record per counted entry, mixing integers, a 16-bit difficulty value and three strings.
 */
using System;
using System.Collections.Generic;
using System.IO;


	namespace GDS_ClientReader
	{
		public class GDS_AncientGodRaidMgr : GDS_ManagerReader
		{
			/// <summary>
			/// Shared by both loaders and DumpTable; loading twice with the same IDs throws.
			/// </summary>
			public Dictionary<int, GDS_ClientDefine.GDS_AncientGodRaid>	DataList = new Dictionary<int, GDS_ClientDefine.GDS_AncientGodRaid>();

			#region public method
			public GDS_AncientGodRaidMgr()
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

				// A version of 0 or below throws NotMatchedVersionException; anything from 1 up
				// passes.
				Int32 DataVersion		= DataFileReader.ReadInt16();
				if(DataVersion < 1)
				{
					throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
				}

				// Reading past the end of the data throws EndOfStreamException, for instance when
				// the count claims more records than are stored.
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
			/// The fixed-width fields (ID, GroupID, the 2-byte DifficultyType, MapID and the two
			/// reward integers) total 4+4+2+4+4+4 = 22 bytes; the three strings add their own
			/// variable lengths.
			/// </summary>
			private void ReadRecode(BinaryReader Reader)
			{
				GDS_ClientDefine.GDS_AncientGodRaid	ClientRecord	= new GDS_ClientDefine.GDS_AncientGodRaid();

				ClientRecord.ID = Reader.ReadInt32();
				ClientRecord.InName = Reader.ReadString(); ;
				ClientRecord.GroupID = Reader.ReadInt32(); ;
				// The cast accepts any 16-bit value, whether or not it is defined in the enum.
				ClientRecord.DifficultyType = (GDE_DifficultyType)Reader.ReadInt16(); ;
				ClientRecord.MapID = Reader.ReadInt32(); ;
				ClientRecord.RewardMileProb = Reader.ReadInt32(); ;
				ClientRecord.RewardMileCount = Reader.ReadInt32(); ;
				ClientRecord.IconPath = Reader.ReadString(); ;
				ClientRecord.SlotIconPath = Reader.ReadString(); ;
				DataList.Add(ClientRecord.ID, ClientRecord);
			}

			/// <summary>
			/// Creates or overwrites AncientGodRaid.txt, writing one line per record.
			/// </summary>
			public void DumpTable(string DumpBaseDir)
			{
				StreamWriter	DumpStream = new StreamWriter(DumpBaseDir + "\\AncientGodRaid.txt");
				DumpStream.WriteLine("-------------------------------- Dump Table = AncientGodRaid -----------------------------------");
				
				foreach(KeyValuePair<int, GDS_ClientDefine.GDS_AncientGodRaid> Kvp in DataList)
				{
					DumpStream.WriteLine(Kvp.Value.GetDebugString());
				}
				
				DumpStream.Close();
			}
		} // end of class
	}
