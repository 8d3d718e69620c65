/*
 * Reads a binary table into DataList, keyed by ID. Each loader checks for the 5098 type tag and a
 * version of 1 or higher, then reads an Int32 count. It passes its BinaryReader to ReadRecode that
 * many times and closes the reader only after the last record. Records carry 44 fixed bytes and
 * three length-prefixed strings, with typed values stored as Int16 and numeric amounts as Single.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_SkillAffectMgr : GDS_ManagerReader
    {

         /// <summary>
         /// Adding a repeated ID throws ArgumentException and stops loading, and the records before
         /// it are kept.
         /// </summary>
         public Dictionary<int,GDS_ClientDefine.GDS_SkillAffect>  DataList = new Dictionary< int , GDS_ClientDefine.GDS_SkillAffect >();


        public GDS_SkillAffectMgr()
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
            
            // A count of 0 or less reads nothing. Each record needs at least 44 + 3 = 47 bytes,
            // with one prefix byte per string.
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

            int ItemCount = _reader.ReadInt32();
            
            for (int i = 0; i < ItemCount; i++) ReadRecode(_reader);


            _reader.Close();

        }

        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_SkillAffect _Info= new GDS_ClientDefine.GDS_SkillAffect();
            _Info.ID = Reader.ReadInt32();
            _Info.InName = Reader.ReadString();
            // The enum casts keep any Int16 value, whether defined or not.
            _Info.AffectType = (GDE_AffectType)Reader.ReadInt16();
            _Info.AffectConditionType = (GDE_ConditionType)Reader.ReadInt16();
            _Info.AffectConditionParam = Reader.ReadSingle();
            _Info.DamageType = (GDE_DamageType)Reader.ReadInt16();
            _Info.SkillPower = Reader.ReadSingle();
            _Info.Duration = Reader.ReadSingle();
            // Three type/value pairs follow, each an Int16 type followed by a 4-byte Single.
            _Info.AbilityType1 = (GDE_AbilityType)Reader.ReadInt16();
            _Info.Ability1 = Reader.ReadSingle();
            _Info.AbilityType2 = (GDE_AbilityType)Reader.ReadInt16();
            _Info.Ability2 = Reader.ReadSingle();
            _Info.AbilityType3 = (GDE_AbilityType)Reader.ReadInt16();
            _Info.Ability3 = Reader.ReadSingle();
            // EffectName and IconPath are length-prefixed, so their lengths move every field after
            // them.
            _Info.EffectName = Reader.ReadString();
            _Info.IconPath = Reader.ReadString();
            // This Single is stored after both strings, away from AffectConditionParam, so it is
            // read last to match.
            _Info.AffectConditionParam2 = Reader.ReadSingle();

            
            DataList.Add( _Info.ID, _Info);
        }
    

        public void DumpTable( string DumpBaseDir)
        {
            // Overwrites SkillAffect.txt in DumpBaseDir, writing one line per dictionary entry.
            StreamWriter _writer = new StreamWriter(DumpBaseDir + @"\SkillAffect.txt");
            _writer.WriteLine("-------------------------------- Dump Table = SkillAffect -----------------------------------"); 
            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_SkillAffect> item in DataList)
            {
                _writer.WriteLine(item.Value.GetDebugString() );                               
            }     
            _writer.Close();
        }     
    }
}
