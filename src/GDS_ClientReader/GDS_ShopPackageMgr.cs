/*
 * Reads shop package rows, each a package ID with one goods entry, from a binary table into
 * DataList keyed by row ID. The source is a path or bytes, and a text dump is written on request.
 * Each loader checks type 5098 and a version of at least 1, reads a 32-bit count, and calls
 * ReadRecode for each row on the one reader. A row is 18 bytes, so a 6-row table is 8 + 108 = 116
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_ShopPackageMgr : GDS_ManagerReader
    {
        /// <summary>
        /// Keyed by ID. Several rows may carry the same PackageID, and nothing here groups them.
        /// </summary>
        public Dictionary<int, GDS_ClientDefine.GDS_ShopPackage> DataList = new Dictionary<int, GDS_ClientDefine.GDS_ShopPackage>();
        
        public GDS_ShopPackageMgr()
        {
        }
        
        public override void LoadDataFile(string DataFilePath)
        {
            // A missing file throws here, before the header is read.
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
            
            // A non-positive count leaves DataList unchanged; a count past the data throws
            // EndOfStreamException.
            int nDataCount = Reader.ReadInt32();
            
            for(int i=0; i<nDataCount; i++)
            {
                ReadRecode(Reader);
            }
            
            Reader.Close();
        }
        
        public override void LoadDataFromMemory(byte[] bytes)
        {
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
        /// Layout: int ID, int PackageID, 16-bit GoodsType, int GoodsID, int GoodsCount, all
        /// little-endian with no padding.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_ShopPackage data = new GDS_ClientDefine.GDS_ShopPackage();
            
            data.ID = Reader.ReadInt32();
            data.PackageID = Reader.ReadInt32();
            // The enum cast does not check the value against the defined GDE_ShopGoodsType
            // members.
            data.GoodsType = (GDE_ShopGoodsType)Reader.ReadInt16();
            data.GoodsID = Reader.ReadInt32();
            data.GoodsCount = Reader.ReadInt32();
            
            
            // Throws ArgumentException if an ID repeats, which also stops the load at that point.
            DataList.Add(data.ID, data);
        }
        
        public void DumpTable(string DumpBaseDir)
        {
            // Replaces ShopPackage.txt under DumpBaseDir, writing a header and then one
            // GetDebugString line per row.
            StreamWriter File = new StreamWriter(DumpBaseDir + "\\ShopPackage.txt");

            File.WriteLine("-------------------------------- Dump Table = ShopPackage -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_ShopPackage> kv in DataList)
            {
                File.WriteLine(kv.Value.GetDebugString());
            }
            
            File.Close();
        }
    }
}
