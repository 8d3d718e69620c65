/*
 * Reads special dungeon shop entries from a binary table into DataList keyed by ID, from a file or
 * from a byte array, and writes a text dump on request. Both loaders check the shared header, type
 * 5098 and a version of at least 1, read a record count, and call ReadRecode per record. Records
 * hold two strings, so their size varies and the fields must be read in exact order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_ShopSpecialDungeonMgr : GDS_ManagerReader
    {
        /// <summary>
        /// Never cleared, so loading twice throws on the first ID already present.
        /// </summary>
        public Dictionary<int, GDS_ClientDefine.GDS_ShopSpecialDungeon> DataList = new Dictionary<int, GDS_ClientDefine.GDS_ShopSpecialDungeon>();
        
        public GDS_ShopSpecialDungeonMgr()
        {
        }
        
        public override void LoadDataFile(string DataFilePath)
        {
            BinaryReader Reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));
            
            Int16 nDataType = Reader.ReadInt16();
            if (nDataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }
            
            Int16 nDataVersion = Reader.ReadInt16();
            if(nDataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            
            // Zero or negative counts add nothing; running out of data throws EndOfStreamException
            // and keeps the entries already added.
            int nDataCount = Reader.ReadInt32();
            
            for(int i=0; i<nDataCount; i++)
            {
                ReadRecode(Reader);
            }
            
            Reader.Close();
        }
        
        public override void LoadDataFromMemory(byte[] bytes)
        {
            // Close on the reader also closes this MemoryStream.
            MemoryStream stream = new MemoryStream(bytes);
            BinaryReader Reader = new BinaryReader(stream);
            
            Int16 nDataType = Reader.ReadInt16();
            if (nDataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }
            
            Int16 nDataVersion = Reader.ReadInt16();
            if(nDataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            
            int nDataCount = Reader.ReadInt32();
            
            for(int i=0; i<nDataCount; i++)
            {
                ReadRecode(Reader);
            }
            
            Reader.Close();
        }
        
        /// <summary>
        /// Fixed part: six 32-bit ints and three 16-bit enums make 30 bytes, plus the
        /// length-prefixed InName and Icon. With a 6-byte name and a 10-byte icon string, each with
        /// a 1-byte prefix, the record is 30 + 18 = 48 bytes.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_ShopSpecialDungeon data = new GDS_ClientDefine.GDS_ShopSpecialDungeon();
            
            data.ID = Reader.ReadInt32();
            data.InName = Reader.ReadString();
            // The three enum fields (Category, GoodsType, PriceType) are cast from Int16 without
            // checking that the values are defined.
            data.Category = (GDE_ShopCategoryType)Reader.ReadInt16();
            data.RotationID = Reader.ReadInt32();
            data.GoodsType = (GDE_ShopGoodsType)Reader.ReadInt16();
            data.GoodsID = Reader.ReadInt32();
            data.PriceType = (GDE_PriceType)Reader.ReadInt16();
            data.Price = Reader.ReadInt32();
            data.Count = Reader.ReadInt32();
            // WeeklyLimit is read as given; nothing here gives any value a special meaning.
            data.WeeklyLimit = Reader.ReadInt32();
            // ReadString reads a 7-bit encoded length and then UTF-8 bytes.
            data.Icon = Reader.ReadString();
            
            
            // A repeated ID throws ArgumentException.
            DataList.Add(data.ID, data);
        }
        
        public void DumpTable(string DumpBaseDir)
        {
            // Overwrites ShopSpecialDungeon.txt in DumpBaseDir with a header and one
            // GetDebugString line per entry.
            StreamWriter File = new StreamWriter(DumpBaseDir + "\\ShopSpecialDungeon.txt");

            File.WriteLine("-------------------------------- Dump Table = ShopSpecialDungeon -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_ShopSpecialDungeon> kv in DataList)
            {
                File.WriteLine(kv.Value.GetDebugString());
            }
            
            File.Close();
        }
    }
}
