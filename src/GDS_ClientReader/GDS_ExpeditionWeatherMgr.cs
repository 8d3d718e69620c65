/*
 * Loads weather entries, each an ID, a name and two ability type/value pairs, from a binary table
 * into DataList, and dumps them as text. Loading from a path and from a byte array follow the same
 * sequence: the 5098 type check, a minimum version of 1, the record count, then one ReadRecode
 * call per record.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_ExpeditionWeatherMgr : GDS_ManagerReader
	{	
		public Dictionary<int, GDS_ExpeditionWeather> DataList = new Dictionary<int, GDS_ExpeditionWeather>();
	
		public GDS_ExpeditionWeatherMgr ()
		{

		}
		
		public override void LoadDataFile(string DataFilePath)
		{	
			BinaryReader Reader = new BinaryReader (File.Open(DataFilePath, FileMode.Open));
		
			int DataType = (int)Reader.ReadInt16 ();
		
			if (DataType != 5098) 
			{ 
				throw new NotMatchedDataTypeException ("데이터 타입이 맞지 않습니다."); 
			}
		
			int DataVersion = (int)Reader.ReadInt16();
		
			if (DataVersion < 1) 
			{ 
				throw new NotMatchedVersionException ("데이터 버젼이 낮습니다");
			}
		
			// A count larger than the records present makes a later read throw
			// EndOfStreamException.
			int dataCount = (int)Reader.ReadInt32 ();
		
			for(int i=0; i<dataCount; ++i)
			{
				ReadRecode(Reader);		
			}
		
			Reader.Close ();
		}
		
		public override void LoadDataFromMemory(byte[] bytes)
		{
			BinaryReader Reader = new BinaryReader (new MemoryStream(bytes));
			
			int DataType = (int)Reader.ReadInt16 ();
			
			if (DataType != 5098) 
			{ 
				throw new NotMatchedDataTypeException ("데이터 타입이 맞지 않습니다."); 
			}
			
			int DataVersion = (int)Reader.ReadInt16();
			
			if (DataVersion < 1) 
			{ 
				throw new NotMatchedVersionException ("데이터 버젼이 낮습니다");
			}
			
			int dataCount = (int)Reader.ReadInt32 ();
			
			for(int i=0; i<dataCount; ++i)
			{
				ReadRecode(Reader);		
			}
			
			Reader.Close ();
		}
			
		/// <summary>
		/// Each record is 16 fixed bytes plus InName, which BinaryReader stores as a 7-bit encoded
		/// length and then UTF-8 bytes; a name under 128 bytes costs one extra byte.
		/// </summary>
		private void ReadRecode(BinaryReader Reader)
		{
			GDS_ExpeditionWeather Table = new GDS_ExpeditionWeather ();
			Table.ID = (int)Reader.ReadInt32 ();
			Table.InName = (string)Reader.ReadString();
			Table.AbilityType1 = (GDE_AbilityType)Reader.ReadInt16();
			Table.Ability1 = (float)Reader.ReadSingle();
			Table.AbilityType2 = (GDE_AbilityType)Reader.ReadInt16();
			Table.Ability2 = (float)Reader.ReadSingle();
			
			// Duplicate IDs throw ArgumentException; DataList also keeps records from earlier
			// loads.
			DataList.Add (Table.ID, Table);
		}
	
		public void DumpTable(string DumpBaseDir)
		{
			/* write debug string */
			StreamWriter sw = new StreamWriter (DumpBaseDir + "\\"+ "ExpeditionWeather"+".txt");
			sw.WriteLine("-------------------------------- Dump Table = ExpeditionWeather -----------------------------------");
			foreach(KeyValuePair<int, GDS_ExpeditionWeather> pair in DataList)
			{
				sw.WriteLine(pair.Value.GetDebugString());	
			}
			sw.Close ();
		}

	}
}
