/*
 * Loads rune option change records from a file or a byte array into DataList keyed by ID, and can
 * dump them as text. Each load checks the type tag and the minimum version. It then reads fixed
 * 32-byte records through ReadRecode, each including two 16-bit enum values and three floats.
 */
using System;
using System.Collections.Generic;
using System.IO;


	namespace GDS_ClientReader
	{
		public class GDS_RuneOptionChangeMgr : GDS_ManagerReader
		{
			/// <summary>
			/// Shared by the loaders and DumpTable; later loads add to it.
			/// </summary>
			public Dictionary<int, GDS_ClientDefine.GDS_RuneOptionChange>	DataList = new Dictionary<int, GDS_ClientDefine.GDS_RuneOptionChange>();

			#region public method
			public GDS_RuneOptionChangeMgr()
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

				// Version 1 and above are read identically; lower values throw.
				Int32 DataVersion		= DataFileReader.ReadInt16();
				if(DataVersion < 1)
				{
					throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
				}

				// At 32 bytes per record, a count of 3 needs 8 + 96 = 104 bytes; fewer bytes make
				// a read throw EndOfStreamException.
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
			/// The byte widths are 4+4+2+2+4+4+4+4+4 = 32; the two enum fields take 2 bytes each,
			/// not 4.
			/// </summary>
			private void ReadRecode(BinaryReader Reader)
			{
				GDS_ClientDefine.GDS_RuneOptionChange	ClientRecord	= new GDS_ClientDefine.GDS_RuneOptionChange();

				ClientRecord.ID = Reader.ReadInt32();
				ClientRecord.RuneGrade = Reader.ReadInt32(); ;
				// Neither enum cast checks that the value is a defined member.
				ClientRecord.RuneBaseQuality = (GDE_RuneQualityType)Reader.ReadInt16(); ;
				ClientRecord.PriceType = (GDE_PriceType)Reader.ReadInt16(); ;
				ClientRecord.BasePrice = Reader.ReadInt32(); ;
				// ReadSingle reads a 4-byte IEEE 754 float in little-endian order.
				ClientRecord.Fix1 = Reader.ReadSingle(); ;
				ClientRecord.Fix2 = Reader.ReadSingle(); ;
				ClientRecord.Fix3 = Reader.ReadSingle(); ;
				ClientRecord.SameProb = Reader.ReadInt32(); ;
				DataList.Add(ClientRecord.ID, ClientRecord);
			}

			/// <summary>
			/// Creates or overwrites RuneOptionChange.txt, writing one line per record.
			/// </summary>
			public void DumpTable(string DumpBaseDir)
			{
				StreamWriter	DumpStream = new StreamWriter(DumpBaseDir + "\\RuneOptionChange.txt");
				DumpStream.WriteLine("-------------------------------- Dump Table = RuneOptionChange -----------------------------------");
				
				foreach(KeyValuePair<int, GDS_ClientDefine.GDS_RuneOptionChange> Kvp in DataList)
				{
					DumpStream.WriteLine(Kvp.Value.GetDebugString());
				}
				
				DumpStream.Close();
			}
		} // end of class
	}
