/*
 * Reads a binary table of four-Int32 records into DataList, keyed by ID. Both loaders check for a
 * type tag of 5098 and a version of at least 1, then read an Int32 record count. They call
 * ReadRecode that many times on the same reader, which then closes the underlying stream.
 * DumpTable only reflects records already loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_ItemExpMgr : GDS_ManagerReader
    {

         /// <summary>
         /// Only ID is the key, so many rows may share an ExpTableID and ItemLevel pair. Only a
         /// repeated ID makes Add throw.
         /// </summary>
         public Dictionary<int,GDS_ClientDefine.GDS_ItemExp>  DataList = new Dictionary< int , GDS_ClientDefine.GDS_ItemExp >();


        public GDS_ItemExpMgr()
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
            
            // Each record is 16 bytes. A count of 50 reads 800 bytes after the 8-byte header, and
            // a negative count reads none.
            int ItemCount = _reader.ReadInt32();
            
            for (int i = 0; i < ItemCount; i++) ReadRecode(_reader);


            _reader.Close();

        }

        public override void  LoadDataFromMemory(Byte[] bytes)
        {
            MemoryStream _ms = new MemoryStream(bytes);
            BinaryReader _reader = new BinaryReader(_ms);

            // An array shorter than 2 bytes fails here with EndOfStreamException before the type
            // check is reached.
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
            GDS_ClientDefine.GDS_ItemExp _Info= new GDS_ClientDefine.GDS_ItemExp();
            _Info.ID = Reader.ReadInt32();
            _Info.ExpTableID = Reader.ReadInt32();
            _Info.ItemLevel = Reader.ReadInt32();
            _Info.Exp = Reader.ReadInt32();

            
            DataList.Add( _Info.ID, _Info);
        }
    

        public void DumpTable( string DumpBaseDir)
        {
            // One WriteLine per entry follows the banner, and an existing ItemExp.txt in
            // DumpBaseDir is overwritten.
            StreamWriter _writer = new StreamWriter(DumpBaseDir + @"\ItemExp.txt");
            _writer.WriteLine("-------------------------------- Dump Table = ItemExp -----------------------------------"); 
            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_ItemExp> item in DataList)
            {
                _writer.WriteLine(item.Value.GetDebugString() );                               
            }     
            _writer.Close();
        }     
    }
}
