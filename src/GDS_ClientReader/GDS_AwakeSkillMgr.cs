/*
 * Fills DataList with records read from a binary table, each keyed by its first Int32 field, ID.
 * The file and byte-array loaders validate the same header (type tag 5098, version at least 1),
 * then read an Int32 count and hand the reader to ReadRecode once per record. Each record is eight
 * Int32 values, 32 bytes, so the layout has no variable-length parts. DumpTable writes what
 * DataList holds when it is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_AwakeSkillMgr : GDS_ManagerReader
    {

         /// <summary>
         /// A repeated ID makes Dictionary.Add throw ArgumentException, and the records read before
         /// it remain in the dictionary.
         /// </summary>
         public Dictionary<int,GDS_ClientDefine.GDS_AwakeSkill>  DataList = new Dictionary< int , GDS_ClientDefine.GDS_AwakeSkill >();


        public GDS_AwakeSkillMgr()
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
            
            // Example: a count of 10 reads 10 × 32 = 320 bytes, so the input must be at least 328
            // bytes. Bytes past the last record are never read.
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

        /// <summary>
        /// ReadRecode assumes the reader sits just past the header or the previous record. It has
        /// no framing of its own to recover from a misaligned start.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_AwakeSkill _Info= new GDS_ClientDefine.GDS_AwakeSkill();
            _Info.ID = Reader.ReadInt32();
            _Info.AwakeSkillGroupID = Reader.ReadInt32();
            _Info.SKill = Reader.ReadInt32();
            _Info.UpgradeSkill1 = Reader.ReadInt32();
            _Info.UpgradeSkill2 = Reader.ReadInt32();
            _Info.UpgradeSkill3 = Reader.ReadInt32();
            _Info.UpgradeSkill4 = Reader.ReadInt32();
            _Info.UpgradeSkill5 = Reader.ReadInt32();

            
            DataList.Add( _Info.ID, _Info);
        }
    

        public void DumpTable( string DumpBaseDir)
        {
            // Creates or overwrites AwakeSkill.txt in DumpBaseDir and writes one line per entry
            // below the banner.
            StreamWriter _writer = new StreamWriter(DumpBaseDir + @"\AwakeSkill.txt");
            _writer.WriteLine("-------------------------------- Dump Table = AwakeSkill -----------------------------------"); 
            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_AwakeSkill> item in DataList)
            {
                _writer.WriteLine(item.Value.GetDebugString() );                               
            }     
            _writer.Close();
        }     
    }
}
