/*
 * Loads EnvSkill records from a binary table, given as a file path or a byte array, into DataList
 * keyed by ID, and writes them out as text for debugging. Both loaders check an 8-byte header: an
 * Int16 type that must equal 5098, an Int16 version of at least 1, and an Int32 record count. They
 * then call ReadRecode once per record, and DumpTable prints only what the loaders have already
 * put in DataList.
 */
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
	public class GDS_EnvSkillMgr : GDS_ManagerReader
	{	
		/// <summary>
		/// Never cleared between loads, so loading the same data twice throws ArgumentException on
		/// the first repeated ID.
		/// </summary>
		public Dictionary<int, GDS_EnvSkill> DataList = new Dictionary<int, GDS_EnvSkill>();
	
		public GDS_EnvSkillMgr ()
		{

		}
		
		public override void LoadDataFile(string DataFilePath)
		{	
			// The version is a signed Int16, so stored values from 1 to 32767 pass and a negative
			// one fails the check below.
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
		/// Reads 34 fixed bytes plus three length-prefixed strings per record, in the writer's
		/// field order; each Int16 enum value is cast with no range check, so undefined values are
		/// kept as they are.
		/// </summary>
		private void ReadRecode(BinaryReader Reader)
		{
			GDS_EnvSkill Table = new GDS_EnvSkill ();
			Table.ID = (int)Reader.ReadInt32 ();
			Table.InName = (string)Reader.ReadString();
			Table.SkillResultType = (GDE_SkillResultType)Reader.ReadInt16();
			Table.SkillParam1 = (float)Reader.ReadSingle();
			Table.AffectType = (GDE_AffectType)Reader.ReadInt16();
			Table.AffectConditionType = (GDE_ConditionType)Reader.ReadInt16();
			Table.AffectCondition = (float)Reader.ReadSingle();
			Table.Duration = (float)Reader.ReadSingle();
			Table.AbilityType1 = (GDE_AbilityType)Reader.ReadInt16();
			Table.Ability1 = (float)Reader.ReadSingle();
			Table.AbilityType2 = (GDE_AbilityType)Reader.ReadInt16();
			Table.Ability2 = (float)Reader.ReadSingle();
			Table.EffectName = (string)Reader.ReadString();
			Table.IconPath = (string)Reader.ReadString();
			
			DataList.Add (Table.ID, Table);
		}
	
		/// <summary>
		/// Creates or overwrites EnvSkill.txt under DumpBaseDir, writing a header line and then one
		/// GetDebugString line per record in DataList's enumeration order.
		/// </summary>
		public void DumpTable(string DumpBaseDir)
		{
			/* write debug string */
			StreamWriter sw = new StreamWriter (DumpBaseDir + "\\"+ "EnvSkill"+".txt");
			sw.WriteLine("-------------------------------- Dump Table = EnvSkill -----------------------------------");
			foreach(KeyValuePair<int, GDS_EnvSkill> pair in DataList)
			{
				sw.WriteLine(pair.Value.GetDebugString());	
			}
			sw.Close ();
		}

	}
}
