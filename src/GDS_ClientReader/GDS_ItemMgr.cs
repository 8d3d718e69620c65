/*
 * Builds DataList from a binary table whose records are keyed by ID and mix fixed-width numbers
 * with three length-prefixed strings. LoadDataFile and LoadDataFromMemory share one sequence: a
 * 5098 type tag, a version of at least 1, an Int32 count, then that many ReadRecode calls on one
 * BinaryReader. Because of the strings, record size varies, and records can only be reached by
 * reading them in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_ItemMgr : GDS_ManagerReader
    {

         /// <summary>
         /// A duplicate ID stops the load with ArgumentException, and the records added so far are
         /// kept.
         /// </summary>
         public Dictionary<int,GDS_ClientDefine.GDS_Item>  DataList = new Dictionary< int , GDS_ClientDefine.GDS_Item >();


        public GDS_ItemMgr()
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

            int ItemCount = _reader.ReadInt32();
            
            for (int i = 0; i < ItemCount; i++) ReadRecode(_reader);


            _reader.Close();

        }

        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_Item _Info= new GDS_ClientDefine.GDS_Item();
            _Info.ID = Reader.ReadInt32();
            // ReadString takes a 7-bit-encoded length, then that many UTF-8 bytes. A 5-character
            // ASCII name therefore costs 1 + 5 = 6 bytes.
            _Info.InName = Reader.ReadString();
            // The cast has no range check, so undefined type numbers are stored as they are.
            _Info.ItemType = (GDE_ItemType)Reader.ReadInt16();
            _Info.Grade = Reader.ReadInt32();
            _Info.Param = Reader.ReadInt32();
            _Info.Param2 = Reader.ReadInt32();
            // A record has 18 fixed bytes. One whose three strings are 6, 10 and 12 ASCII
            // characters takes 18 + 7 + 11 + 13 = 49 bytes.
            _Info.IconPath = Reader.ReadString();
            _Info.Localize_Tooltip_Key = Reader.ReadString();

            
            DataList.Add( _Info.ID, _Info);
        }
    

        public void DumpTable( string DumpBaseDir)
        {
            StreamWriter _writer = new StreamWriter(DumpBaseDir + @"\Item.txt");
            _writer.WriteLine("-------------------------------- Dump Table = Item -----------------------------------"); 
            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_Item> item in DataList)
            {
                _writer.WriteLine(item.Value.GetDebugString() );                               
            }     
            _writer.Close();
        }     
    }
}
