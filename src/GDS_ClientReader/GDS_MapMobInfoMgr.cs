/*
 * Reads per-map monster records from a binary table into DataList keyed by ID, from a path or from
 * bytes, and dumps them as text on request. The loaders check the same header, type 5098 and a
 * version of 1 or more, then read a 32-bit count and call ReadRecode per record. Each record has a
 * fixed size of 229 bytes, so a table of n records is 8 + 229·n bytes long. For example, 10
 * records make a 2298-byte table, and any other length either leaves bytes unread or ends with an
 * EndOfStreamException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_MapMobInfoMgr : GDS_ManagerReader
    {
        /// <summary>
        /// Keyed by ID only. A second load without clearing throws on the first ID already present.
        /// </summary>
        public Dictionary<int, GDS_ClientDefine.GDS_MapMobInfo> DataList = new Dictionary<int, GDS_ClientDefine.GDS_MapMobInfo>();
        
        public GDS_MapMobInfoMgr()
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
            
            // A non-positive count adds nothing; too large a count throws partway through and
            // keeps earlier records.
            int nDataCount = Reader.ReadInt32();
            
            for(int i=0; i<nDataCount; i++)
            {
                ReadRecode(Reader);
            }
            
            Reader.Close();
        }
        
        /// <summary>
        /// Parses the same format as LoadDataFile. The reader's Close also closes this stream, and
        /// the array itself is left as it was.
        /// </summary>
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
        /// The order is fixed: ID, four float ratios, three event IDs, then 45 ints for three
        /// groups S1, S2 and S3 of five actors, each stored as actor, level, index. After those
        /// come BossActor, three floats and one boolean byte. That makes fifty ints (200 bytes),
        /// seven floats (28 bytes) and one byte, 229 bytes in all.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_MapMobInfo data = new GDS_ClientDefine.GDS_MapMobInfo();
            
            data.ID = Reader.ReadInt32();
            // ReadSingle reads a 4-byte little-endian IEEE float.
            data.RatioAttackPower = Reader.ReadSingle();
            data.RatioMagicPower = Reader.ReadSingle();
            data.RatioMaxHP = Reader.ReadSingle();
            data.RatioEnergyRegen = Reader.ReadSingle();
            // All three event IDs come before any actor field, so the S1, S2 and S3 groups are not
            // contiguous in the record.
            data.S1EventID = Reader.ReadInt32();
            data.S2EventID = Reader.ReadInt32();
            data.S3EventID = Reader.ReadInt32();
            // Each actor is a triple: actor ID, level, index. S1Actor1 takes the 4th through 6th
            // bytes-groups of this block, and S1Actor5 ends 60 bytes after the block starts.
            data.S1Actor1 = Reader.ReadInt32();
            data.S1Actor1Level = Reader.ReadInt32();
            data.S1Actor1Index = Reader.ReadInt32();
            data.S1Actor2 = Reader.ReadInt32();
            data.S1Actor2Level = Reader.ReadInt32();
            data.S1Actor2Index = Reader.ReadInt32();
            data.S1Actor3 = Reader.ReadInt32();
            data.S1Actor3Level = Reader.ReadInt32();
            data.S1Actor3Index = Reader.ReadInt32();
            data.S1Actor4 = Reader.ReadInt32();
            data.S1Actor4Level = Reader.ReadInt32();
            data.S1Actor4Index = Reader.ReadInt32();
            data.S1Actor5 = Reader.ReadInt32();
            data.S1Actor5Level = Reader.ReadInt32();
            data.S1Actor5Index = Reader.ReadInt32();
            // The S2 group starts 60 bytes after S1Actor1, and S3 starts another 60 bytes later.
            data.S2Actor1 = Reader.ReadInt32();
            data.S2Actor1Level = Reader.ReadInt32();
            data.S2Actor1Index = Reader.ReadInt32();
            data.S2Actor2 = Reader.ReadInt32();
            data.S2Actor2Level = Reader.ReadInt32();
            data.S2Actor2Index = Reader.ReadInt32();
            data.S2Actor3 = Reader.ReadInt32();
            data.S2Actor3Level = Reader.ReadInt32();
            data.S2Actor3Index = Reader.ReadInt32();
            data.S2Actor4 = Reader.ReadInt32();
            data.S2Actor4Level = Reader.ReadInt32();
            data.S2Actor4Index = Reader.ReadInt32();
            data.S2Actor5 = Reader.ReadInt32();
            data.S2Actor5Level = Reader.ReadInt32();
            data.S2Actor5Index = Reader.ReadInt32();
            data.S3Actor1 = Reader.ReadInt32();
            data.S3Actor1Level = Reader.ReadInt32();
            data.S3Actor1Index = Reader.ReadInt32();
            data.S3Actor2 = Reader.ReadInt32();
            data.S3Actor2Level = Reader.ReadInt32();
            data.S3Actor2Index = Reader.ReadInt32();
            data.S3Actor3 = Reader.ReadInt32();
            data.S3Actor3Level = Reader.ReadInt32();
            data.S3Actor3Index = Reader.ReadInt32();
            data.S3Actor4 = Reader.ReadInt32();
            data.S3Actor4Level = Reader.ReadInt32();
            data.S3Actor4Index = Reader.ReadInt32();
            data.S3Actor5 = Reader.ReadInt32();
            data.S3Actor5Level = Reader.ReadInt32();
            data.S3Actor5Index = Reader.ReadInt32();
            data.BossActor = Reader.ReadInt32();
            // RatioDefense and RatioResist are read here, after BossScale, not with the four
            // ratios at the start.
            data.BossScale = Reader.ReadSingle();
            data.RatioDefense = Reader.ReadSingle();
            data.RatioResist = Reader.ReadSingle();
            // The closing byte is read as a boolean, where any non-zero value means true.
            data.BossVictory = Reader.ReadBoolean();
            
            
            // A duplicate ID throws ArgumentException.
            DataList.Add(data.ID, data);
        }
        
        public void DumpTable(string DumpBaseDir)
        {
            // Overwrites MapMobInfo.txt in DumpBaseDir with a header and one GetDebugString line
            // per record.
            StreamWriter File = new StreamWriter(DumpBaseDir + "\\MapMobInfo.txt");

            File.WriteLine("-------------------------------- Dump Table = MapMobInfo -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_MapMobInfo> kv in DataList)
            {
                File.WriteLine(kv.Value.GetDebugString());
            }
            
            File.Close();
        }
    }
}
