/*
 * Loads a binary table into DataList, keying each record by the GDE_ActorClass value it begins
 * with. LoadDataFile and LoadDataFromMemory differ only in where the bytes come from. Each checks
 * an 8-byte header (Int16 type tag, Int16 version, Int32 record count), then calls ReadRecode once
 * per record, which moves the shared BinaryReader through one fixed 48-byte record. A loader has
 * to run before DumpTable has anything to write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_ActorClassMgr : GDS_ManagerReader
    {

         /// <summary>
         /// A repeated class value makes Dictionary.Add throw ArgumentException midway through a
         /// load, and the records read before it stay stored. Loading twice into one instance adds
         /// to the existing entries.
         /// </summary>
         public Dictionary<GDE_ActorClass,GDS_ClientDefine.GDS_ActorClass>  DataList = new Dictionary< GDE_ActorClass , GDS_ClientDefine.GDS_ActorClass >();


        public GDS_ActorClassMgr()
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
           

            // Only a lower bound is checked, and the record layout below is the same for any
            // accepted version.
            int Version = (int)_reader.ReadInt16();

            if (Version < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            
            // A count of 0 or less skips the loop. A count of 3 needs 3 × 48 = 144 bytes after the
            // header, and fewer makes the reader throw EndOfStreamException.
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
            // Fields are read in the exact order and width they were stored, so changing any one
            // shifts every later field and record.
            GDS_ClientDefine.GDS_ActorClass _Info= new GDS_ClientDefine.GDS_ActorClass();
            // The enum cast does not check the number against the defined members, so an unlisted
            // value is kept and still used as the key.
            _Info.ClassType = (GDE_ActorClass)Reader.ReadInt16();
            _Info.NormalAttackRegen = Reader.ReadSingle();
            _Info.HPLossRegen = Reader.ReadSingle();
            _Info.TimeRegen = Reader.ReadSingle();
            _Info.KillRegen = Reader.ReadSingle();
            _Info.NormalAttackInterrupt = Reader.ReadInt32();
            _Info.AutoSkillInterrupt = Reader.ReadInt32();
            _Info.ActiveSkillInterrupt = Reader.ReadInt32();
            _Info.FullRuneBonusAbilityType = (GDE_AbilityType)Reader.ReadInt16();
            _Info.FullRuneBonusAbility = Reader.ReadSingle();
            _Info.AttackRangeAdjust = Reader.ReadSingle();
            _Info.RecommendStatus1 = (GDE_AbilityType)Reader.ReadInt16();
            _Info.RecommendStatus2 = (GDE_AbilityType)Reader.ReadInt16();
            _Info.RecommendStatus3 = (GDE_AbilityType)Reader.ReadInt16();
            _Info.RecommendStatus4 = (GDE_AbilityType)Reader.ReadInt16();

            
            DataList.Add( _Info.ClassType, _Info);
        }
    

        public void DumpTable( string DumpBaseDir)
        {
            // Creates or overwrites ActorClass.txt under DumpBaseDir, joined with a backslash.
            StreamWriter _writer = new StreamWriter(DumpBaseDir + @"\ActorClass.txt");
            _writer.WriteLine("-------------------------------- Dump Table = ActorClass -----------------------------------"); 
            foreach (KeyValuePair<GDE_ActorClass, GDS_ClientDefine.GDS_ActorClass> item in DataList)
            {
                _writer.WriteLine(item.Value.GetDebugString() );                               
            }     
            _writer.Close();
        }     
    }
}
