/*
 * Reads daily dungeon records from a binary table, from a path or from a byte array, into DataList
 * keyed by ID, and can dump them as text. Both loaders share one header check: type 5098, a
 * version of 1 or more, then a 32-bit record count. ReadRecode then parses each record from the
 * same reader position. Because the header check is written out in both loaders, a header change
 * has to be made in both of them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;

namespace GDS_ClientReader
{
    public class GDS_DailyDungeonMgr : GDS_ManagerReader
    {
        /// <summary>
        /// Filled only by ReadRecode. It is never cleared, so a second load of overlapping IDs
        /// fails on Dictionary.Add.
        /// </summary>
        public Dictionary<int, GDS_ClientDefine.GDS_DailyDungeon> DataList = new Dictionary<int, GDS_ClientDefine.GDS_DailyDungeon>();
        
        public GDS_DailyDungeonMgr()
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
            // Any version from 1 up is accepted, and the record layout read below does not depend
            // on the version.
            if(nDataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            
            int nDataCount = Reader.ReadInt32();
            
            for(int i=0; i<nDataCount; i++)
            {
                // Records sit back to back with no separators, so one field read wrong shifts
                // every later record.
                ReadRecode(Reader);
            }
            
            Reader.Close();
        }
        
        public override void LoadDataFromMemory(byte[] bytes)
        {
            // Close on the reader also closes this MemoryStream; the caller's byte array is only
            // read.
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
        /// Each record has ID, a length-prefixed InName, DayOfWeek, then thirteen map IDs for
        /// difficulties 1 to 13: 60 fixed bytes plus the string. With a five-character ASCII name,
        /// the string takes 1 length byte plus 5, so the record is 66 bytes.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_DailyDungeon data = new GDS_ClientDefine.GDS_DailyDungeon();
            
            data.ID = Reader.ReadInt32();
            // ReadString reads a 7-bit encoded byte length and then that many UTF-8 bytes, so
            // strings under 128 bytes have a one-byte prefix.
            data.InName = Reader.ReadString();
            data.DayOfWeek = Reader.ReadInt32();
            data.Difficulty1Map = Reader.ReadInt32();
            data.Difficulty2Map = Reader.ReadInt32();
            data.Difficulty3Map = Reader.ReadInt32();
            data.Difficulty4Map = Reader.ReadInt32();
            data.Difficulty5Map = Reader.ReadInt32();
            data.Difficulty6Map = Reader.ReadInt32();
            data.Difficulty7Map = Reader.ReadInt32();
            data.Difficulty8Map = Reader.ReadInt32();
            data.Difficulty9Map = Reader.ReadInt32();
            data.Difficulty10Map = Reader.ReadInt32();
            data.Difficulty11Map = Reader.ReadInt32();
            data.Difficulty12Map = Reader.ReadInt32();
            data.Difficulty13Map = Reader.ReadInt32();
            
            
            // Throws ArgumentException if the table repeats an ID.
            DataList.Add(data.ID, data);
        }
        
        public void DumpTable(string DumpBaseDir)
        {
            // Replaces any existing DailyDungeon.txt under DumpBaseDir, joining the path with a
            // backslash.
            StreamWriter File = new StreamWriter(DumpBaseDir + "\\DailyDungeon.txt");

            File.WriteLine("-------------------------------- Dump Table = DailyDungeon -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_DailyDungeon> kv in DataList)
            {
                File.WriteLine(kv.Value.GetDebugString());
            }
            
            File.Close();
        }
    }
}
