/*
 * Loads a binary table into DataList, keyed by each record's Int32 ID. LoadDataFile and
 * LoadDataFromMemory validate the same header (type tag 5098, version at least 1) and read an
 * Int32 count. They then call ReadRecode once per record on one BinaryReader. Each record has 44
 * fields: 125 fixed bytes plus the InName and IconPath strings. Any mistake in one read width
 * misaligns every later record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_SkillMgr : GDS_ManagerReader
    {

         /// <summary>
         /// A repeated ID makes Dictionary.Add throw ArgumentException and ends the load, and the
         /// earlier records remain.
         /// </summary>
         public Dictionary<int,GDS_ClientDefine.GDS_Skill>  DataList = new Dictionary< int , GDS_ClientDefine.GDS_Skill >();


        public GDS_SkillMgr()
        {                  
        }

        public override void  LoadDataFile(String DataFilePath)
        {
            FileStream _fs = File.Open(DataFilePath, FileMode.Open);
            BinaryReader _reader = new BinaryReader(_fs);

            int FileType = (int)_reader.ReadInt16();

            if (FileType != 5098)
            {
                 throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }
           

            int Version = (int)_reader.ReadInt16();

            if (Version < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            
            int ItemCount = _reader.ReadInt32();
            
            for (int i = 0; i < ItemCount; i++) ReadRecode(_reader);


            _reader.Close();

        }

        public override void  LoadDataFromMemory(Byte[] bytes)
        {
            MemoryStream _ms = new MemoryStream(bytes);
            BinaryReader _reader = new BinaryReader(_ms);

            int FileType = (int)_reader.ReadInt16();

            if (FileType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }


            int Version = (int)_reader.ReadInt16();

            if (Version < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            // A count of 0 or less reads nothing, and a count beyond the data ends in
            // EndOfStreamException.
            int ItemCount = _reader.ReadInt32();
            
            for (int i = 0; i < ItemCount; i++) ReadRecode(_reader);


            _reader.Close();

        }

        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_Skill _Info= new GDS_ClientDefine.GDS_Skill();
            _Info.ID = Reader.ReadInt32();
            _Info.InName = Reader.ReadString();
            // SkillLevel follows InName, so its position depends on the name's length prefix and
            // bytes.
            _Info.SkillLevel = Reader.ReadInt32();
            // These five enum fields are 2 bytes each, and the casts accept any Int16, whether it
            // is a defined member or not.
            _Info.SkillType = (GDE_SkillType)Reader.ReadInt16();
            _Info.SkillCastType = (GDE_SkillCastType)Reader.ReadInt16();
            _Info.SkillFireType = (GDE_SkillFireType)Reader.ReadInt16();
            _Info.TargetType = (GDE_TargetType)Reader.ReadInt16();
            _Info.TargetPriorityType = (GDE_TargetPriorityType)Reader.ReadInt16();
            _Info.MaxMultiTarget = Reader.ReadInt32();
            _Info.MultiFireCount = Reader.ReadInt32();
            _Info.ProjectileMaxPenetration = Reader.ReadInt32();
            _Info.AreaEffectType = (GDE_AreaEffectType)Reader.ReadInt16();
            _Info.AreaEffectRange = Reader.ReadSingle();
            _Info.AreaEffectMaxTarget = Reader.ReadInt32();
            _Info.SkillResultType = (GDE_SkillResultType)Reader.ReadInt16();
            _Info.DamageType = (GDE_DamageType)Reader.ReadInt16();
            // ReadBoolean reads one byte, and any nonzero value gives true.
            _Info.IsDamageSkill = Reader.ReadBoolean();
            _Info.SkillHitType = (GDE_SkillHitType)Reader.ReadInt16();
            _Info.SkillPower = Reader.ReadSingle();
            _Info.AddDamageType = (GDE_AddDamageType)Reader.ReadInt16();
            _Info.ReadyAttackCount = Reader.ReadInt32();
            _Info.RechargeAttackCount = Reader.ReadInt32();
            // The two affect skill IDs are stored together before the two probabilities, not as
            // ID/probability pairs.
            _Info.AffectSkillID1 = Reader.ReadInt32();
            _Info.AffectSkillID2 = Reader.ReadInt32();
            _Info.AffectProb1 = Reader.ReadInt32();
            _Info.AffectProb2 = Reader.ReadInt32();
            _Info.AffectSelfTarget = Reader.ReadBoolean();
            _Info.AffectProcType = (GDE_AffectProcType)Reader.ReadInt16();
            // Unlike the affect fields, the passive abilities alternate an Int16 type and a Single
            // value for each pair.
            _Info.PassiveAbilityType1 = (GDE_AbilityType)Reader.ReadInt16();
            _Info.PassiveAbility1 = Reader.ReadSingle();
            _Info.PassiveAbilityType2 = (GDE_AbilityType)Reader.ReadInt16();
            _Info.PassiveAbility2 = Reader.ReadSingle();
            _Info.PassiveProcType = (GDE_PassiveProcType)Reader.ReadInt16();
            _Info.BadConditionType = (GDE_ConditionType)Reader.ReadInt16();
            // ProcRate is an Int32, while the neighbouring condition type and skill parameters are
            // Int16 and Single.
            _Info.ProcRate = Reader.ReadInt32();
            _Info.SkillParam1 = Reader.ReadSingle();
            _Info.SkillParam2 = Reader.ReadSingle();
            _Info.SkillParam3 = Reader.ReadSingle();
            // IconPath follows 112 fixed bytes plus InName, and only 13 fixed bytes come after it.
            _Info.IconPath = Reader.ReadString();
            _Info.SkillAniID = Reader.ReadInt32();
            _Info.SetFront = Reader.ReadBoolean();
            _Info.ReqElement = (GDE_ReqElement)Reader.ReadInt16();
            _Info.ReqContents = (GDE_ReqContents)Reader.ReadInt16();
            // Example: an InName of 10 and an IconPath of 20 ASCII characters give 125 + 11 + 21 =
            // 157 bytes for the record.
            _Info.MultiplyCount = Reader.ReadInt32();

            
            DataList.Add( _Info.ID, _Info);
        }
    

        public void DumpTable( string DumpBaseDir)
        {
            // Writes Skill.txt in DumpBaseDir, replacing an existing file, with one line per entry
            // after the banner.
            StreamWriter _writer = new StreamWriter(DumpBaseDir + @"\Skill.txt");
            _writer.WriteLine("-------------------------------- Dump Table = Skill -----------------------------------"); 
            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_Skill> item in DataList)
            {
                _writer.WriteLine(item.Value.GetDebugString() );                               
            }     
            _writer.Close();
        }     
    }
}
