/*
 * Fills DataList from a binary table of six-Int32 records keyed by ID. Both loaders check the
 * header (type tag 5098, version of at least 1) and read an Int32 record count. They call
 * ReadRecode that many times on one BinaryReader, which is closed afterwards along with its
 * stream. DumpTable writes out whatever has been loaded by then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_TeamExpMgr : GDS_ManagerReader
    {

         /// <summary>
         /// The key is ID rather than TeamLevel, so two rows for the same level both load. Only a
         /// repeated ID throws on Add.
         /// </summary>
         public Dictionary<int,GDS_ClientDefine.GDS_TeamExp>  DataList = new Dictionary< int , GDS_ClientDefine.GDS_TeamExp >();


        public GDS_TeamExpMgr()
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
            
            // Every record is 24 bytes, so a count of 100 needs 2400 bytes after the 8-byte
            // header, 2408 in all.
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
            // All six fields have the same width, so reading them out of stored order would swap
            // values without any error.
            GDS_ClientDefine.GDS_TeamExp _Info= new GDS_ClientDefine.GDS_TeamExp();
            _Info.ID = Reader.ReadInt32();
            _Info.TeamLevel = Reader.ReadInt32();
            _Info.Exp = Reader.ReadInt32();
            _Info.MaxStamina = Reader.ReadInt32();
            _Info.LevelUpStamina = Reader.ReadInt32();
            _Info.TeamSkillPoint = Reader.ReadInt32();

            
            DataList.Add( _Info.ID, _Info);
        }
    

        public void DumpTable( string DumpBaseDir)
        {
            // Replaces any TeamExp.txt in DumpBaseDir, and one line per entry follows the banner.
            StreamWriter _writer = new StreamWriter(DumpBaseDir + @"\TeamExp.txt");
            _writer.WriteLine("-------------------------------- Dump Table = TeamExp -----------------------------------"); 
            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_TeamExp> item in DataList)
            {
                _writer.WriteLine(item.Value.GetDebugString() );                               
            }     
            _writer.Close();
        }     
    }
}
