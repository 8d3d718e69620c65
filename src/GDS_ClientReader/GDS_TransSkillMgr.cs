/*
 * Loads records with four integer skill fields per ID from a binary file or a byte array into
 * DataList, and can dump them as text. Both loaders share the header checks and the per-record
 * loop. Each loader closes its reader, and with it the underlying stream, once every record has
 * been read.
 */
using System;
using System.Collections.Generic;
using System.IO;


	namespace GDS_ClientReader
	{
		public class GDS_TransSkillMgr : GDS_ManagerReader
		{
			/// <summary>
			/// Holds all loaded records; successive loads add to it.
			/// </summary>
			public Dictionary<int, GDS_ClientDefine.GDS_TransSkill>	DataList = new Dictionary<int, GDS_ClientDefine.GDS_TransSkill>();

			#region public method
			public GDS_TransSkillMgr()
			{
			}

			public override void LoadDataFile(string DataFilePath)
			{
				FileStream DataStream			= File.Open(DataFilePath, FileMode.Open);
				BinaryReader DataFileReader		= new BinaryReader(DataStream);

				// A tag mismatch throws NotMatchedDataTypeException before anything is added.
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

				// Records are 5 × 4 = 20 bytes, so a count of 3 ends at byte 8 + 60 = 68.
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
			/// Reads the ID and then TransSkill1 to TransSkill4 in stored order; any change to this
			/// order must match the data.
			/// </summary>
			private void ReadRecode(BinaryReader Reader)
			{
				GDS_ClientDefine.GDS_TransSkill	ClientRecord	= new GDS_ClientDefine.GDS_TransSkill();

				ClientRecord.ID = Reader.ReadInt32();
				ClientRecord.TransSkill1 = Reader.ReadInt32(); ;
				ClientRecord.TransSkill2 = Reader.ReadInt32(); ;
				ClientRecord.TransSkill3 = Reader.ReadInt32(); ;
				ClientRecord.TransSkill4 = Reader.ReadInt32(); ;
				// Dictionary.Add throws on a duplicate ID.
				DataList.Add(ClientRecord.ID, ClientRecord);
			}

			/// <summary>
			/// Creates or overwrites TransSkill.txt in the folder.
			/// </summary>
			public void DumpTable(string DumpBaseDir)
			{
				StreamWriter	DumpStream = new StreamWriter(DumpBaseDir + "\\TransSkill.txt");
				DumpStream.WriteLine("-------------------------------- Dump Table = TransSkill -----------------------------------");
				
				foreach(KeyValuePair<int, GDS_ClientDefine.GDS_TransSkill> Kvp in DataList)
				{
					DumpStream.WriteLine(Kvp.Value.GetDebugString());
				}
				
				DumpStream.Close();
			}
		} // end of class
	}
